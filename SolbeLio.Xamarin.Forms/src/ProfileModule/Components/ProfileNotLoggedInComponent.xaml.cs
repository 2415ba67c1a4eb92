/*
 * A Xamarin.Forms view for the logged-out profile state, with a bindable login command that the
 * hosting page supplies.
 */
using NORRATEC.Mvvm.Xamarin.Extensions;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Components
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class ProfileNotLoggedInComponent : ContentView
    {
        /// <summary>
        /// Default is null and binding is one-way, so the host's command flows into this view but
        /// is never written back.
        /// </summary>
        public static readonly BindableProperty LogInCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ProfileNotLoggedInComponent, ICommand> (nameof (LogInCommand), null, BindingMode.OneWay);

        public ICommand LogInCommand
        {
            get => (ICommand)GetValue (LogInCommandProperty);
            set => SetValue (LogInCommandProperty, value);
        }

        public ProfileNotLoggedInComponent ()
        {
            // Builds the compiled XAML tree, so its controls exist before use.
            InitializeComponent ();
        }
    }
}
