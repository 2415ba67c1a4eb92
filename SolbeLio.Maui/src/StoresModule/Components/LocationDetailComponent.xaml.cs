/*
 * Provides a reusable view with three bindable properties (a command, an icon image and a text)
 * that a page can set or bind from XAML or code. Each property is registered once as a static
 * field and reached through a wrapper property that calls GetValue and SetValue. The constructor
 * then loads the view's markup.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.StoresModule.Components
{
    public partial class LocationDetailComponent : ContentView
    {
        /// <summary>
        /// Registered as one-way with a null default and no validation, change or coercion
        /// callbacks, so any ICommand, including null, is stored as given. The name string matches
        /// the wrapper property below.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<LocationDetailComponent, ICommand>("Command", default(ICommand), global::Microsoft.Maui.Controls.BindingMode.OneWay, default(BindableProperty.ValidateValueDelegate), default(global::System.Action<(LocationDetailComponent bindable, ICommand oldValue, ICommand newValue)>), default(global::System.Action<(LocationDetailComponent bindable, ICommand oldValue, ICommand newValue)>), default(BindableProperty.CoerceValueDelegate), default(BindableProperty.CreateDefaultValueDelegate));

        /// <summary>
        /// The wrapper keeps no field of its own, so a value set here and a bound value share the
        /// one bindable store.
        /// </summary>
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
        /// <summary>
        /// Uses the same registration pattern as Command: one-way, a null default and no callbacks.
        /// </summary>
        public static readonly BindableProperty IconProperty = BindablePropertyExtensions.CreateBindableProperty<LocationDetailComponent, global::Microsoft.Maui.Controls.ImageSource>("Icon", default(global::Microsoft.Maui.Controls.ImageSource), global::Microsoft.Maui.Controls.BindingMode.OneWay, default(BindableProperty.ValidateValueDelegate), default(global::System.Action<(LocationDetailComponent bindable, global::Microsoft.Maui.Controls.ImageSource oldValue, global::Microsoft.Maui.Controls.ImageSource newValue)>), default(global::System.Action<(LocationDetailComponent bindable, global::Microsoft.Maui.Controls.ImageSource oldValue, global::Microsoft.Maui.Controls.ImageSource newValue)>), default(BindableProperty.CoerceValueDelegate), default(BindableProperty.CreateDefaultValueDelegate));

        public global::Microsoft.Maui.Controls.ImageSource Icon
        {
            get => (global::Microsoft.Maui.Controls.ImageSource)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }
        /// <summary>
        /// The default is null rather than an empty string, so code that reads Text should allow
        /// for null until a value is set.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<LocationDetailComponent, string>("Text", default(string), global::Microsoft.Maui.Controls.BindingMode.OneWay, default(BindableProperty.ValidateValueDelegate), default(global::System.Action<(LocationDetailComponent bindable, string oldValue, string newValue)>), default(global::System.Action<(LocationDetailComponent bindable, string oldValue, string newValue)>), default(BindableProperty.CoerceValueDelegate), default(BindableProperty.CreateDefaultValueDelegate));

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }
        public LocationDetailComponent ()
        {
            // Loads the markup that belongs to this partial class. Its child elements are not
            // available until this call has run.
            InitializeComponent();
        }
    }
}
