/*
 * Declares a Xamarin.Forms component exposing a bindable boolean, HasAppeared, which bindings or
 * styles can set; the constructor builds the XAML-defined view.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.OrderingModule.ViewModels;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderConfig
{
    public partial class OrderConfigComponent
    {
        public static readonly BindableProperty HasAppearedProperty =
            BindablePropertyExtensions
                .CreateBindableProperty<OrderConfigComponent, bool>(nameof(HasAppeared));

        /// <summary>
        /// Reads and writes go through the bindable property store, so values set by bindings show
        /// up here.
        /// </summary>
        public bool HasAppeared
        {
            get => (bool)GetValue(HasAppearedProperty);
            set => SetValue(HasAppearedProperty, value);
        }
        
        public OrderConfigComponent()
        {
            // Builds the child views declared in the companion XAML file.
            InitializeComponent();
        }
    }
}
