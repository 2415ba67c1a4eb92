/*
 * A content view whose layout comes from its XAML file and which exposes two one-way bindable
 * properties, a partial member model and a sign-up command, for a parent page to bind.
 */
using System.Windows.Input;
using ApiService.DTO.Member;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.CurrentlyPlacedOrderSummary
{
    [XamlFilePath("HomeModule/Components/CurrentlyPlacedOrderSummary/CurrentlyPlacedOrderSummaryGuestTile.xaml")]
    public partial class CurrentlyPlacedOrderSummaryGuestTile : ContentView
    {
        public CurrentlyPlacedOrderSummaryGuestTile()
        {
            // Loads the XAML layout; the static bindable properties below are registered before
            // any instance is built.
            InitializeComponent();
        }

        /// <summary>
        /// Starts at null and flows one way, from the binding source into the tile.
        /// </summary>
        public static readonly BindableProperty PartialMemberProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryGuestTile, PartialMemberModel?>(nameof(PartialMember), default, BindingMode.OneWay);

        public PartialMemberModel? PartialMember
        {
            get => (PartialMemberModel?) GetValue(PartialMemberProperty);
            set => SetValue(PartialMemberProperty, value);
        }

        /// <summary>
        /// Nullable and defaulting to null, so no command is set until one is bound.
        /// </summary>
        public static readonly BindableProperty SignUpCommandProperty = BindablePropertyExtensions.CreateBindableProperty<CurrentlyPlacedOrderSummaryGuestTile, ICommand?>(nameof(SignUpCommand), default, BindingMode.OneWay);

        public ICommand? SignUpCommand
        {
            get => (ICommand?) GetValue(SignUpCommandProperty);
            set => SetValue(SignUpCommandProperty, value);
        }
    }
}
