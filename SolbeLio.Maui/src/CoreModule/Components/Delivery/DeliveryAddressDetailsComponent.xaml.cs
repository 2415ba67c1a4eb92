using NORRATEC.Mvvm.Maui.Extensions;
using System.Windows.Input;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.CoreModule.Enums;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.ViewModels.ComponentViewModels;

namespace SolbeLio.Maui.CoreModule.Components.Delivery;

public partial class DeliveryAddressDetailsComponent
{
    public DeliveryAddressDetailsComponent()
    {
        // The XAML bindings use the named host as their source, not BindingContext, so these
        // properties work whatever context the parent assigns.
        InitializeComponent();
    }

    #region Properties

    /// <summary>
    /// Selected Address property used for SelectedAddress binding.
    /// </summary>
    public static readonly BindableProperty SelectedAddressProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressDetailsComponent, AddressDesignModel>(view => view.SelectedAddress, null, validateValue: null);

    /// <summary>
    /// Is Guest property used for IsGuest binding.
    /// </summary>
    public static readonly BindableProperty IsGuestProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressDetailsComponent, bool>(view => view.IsGuest, false);

    /// <summary>
    /// Guest Data Component View Model property used for passing GuestDataComponentViewModel from parent view model.
    /// </summary>
    public static readonly BindableProperty GuestDataComponentViewModelProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressDetailsComponent, GuestDataComponentViewModel>(view => view.GuestDataComponentViewModel, null);

    /// <summary>
    /// Building Validation State property used for setting validation state for Building entry.
    /// </summary>
    public static readonly BindableProperty BuildingValidationStateProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressDetailsComponent, ValidationState>(view => view.BuildingValidationState, ValidationState.NotValidated);

    /// <summary>
    /// Address Name Validation State property used for setting validation state for Address Name entry.
    /// </summary>
    public static readonly BindableProperty AddressNameValidationStateProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressDetailsComponent, ValidationState>(view => view.AddressNameValidationState, ValidationState.NotValidated);

    /// <summary>
    /// State property for setting visibility and layout of the view
    /// </summary>
    public static readonly BindableProperty StateProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressDetailsComponent, DeliveryAddressDetailsState>(view => view.State, DeliveryAddressDetailsState.Default);

    /// <summary>
    /// Validate Building Number Command property for registering command for validate building number.
    /// </summary>
    public static readonly BindableProperty ValidateBuildingNumberCommandProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressDetailsComponent, ICommand>(view => view.ValidateBuildingNumberCommand, null);

    /// <summary>
    /// Validate Address Name Command property for registering command for validate address name.
    /// </summary>
    public static readonly BindableProperty ValidateAddressNameCommandProperty = BindablePropertyExtensions.CreateBindableProperty<DeliveryAddressDetailsComponent, ICommand>(view => view.ValidateAddressNameCommand, null);

    /// <summary>
    /// Validate Building Number Command used for setting command for validate building number.
    /// </summary>
    public ICommand ValidateBuildingNumberCommand
    {
        // Defaults to null. The building entry then has no validate command, and
        // BuildingValidationState stays whatever the parent sets, starting at NotValidated.
        get => (ICommand)GetValue(ValidateBuildingNumberCommandProperty);
        set => SetValue(ValidateBuildingNumberCommandProperty, value);
    }

    /// <summary>
    /// Validate Address Name Command used for setting command for validate address name.
    /// </summary>
    public ICommand ValidateAddressNameCommand
    {
        // Defaults to null. The address label entry then has no validate command, so
        // AddressNameValidationState changes only when the parent sets it.
        get => (ICommand)GetValue(ValidateAddressNameCommandProperty);
        set => SetValue(ValidateAddressNameCommandProperty, value);
    }

    /// <summary>
    /// Is Guest used for showing the guest data input instead of the address name entry.
    /// </summary>
    public bool IsGuest
    {
        // IsGuest switches between two sections. True shows the guest data component and hides the
        // label entry. False, the default, does the reverse.
        get => (bool)GetValue(IsGuestProperty);
        set => SetValue(IsGuestProperty, value);
    }

    /// <summary>
    /// Selected Address used for assigment of SelectedAddress property.
    /// </summary>
    public AddressDesignModel SelectedAddress
    {
        // Defaults to null. The entries bind through SelectedAddress.Address, so until a model
        // arrives they show no text and user input has nowhere to go.
        get => (AddressDesignModel)GetValue(SelectedAddressProperty);
        set => SetValue(SelectedAddressProperty, value);
    }

    /// <summary>
    /// Guest Data Component View Model passed to the guest data component.
    /// </summary>
    public GuestDataComponentViewModel GuestDataComponentViewModel
    {
        // Only the guest data component reads this. It matters only while IsGuest is true, and the
        // component receives null until the parent supplies a view model.
        get => (GuestDataComponentViewModel)GetValue(GuestDataComponentViewModelProperty);
        set => SetValue(GuestDataComponentViewModelProperty, value);
    }

    /// <summary>
    /// Validation State used for manage verified and invalid states of Building entry.
    /// </summary>
    public ValidationState BuildingValidationState
    {
        // The parent sets this to show the building error text. This component never changes it
        // itself.
        get => (ValidationState)GetValue(BuildingValidationStateProperty);
        set => SetValue(BuildingValidationStateProperty, value);
    }

    /// <summary>
    /// Address Name Validation State used for manage verified and invalid states of Address Name entry.
    /// </summary>
    public ValidationState AddressNameValidationState
    {
        // Set by the parent for the address label entry. It has no visible effect while that entry
        // is hidden by State or IsGuest.
        get => (ValidationState)GetValue(AddressNameValidationStateProperty);
        set => SetValue(AddressNameValidationStateProperty, value);
    }

    /// <summary>
    /// State used for manage visibility and layout of the view
    /// </summary>
    public DeliveryAddressDetailsState State
    {
        // The address label entry shows only while State equals Edit and IsGuest is false. With
        // the default state it stays hidden even for signed-in customers, so the parent must set
        // Edit to collect a label.
        get => (DeliveryAddressDetailsState)GetValue(StateProperty);
        set => SetValue(StateProperty, value);
    }

    #endregion
}
