/*
 * Declares a XAML-backed content view whose public surface is seven bindable properties: three
 * command and parameter pairs and an email string. A hosting page binds its view model to these
 * properties, and the values are held in the view's bindable property store rather than in backing
 * fields. Each CLR property is a thin wrapper over GetValue and SetValue keyed by its static
 * BindableProperty. The constructor loads the paired markup, so the visual tree exists once
 * construction returns.
 */
using System.Windows.Input;

using NORRATEC.Mvvm.Xamarin.Extensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Components.Dashboard {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("HomeModule/Components/Dashboard/ValidationPendingComponent.xaml")]
    public partial class ValidationPendingComponent : global::Xamarin.Forms.ContentView {
        
        /// <summary>
        /// Each descriptor is built by the NORRATEC helper from the owner type, the value type and
        /// the wrapper's name, so renaming a wrapper also renames the bindable property used in
        /// bindings. Every default here is null, so a component with nothing bound reports null for
        /// each command, parameter and email.
        /// </summary>
        public static readonly BindableProperty ResendCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ValidationPendingComponent, ICommand>(nameof(ResendCommand), defaultValue: null,
                                                                                                                                                           defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// OneWay mode is set on every descriptor, so values flow from a bound source into the
        /// component; assigning a wrapper property in code does not push the value back to that
        /// source.
        /// </summary>
        public static readonly BindableProperty ResendCommandParameterProperty =
            BindablePropertyExtensions.CreateBindableProperty<ValidationPendingComponent, object>(nameof(ResendCommandParameter), defaultValue: null, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty ChangeEmailCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ValidationPendingComponent, ICommand>
        (nameof(ChangeEmailCommand), defaultValue: null, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty ChangeEmailCommandParameterProperty =
            BindablePropertyExtensions.CreateBindableProperty<ValidationPendingComponent, object>(nameof(ChangeEmailCommandParameter), defaultValue: null,
                                                                                                  defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty ContactSupportCommandProperty = BindablePropertyExtensions.CreateBindableProperty<ValidationPendingComponent, ICommand>
        (nameof(ContactSupportCommand), defaultValue: null, defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty ContactSupportCommandParameterProperty =
            BindablePropertyExtensions.CreateBindableProperty<ValidationPendingComponent, object>(nameof(ContactSupportCommandParameter), defaultValue: null,
                                                                                                  defaultBindingMode: BindingMode.OneWay);
        
        /// <summary>
        /// Email is declared as a string with a null default, so code reading it must handle null
        /// until a value is bound or assigned.
        /// </summary>
        public static readonly BindableProperty EmailProperty =
            BindablePropertyExtensions.CreateBindableProperty<ValidationPendingComponent, string>(nameof(Email), defaultValue: null, defaultBindingMode: BindingMode.OneWay);
        
        /// <summary>
        /// The getter casts the stored object to ICommand; with nothing set, the null default
        /// passes through the cast and the getter returns null.
        /// </summary>
        public ICommand ResendCommand
        {
            get
            {
                return (ICommand)base.GetValue(ValidationPendingComponent.ResendCommandProperty);
            }
            set
            {
                base.SetValue(ValidationPendingComponent.ResendCommandProperty, (object)value);
            }
        }
        
        public object ResendCommandParameter
        {
            get
            {
                return base.GetValue(ValidationPendingComponent.ResendCommandParameterProperty);
            }
            set
            {
                base.SetValue(ValidationPendingComponent.ResendCommandParameterProperty, value);
            }
        }
        
        public ICommand ChangeEmailCommand
        {
            get
            {
                return (ICommand)base.GetValue(ValidationPendingComponent.ChangeEmailCommandProperty);
            }
            set
            {
                base.SetValue(ValidationPendingComponent.ChangeEmailCommandProperty, (object)value);
            }
        }
        
        public object ChangeEmailCommandParameter
        {
            get
            {
                return base.GetValue(ValidationPendingComponent.ChangeEmailCommandParameterProperty);
            }
            set
            {
                base.SetValue(ValidationPendingComponent.ChangeEmailCommandParameterProperty, value);
            }
        }
        
        public ICommand ContactSupportCommand
        {
            get
            {
                return (ICommand)base.GetValue(ValidationPendingComponent.ContactSupportCommandProperty);
            }
            set
            {
                base.SetValue(ValidationPendingComponent.ContactSupportCommandProperty, (object)value);
            }
        }
        
        public object ContactSupportCommandParameter
        {
            get
            {
                return base.GetValue(ValidationPendingComponent.ContactSupportCommandParameterProperty);
            }
            set
            {
                base.SetValue(ValidationPendingComponent.ContactSupportCommandParameterProperty, value);
            }
        }
        
        /// <summary>
        /// Like the command wrappers, Email reads and writes EmailProperty through the base store,
        /// so a binding and direct assignment change the same value.
        /// </summary>
        public string Email {
            get {
                return (string)base.GetValue(ValidationPendingComponent.EmailProperty);
            }
            set {
                base.SetValue(ValidationPendingComponent.EmailProperty, (object)value);
            }
        }

        public ValidationPendingComponent() {
            // InitializeComponent is the generated partner of the XamlFilePathAttribute partial
            // class and loads the referenced XAML file, so members defined in that markup are
            // unavailable until this call returns.
            this.InitializeComponent();
        }
    }
}
