/*
 * A reusable close control built as a ContentView that holds a command, its parameter and an icon
 * margin as bindable properties, so a page can set or bind them and the compiled XAML layout can
 * bind to them. The constructor only loads that layout.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using System.Windows.Input;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.HomeModule.Components
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RoundedCloseButton : ContentView
    {
        /// <summary>
        /// The getter casts the stored value, so it returns null until a caller sets or binds a
        /// command.
        /// </summary>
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
        /// <summary>
        /// Space between the round surface and the cross icon inside it.
        /// </summary>
        public Thickness IconMargin
        {
            get => (Thickness)GetValue(IconMarginProperty);
            set => SetValue(IconMarginProperty, value);
        }
        /// <summary>
        /// Each side defaults to 10 when a consumer sets nothing; the owner and value types are
        /// passed to the extension helper as type arguments.
        /// </summary>
        public static readonly BindableProperty IconMarginProperty =
               BindablePropertyExtensions.CreateBindableProperty<RoundedCloseButton, Thickness>(
           propertyName: nameof(IconMargin),
           defaultValue: new Thickness(10));

        /// <summary>
        /// Defaults to null, the same as an unset Command getter returns.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
               BindablePropertyExtensions.CreateBindableProperty<RoundedCloseButton, ICommand>(
           propertyName: nameof(Command),
           defaultValue: default(ICommand));

        /// <summary>
        /// Defaults to null, so a bound command receives no parameter unless one is set.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
        BindablePropertyExtensions.CreateBindableProperty<RoundedCloseButton, object>(
        propertyName: nameof(CommandParameter),
        defaultValue: default(object));


        public RoundedCloseButton()
        {
            // Builds the child elements declared in the compiled XAML; until it runs, the view has
            // no content.
            InitializeComponent();
        }
    }
}
