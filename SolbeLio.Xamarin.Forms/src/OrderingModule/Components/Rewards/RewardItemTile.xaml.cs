/*
 * A reusable view that holds a reward and an add command as bindable properties, so a parent page
 * or data template can set them through bindings.
 */
using System.Windows.Input;
using BusinessLogic.Core.Models.Rewards;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Resources;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Rewards
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RewardItemTile : ContentView
    {
        #region Bindable Properties

        /// <summary>
        /// Created with a null default and a one-way binding mode, so the value comes from the
        /// binding source and is not pushed back from the tile.
        /// </summary>
        public static readonly BindableProperty RewardProperty = BindablePropertyExtensions.CreateBindableProperty<RewardItemTile, NorratecRewardBase>(nameof(Reward), null, BindingMode.OneWay);

        public static readonly BindableProperty AddCommandProperty = BindablePropertyExtensions.CreateBindableProperty<RewardItemTile, ICommand>(nameof(AddCommand), null, BindingMode.OneWay);

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Reward.
        /// </summary>
        public NorratecRewardBase Reward
        {
            // Reads the bindable property's value, so a binding and a direct assignment share one
            // stored value.
            get => (NorratecRewardBase)GetValue(RewardProperty);
            set => SetValue(RewardProperty, value);
        }

        /// <summary>
        /// Gets or sets the Add command.
        /// </summary>
        public ICommand AddCommand
        {
            get => (ICommand)GetValue(AddCommandProperty);
            set => SetValue(AddCommandProperty, value);
        }
        #endregion

        /// <summary>
        /// Loads the compiled XAML layout when the tile is built.
        /// </summary>
        public RewardItemTile() => InitializeComponent();
    }
}
