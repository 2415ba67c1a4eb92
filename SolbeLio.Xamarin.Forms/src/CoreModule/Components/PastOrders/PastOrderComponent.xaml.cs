/*
 * A Xamarin.Forms content view for one past order that exposes six bindable properties: the order
 * model, a location-description flag, email-receipt and order-again commands, extra bottom padding
 * and a member balance model. The class holds no logic of its own. Values set in code or through
 * bindings are stored in the bindable property system, and the getters read them back from there.
 */
using System.Windows.Input;
using SolbeLio.CoreModule.Models;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.PastOrders
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    [XamlFilePath("CoreModule/Components/PastOrders/PastOrderComponent.xaml")]
    public partial class PastOrderComponent : ContentView
    {
        /// <summary>
        /// Registered with a null default, so PastOrder reads null until a value is bound or set.
        /// </summary>
        public static BindableProperty PastOrderProperty =
            BindableProperty.Create(nameof(PastOrder), typeof(PastOrderModel), typeof(PastOrderComponent), null);
        public PastOrderModel? PastOrder
        {
            get => (PastOrderModel?)GetValue(PastOrderProperty); 
            set => SetValue(PastOrderProperty, value);
        }
        
        /// <summary>
        /// The default is true, so this property reads true unless a consumer sets it to false.
        /// </summary>
        public static BindableProperty IsLocationDescriptionVisibleProperty =
            BindableProperty.Create(nameof(IsLocationDescriptionVisible), typeof(bool), typeof(PastOrderComponent), true);
        public bool IsLocationDescriptionVisible
        {
            get => (bool)GetValue(IsLocationDescriptionVisibleProperty); 
            set => SetValue(IsLocationDescriptionVisibleProperty, value);
        }
        
        /// <summary>
        /// Neither command has a default, so a consumer must bind a command or the property stays
        /// null.
        /// </summary>
        public static BindableProperty EmailReceiptCommandProperty =
            BindableProperty.Create(nameof(EmailReceiptCommand), typeof(ICommand), typeof(PastOrderComponent), null);
        public ICommand? EmailReceiptCommand
        {
            get => (ICommand?)GetValue(EmailReceiptCommandProperty); 
            set => SetValue(EmailReceiptCommandProperty, value);
        }
        
        public static BindableProperty OrderAgainCommandProperty =
            BindableProperty.Create(nameof(OrderAgainCommand), typeof(ICommand), typeof(PastOrderComponent), null);
        public ICommand? OrderAgainCommand
        {
            get => (ICommand?)GetValue(OrderAgainCommandProperty); 
            set => SetValue(OrderAgainCommandProperty, value);
        }
        
        /// <summary>
        /// The default is written as 0d because BindableProperty.Create rejects a default whose
        /// type does not match the declared double, and a plain int 0 would not match.
        /// </summary>
        public static BindableProperty AdditionalBottomPaddingProperty =
            BindableProperty.Create(nameof(AdditionalBottomPadding), typeof(double), typeof(PastOrderComponent), 0d);
        public double AdditionalBottomPadding
        {
            get => (double)GetValue(AdditionalBottomPaddingProperty); 
            set => SetValue(AdditionalBottomPaddingProperty, value);
        }
        
        public static BindableProperty BalanceModelProperty =
            BindableProperty.Create(nameof(BalanceModel), typeof(SolbeLioMemberBalanceModel), typeof(PastOrderComponent), null);
        public SolbeLioMemberBalanceModel? BalanceModel
        {
            get => (SolbeLioMemberBalanceModel?)GetValue(BalanceModelProperty); 
            set => SetValue(BalanceModelProperty, value);
        }
        
        public PastOrderComponent()
        {
            // InitializeComponent builds the view from its XAML, which the XamlCompilation
            // attribute compiles at build time.
            InitializeComponent();
        }
    }
}
