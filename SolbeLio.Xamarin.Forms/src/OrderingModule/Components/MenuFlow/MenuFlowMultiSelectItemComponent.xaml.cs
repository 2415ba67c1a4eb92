/*
 * Defines a Xamarin.Forms view for one product in a multi-select menu-flow step, whose state and
 * actions are all supplied from outside through bindable properties. The parent binds the product
 * and a flag saying whether more items may be added, plus four commands typed to take a product:
 * increase, decrease, remove and edit. The component holds no logic of its own beyond loading its
 * XAML and a fixed border dash pattern.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Xamarin.Commands;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.OrderingModule.Models.MenuFlow;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using SolbeLio.Xamarin.Forms.CoreModule.Helpers;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuFlowMultiSelectItemComponent
    {
        /// <summary>
        /// Each property name is passed with nameof, so renaming a wrapper property keeps the
        /// registered bindable name in step with it.
        /// </summary>
        public static readonly BindableProperty ProductProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowMultiSelectItemComponent, SolbeLioMenuFlowProduct>(
          nameof(Product));

        /// <summary>
        /// Read through a plain bool cast, so the getter relies on the registered property holding
        /// a bool value.
        /// </summary>
        public static readonly BindableProperty CanAddMoreProperty = BindablePropertyExtensions.CreateBindableProperty<MenuFlowMultiSelectItemComponent, bool>(
            nameof(CanAddMore));

        /// <summary>
        /// The increase, decrease and remove commands share the RelayCommand type, while edit uses
        /// a separate async command type, so a binding source must supply matching command types.
        /// </summary>
        public static readonly BindableProperty IncreaseProductQuantityCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowMultiSelectItemComponent, RelayCommand<SolbeLioMenuFlowProduct>>(nameof(IncreaseProductQuantityCommand));

        public static readonly BindableProperty DecreaseProductQuantityCommandProperty =
           BindablePropertyExtensions.CreateBindableProperty<MenuFlowMultiSelectItemComponent, RelayCommand<SolbeLioMenuFlowProduct>>(nameof(DecreaseProductQuantityCommand));

        public static readonly BindableProperty RemoveProductCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowMultiSelectItemComponent, RelayCommand<SolbeLioMenuFlowProduct>>(nameof(RemoveProductCommand));

        public static readonly BindableProperty EditCommandProperty =
            BindablePropertyExtensions.CreateBindableProperty<MenuFlowMultiSelectItemComponent, SingleExecutionAsyncCommand<SolbeLioMenuFlowProduct>>(nameof(EditCommand));
        
        public SolbeLioMenuFlowProduct Product
        {
            get => (SolbeLioMenuFlowProduct) GetValue(ProductProperty);
            set => SetValue(ProductProperty, value);
        }
        
        public bool CanAddMore
        {
            get => (bool) GetValue(CanAddMoreProperty);
            set => SetValue(CanAddMoreProperty, value);
        }

        public RelayCommand<SolbeLioMenuFlowProduct> IncreaseProductQuantityCommand
        {
            get => (RelayCommand<SolbeLioMenuFlowProduct>)GetValue(IncreaseProductQuantityCommandProperty);
            set => SetValue(IncreaseProductQuantityCommandProperty, value);
        }

        public RelayCommand<SolbeLioMenuFlowProduct> DecreaseProductQuantityCommand
        {
            get => (RelayCommand<SolbeLioMenuFlowProduct>)GetValue(DecreaseProductQuantityCommandProperty);
            set => SetValue(DecreaseProductQuantityCommandProperty, value);
        }

        public RelayCommand<SolbeLioMenuFlowProduct> RemoveProductCommand
        {
            get => (RelayCommand<SolbeLioMenuFlowProduct>) GetValue(RemoveProductCommandProperty);
            set => SetValue(RemoveProductCommandProperty, value);
        }
        
        /// <summary>
        /// The only command of the async command type; the other three are RelayCommand.
        /// </summary>
        public SingleExecutionAsyncCommand<SolbeLioMenuFlowProduct> EditCommand
        {
            get => (SingleExecutionAsyncCommand<SolbeLioMenuFlowProduct>)GetValue(EditCommandProperty);
            set => SetValue(EditCommandProperty, value);
        }
        
        /// <summary>
        /// A get-only property set once per instance when the component is created, so it never
        /// raises change notifications and bindings to it read one fixed pattern.
        /// </summary>
        public DashPattern BorderDashPattern { get; } = PancakeBorderDashHelper.GetDashPattern(2);
        
        /// <summary>
        /// With XAML compilation set to Compile on the class, this loads the build-time compiled
        /// layout.
        /// </summary>
        public MenuFlowMultiSelectItemComponent() => InitializeComponent();
    }
}
