/*
 * Exposes a guest checkout form as a reusable Xamarin.Forms view whose inputs and feedback travel
 * through bindable properties rather than code-behind logic. The first name, mobile number, email
 * and chosen country assignment are registered through the one-way-to-source helper, which
 * suggests values typed or picked in the view flow out to the bound context. The country list, the
 * three validation states and the mobile error text use the general helper instead, so a page can
 * push them in. Each CLR property only forwards to GetValue or SetValue, keeping the bindable
 * store as the single source of state.
 */
using ApiService.DTO.LoyaltyApp;
using NORRATEC.Extensions.Collections.Concurrent;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Enums;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary
{
    public partial class CheckoutGuestComponent : ContentView
    {
        /// <summary>
        /// Each field is found by the helper from the lambda that points at its matching CLR
        /// property, so renaming a property must keep the lambda and the wrapper in step.
        /// </summary>
        public static readonly BindableProperty FirstNameProperty
            = BindablePropertyExtensions.CreateOneWayToSourceBindableProperty<CheckoutGuestComponent, string>
            (
                view => view.FirstName
            );

        public static readonly BindableProperty MobileNumberProperty
            = BindablePropertyExtensions.CreateOneWayToSourceBindableProperty<CheckoutGuestComponent, string>
            (
                view => view.MobileNumber
            );
        
        /// <summary>
        /// Holds the countries the view can offer, kept in a concurrent observable list, so the
        /// bound context can fill it from other threads and the view can react to changes.
        /// </summary>
        public static readonly BindableProperty CountryAssignmentsProperty
            = BindablePropertyExtensions.CreateBindableProperty<CheckoutGuestComponent, ConcurrentObservableList<LoyaltyAppCountryAssignmentModel>>
            (
                view => view.CountryAssignments
            );

        /// <summary>
        /// Carries the country the user picks from CountryAssignments back out through the
        /// one-way-to-source helper.
        /// </summary>
        public static readonly BindableProperty SelectedCountryAssignmentProperty
            = BindablePropertyExtensions.CreateOneWayToSourceBindableProperty<CheckoutGuestComponent, LoyaltyAppCountryAssignmentModel>
            (
                view => view.SelectedCountryAssignment
            );

        /// <summary>
        /// Validation states for mobile number, first name and email are inputs to the view,
        /// letting the bound context mark each field without the view deciding validity itself.
        /// </summary>
        public static readonly BindableProperty MobileNumberValidationStateProperty
            = BindablePropertyExtensions.CreateBindableProperty<CheckoutGuestComponent, ValidationState>
            (
                view => view.MobileNumberValidationState
            );   
        
        public static readonly BindableProperty FirstNameValidationStateProperty
            = BindablePropertyExtensions.CreateBindableProperty<CheckoutGuestComponent, ValidationState>
            (
                view => view.FirstNameValidationState
            );

        public static readonly BindableProperty EmailValidationStateProperty
            = BindablePropertyExtensions.CreateBindableProperty<CheckoutGuestComponent, ValidationState>
            (
                view => view.EmailValidationState
            );

        /// <summary>
        /// Only the mobile number has a dedicated error text property; first name and email expose
        /// just a validation state.
        /// </summary>
        public static readonly BindableProperty MobileNumberErrorTextProperty
            = BindablePropertyExtensions.CreateBindableProperty<CheckoutGuestComponent, string>
            (
                view => view.MobileNumberErrorText
            );
        
        public static readonly BindableProperty EmailProperty
            = BindablePropertyExtensions.CreateOneWayToSourceBindableProperty<CheckoutGuestComponent, string>
            (
                view => view.Email
            );
        
        /// <summary>
        /// Every wrapper below casts what GetValue returns to the registered type, so a value of
        /// another type set on the property fails at the cast.
        /// </summary>
        public string FirstName
        {
            get => (string) GetValue(FirstNameProperty);
            set => SetValue(FirstNameProperty, value);
        }
        
        public string MobileNumber
        {
            get => (string) GetValue(MobileNumberProperty);
            set => SetValue(MobileNumberProperty, value);
        }
        
        public ConcurrentObservableList<LoyaltyAppCountryAssignmentModel> CountryAssignments
        {
            get => (ConcurrentObservableList<LoyaltyAppCountryAssignmentModel>) GetValue(CountryAssignmentsProperty);
            set => SetValue(CountryAssignmentsProperty, value);
        }
        
        public LoyaltyAppCountryAssignmentModel SelectedCountryAssignment
        {
            get => (LoyaltyAppCountryAssignmentModel) GetValue(SelectedCountryAssignmentProperty);
            set => SetValue(SelectedCountryAssignmentProperty, value);
        }    
        
        public ValidationState MobileNumberValidationState
        {
            get => (ValidationState) GetValue(MobileNumberValidationStateProperty);
            set => SetValue(MobileNumberValidationStateProperty, value);
        }     
        
        public ValidationState FirstNameValidationState
        {
            get => (ValidationState) GetValue(FirstNameValidationStateProperty);
            set => SetValue(FirstNameValidationStateProperty, value);
        }     
        
        public ValidationState EmailValidationState
        {
            get => (ValidationState) GetValue(EmailValidationStateProperty);
            set => SetValue(EmailValidationStateProperty, value);
        }
        
        public string MobileNumberErrorText
        {
            get => (string) GetValue(MobileNumberErrorTextProperty);
            set => SetValue(MobileNumberErrorTextProperty, value);
        }
        
        public string Email
        {
            get => (string) GetValue(EmailProperty);
            set => SetValue(EmailProperty, value);
        }

        /// <summary>
        /// InitializeComponent builds the XAML-declared children, which must exist before anything
        /// in the view reads or binds to them.
        /// </summary>
        public CheckoutGuestComponent()
        {
            InitializeComponent();
        }
    }
}
