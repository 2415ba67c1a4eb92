/*
 * Code-behind for a product row view, without a picture, in a menu flow. It stores the product, a
 * divider flag, an add-more flag and add/remove commands as bindable properties for its markup and
 * parent pages to bind to, and holds a fixed border dash pattern.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;
using NORRATEC.Extensions.Xamarin.Extensions;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.Xamarin.Forms.CoreModule.Helpers;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowProductListNoPicComponent : ContentView
    {
        /// <summary>
        /// Registered under the CLR property's name, so bindings by name resolve to it. The wrapper
        /// below reads and writes through GetValue/SetValue so bindings and change notification see
        /// every assignment.
        /// </summary>
        public static readonly BindableProperty MenuFlowProductModelProperty = nameof(MenuFlowProductModel)
            .CreateBindableProperty<MenuFlowProductListNoPicComponent, SolbeLioMenuFlowProduct>();
        
        public SolbeLioMenuFlowProduct MenuFlowProductModel
        {
            get => (SolbeLioMenuFlowProduct) GetValue(MenuFlowProductModelProperty);
            set => SetValue(MenuFlowProductModelProperty, value);
        }

        public static readonly BindableProperty HideDividerProperty = nameof(HideDivider).CreateBindableProperty<MenuFlowProductListNoPicComponent, bool>();
        
        public bool HideDivider
        {
            get => (bool) GetValue(HideDividerProperty);
            set => SetValue(HideDividerProperty, value);
        }
        
        /// <summary>
        /// Only a flag for bindings; nothing in this code-behind checks it before AddButtonCommand
        /// runs.
        /// </summary>
        public static readonly BindableProperty CanAddMoreProperty = nameof(CanAddMore).CreateBindableProperty<MenuFlowProductListNoPicComponent, bool>();
        
        public bool CanAddMore
        {
            get => (bool) GetValue(CanAddMoreProperty);
            set => SetValue(CanAddMoreProperty, value);
        }
        
        /// <summary>
        /// The host supplies both commands; this class never invokes them itself.
        /// </summary>
        public static readonly BindableProperty AddButtonCommandProperty = nameof(AddButtonCommand)
            .CreateBindableProperty<MenuFlowProductListNoPicComponent, ICommand>();
        
        public ICommand AddButtonCommand
        {
            get => (ICommand) GetValue(AddButtonCommandProperty);
            set => SetValue(AddButtonCommandProperty, value);
        }
        
        public static readonly BindableProperty RemoveButtonCommandProperty = nameof(RemoveButtonCommand)
            .CreateBindableProperty<MenuFlowProductListNoPicComponent, ICommand>();
        
        public ICommand RemoveButtonCommand
        {
            get => (ICommand) GetValue(RemoveButtonCommandProperty);
            set => SetValue(RemoveButtonCommandProperty, value);
        }


        /// <summary>
        /// Computed once per instance and not bindable, so it cannot change after construction.
        /// </summary>
        public DashPattern BorderDashPattern { get; } = PancakeBorderDashHelper.GetDashPattern(2);

        public MenuFlowProductListNoPicComponent()
        {
            // Loads the paired XAML; it must run before any named element is used.
            InitializeComponent();
        }
    }
}
