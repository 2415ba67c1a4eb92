/*
 * Code-behind for a Xamarin.Forms component that exposes two bindable properties, a command and
 * its parameter, so a parent can bind an action to start an order; the constructor builds the
 * XAML-defined content.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Components
{
    public partial class NoPastOrdersComponent
    {
        /// <summary>
        /// Defaults to null, so there is no command until one is bound or set.
        /// </summary>
        public static readonly BindableProperty StartOrderCommandProperty = BindablePropertyExtensions.CreateBindableProperty<NoPastOrdersComponent, ICommand>(
            propertyName: nameof(StartOrderCommand),
            defaultValue: null);

        public static readonly BindableProperty StartOrderCommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<NoPastOrdersComponent, object>(
            propertyName: nameof(StartOrderCommandParameter),
            defaultValue: null);

        public ICommand StartOrderCommand
        {
            // The cast lets the null default come back as a null command.
            get =>(ICommand) GetValue(StartOrderCommandProperty);
            set => SetValue(StartOrderCommandProperty, value);
        }

        public object StartOrderCommandParameter
        {
            get => GetValue(StartOrderCommandParameterProperty);
            set => SetValue(StartOrderCommandParameterProperty, value);
        }
        public NoPastOrdersComponent()
        {
            // Builds the visual tree declared in the component's XAML.
            InitializeComponent();
        }
    }
}
