/*
 * Defines a reusable view with four bindable properties: an outline flag, text, a command and a
 * command parameter. Each CLR property reads and writes through its matching static
 * BindableProperty, so direct assignment and data binding share one stored value. The constructor
 * loads the paired XAML layout.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Buttons
{
    public partial class SmallPillButton : ContentView
    {
        /// <summary>
        /// Registered with the owner type SmallPillButton, a default of false and two-way binding,
        /// so a bound source also receives changes made on the view.
        /// </summary>
        public static readonly BindableProperty IsOutlinedProperty = BindablePropertyExtensions.CreateBindableProperty<SmallPillButton, bool>(nameof(IsOutlined), false, BindingMode.TwoWay); 
        public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<SmallPillButton, string>(nameof(Text), string.Empty, BindingMode.TwoWay);
        /// <summary>
        /// Defaults to null until a command is bound or assigned.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<SmallPillButton, ICommand>(nameof(Command), null, BindingMode.TwoWay);
        public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<SmallPillButton, object>(nameof(CommandParameter), null, BindingMode.TwoWay);

        public bool IsOutlined
        {
            get => (bool)GetValue(IsOutlinedProperty);
            set => SetValue(IsOutlinedProperty, value);
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public SmallPillButton()
        {
            // Builds the child elements declared in the paired XAML, which must happen before they
            // are used.
            InitializeComponent();
        }
    }
}
