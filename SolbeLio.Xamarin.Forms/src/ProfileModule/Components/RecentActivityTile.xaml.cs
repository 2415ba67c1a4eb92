/*
 * A profile-screen view whose XAML is compiled at build time and which exposes three bindable
 * properties, the last past order, a command for showing orders and a member balance model, so a
 * parent page can supply them by data binding. Each CLR property only wraps GetValue and SetValue
 * on its static BindableProperty, so values set by bindings and by code share one store.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using NORRATEC.Mvvm.Xamarin.Extensions;

using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.OrderingModule.Converters;
using SolbeLio.Xamarin.Forms.CoreModule.Converters;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RecentActivityTile : ContentView
    {
        #region Properties

        /// <summary>
        /// Registered by the literal name "LastOrder", which must match the CLR property below for
        /// bindings by name to line up.
        /// </summary>
        public static readonly BindableProperty LastOrderProperty = 
            BindablePropertyExtensions.CreateBindableProperty<RecentActivityTile, SolbeLio.CoreModule.Models.PastOrderModel>("LastOrder");

        public SolbeLio.CoreModule.Models.PastOrderModel LastOrder
        {
            get => (SolbeLio.CoreModule.Models.PastOrderModel)GetValue(LastOrderProperty);
            set => SetValue(LastOrderProperty, value);
        }

        public static readonly BindableProperty ShowOrdersCommandProperty = 
            BindablePropertyExtensions.CreateBindableProperty<RecentActivityTile, System.Windows.Input.ICommand>("ShowOrdersCommand");

        public System.Windows.Input.ICommand ShowOrdersCommand
        {
            get => (System.Windows.Input.ICommand)GetValue(ShowOrdersCommandProperty);
            set => SetValue(ShowOrdersCommandProperty, value);
        }

        /// <summary>
        /// Unlike the other two, this property is named through a selector expression rather than a
        /// string.
        /// </summary>
        public static readonly BindableProperty MemberBalanceModelProperty =
            BindablePropertyExtensions.CreateBindableProperty<RecentActivityTile, SolbeLio.CoreModule.Models.SolbeLioMemberBalanceModel>(view => view.MemberBalanceModel);

        public SolbeLio.CoreModule.Models.SolbeLioMemberBalanceModel MemberBalanceModel
        {
            get => (SolbeLio.CoreModule.Models.SolbeLioMemberBalanceModel)GetValue(MemberBalanceModelProperty);
            set => SetValue(MemberBalanceModelProperty, value);
        }

        #endregion

        public RecentActivityTile()
        {
            // The tile has no visual content from its XAML until this call has run.
            this.InitializeComponent();
        }
    }
}
