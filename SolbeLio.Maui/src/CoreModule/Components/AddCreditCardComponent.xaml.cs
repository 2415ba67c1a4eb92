/*
 * A card-entry view that turns text typed into its entries into bindable values (card number,
 * expiry, CVV and an optional billing address) and keeps IsValid up to date. The constructor hands
 * SubscribeToObservables and one CompositeDisposable to a behaviour on MainContent, and every
 * subscription is added to that container with DisposeWith. Each text change runs its own field
 * validator and then ValidateCard, which combines the entries' ValidationState values into
 * IsValid. When a field becomes valid, focus moves on: card number, then expiry, then CVV, then
 * the country chooser (only when AVS is required), then state, then street address. IsAvsRequired
 * decides whether the address fields count towards IsValid and where the CVV return key sends
 * focus.
 */
using System.Linq.Expressions;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui.Behaviors;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Toolbox;
using BusinessLogic.Interfaces.Extensions;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.Maui.CoreModule.Components.Inputs;
using SolbeLio.Maui.CoreModule.Toolbox;
using BusinessLogicConstants = BusinessLogic.Interfaces.Constants;
using static NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions;
using static MITAREL.Core.Extensions.ObservableExtensions;
using static MITAREL.Agnostics.Extensions.StringExtensions;
using static MITAREL.Agnostics.Abstractions.Extensions.ObjectExtensions;
using static SolbeLio.CoreModule.Resources.TextResources;
using static MITAREL.Core.Abstractions.MitarelCoreStatics;
using static MITAREL.Agnostics.Abstractions.AsyncStatics;

namespace SolbeLio.Maui.CoreModule.Components;

public partial class AddCreditCardComponent
{
    /// <summary>
    /// Receives the entry text with every space removed, so "4111 1111" becomes "41111111" before
    /// any length or digit check.
    /// </summary>
    public static readonly BindableProperty CardNumberProperty = CreateOneWayToSourceBindableProperty((AddCreditCardComponent view) => view.CardNumber, null);
    public static readonly BindableProperty ExpirationDateProperty = CreateOneWayToSourceBindableProperty((AddCreditCardComponent view) => view.ExpirationDate, null);
    public static readonly BindableProperty CvvProperty = CreateOneWayToSourceBindableProperty((AddCreditCardComponent view) => view.Cvv, null);
    /// <summary>
    /// Written only by ValidateCard, which recomputes it after every field change.
    /// </summary>
    public static readonly BindableProperty IsValidProperty = CreateOneWayToSourceBindableProperty((AddCreditCardComponent view) => view.IsValid, false);
    /// <summary>
    /// A change reconfigures the CVV return key, and the current value decides whether ValidateCard
    /// also requires the address fields.
    /// </summary>
    public static readonly BindableProperty IsAvsRequiredProperty = CreateBindableProperty((AddCreditCardComponent view) => view.IsAvsRequired, false, BindingMode.OneWay, null,
        tuple => tuple.View.OnIsAvsRequiredChanged());
    public static readonly BindableProperty IsMemberLoggedProperty = CreateBindableProperty((AddCreditCardComponent view) => view.IsMemberLogged, false, BindingMode.OneWay);
    public static readonly BindableProperty IsSaveCardSelectedProperty = CreateOneWayToSourceBindableProperty((AddCreditCardComponent view) => view.IsSaveCardSelected, false);
    public static readonly BindableProperty StreetAddressProperty = CreateOneWayToSourceBindableProperty((AddCreditCardComponent view) => view.StreetAddress, null);
    public static readonly BindableProperty HouseNumberProperty = CreateOneWayToSourceBindableProperty((AddCreditCardComponent view) => view.HouseNumber, null);
    public static readonly BindableProperty CityProperty = CreateOneWayToSourceBindableProperty((AddCreditCardComponent view) => view.City, null);
    /// <summary>
    /// Set from outside the view; each change selects the matching picker item, switches between
    /// state picker and free-text state entry, and revalidates.
    /// </summary>
    public static readonly BindableProperty CountryProperty = CreateBindableProperty((AddCreditCardComponent view) => view.Country, null, BindingMode.OneWay, null,
        tuple => tuple.View.OnCountryPropertyChanged());
    public static readonly BindableProperty PostcodeProperty = CreateOneWayToSourceBindableProperty((AddCreditCardComponent view) => view.Postcode, null);
    public static readonly BindableProperty StateProperty = CreateOneWayToSourceBindableProperty((AddCreditCardComponent view) => view.State, null);
    /// <summary>
    /// Executed when the CVV becomes valid while IsAvsRequired is true.
    /// </summary>
    public static readonly BindableProperty ChooseCountryCommandProperty = CreateBindableProperty((AddCreditCardComponent view) => view.ChooseCountryCommand, null, BindingMode.OneWay);

    /// <summary>
    /// Minimum CVV digits for cards that do not match the American Express regex; there is no upper
    /// limit.
    /// </summary>
    private const int CvvMinLength = 3;
    private const int AmexCvvMinLength = 4;

    /// <summary>
    /// Numbers starting with one of these prefixes are expected to have 15 digits.
    /// </summary>
    private static readonly IEnumerable<string> AmexCardNumberPrefixes = new List<string>
    {
        "34",
        "37"
    };

    /// <summary>
    /// Numbers starting with one of these prefixes are expected to have 14 digits; 300 to 305 are
    /// listed separately so that 306 to 309 still expect 16.
    /// </summary>
    private static readonly IEnumerable<string> DinersCardNumberPrefixes = new List<string>
    {
        "300",
        "301",
        "302",
        "303",
        "304",
        "305",
        "36",
        "38",
        "39"
    };

    /// <summary>
    /// Holds every subscription made in SubscribeToObservables, so one Dispose call ends all of
    /// them.
    /// </summary>
    private readonly CompositeDisposable _disposable;

    public ICommand ChooseCountryCommand
    {
        get => (ICommand)GetValue(ChooseCountryCommandProperty);
        set => SetValue(ChooseCountryCommandProperty, value);
    }

    public string CardNumber
    {
        get => (string)GetValue(CardNumberProperty);
        set => SetValue(CardNumberProperty, value);
    }

    public DateTime? ExpirationDate
    {
        get => (DateTime?)GetValue(ExpirationDateProperty);
        set => SetValue(ExpirationDateProperty, value);
    }

    public string Cvv
    {
        get => (string)GetValue(CvvProperty);
        set => SetValue(CvvProperty, value);
    }

    public bool IsValid
    {
        get => (bool)GetValue(IsValidProperty);
        set => SetValue(IsValidProperty, value);
    }

    public bool IsAvsRequired
    {
        get => (bool)GetValue(IsAvsRequiredProperty);
        set => SetValue(IsAvsRequiredProperty, value);
    }

    public bool IsMemberLogged
    {
        get => (bool)GetValue(IsMemberLoggedProperty);
        set => SetValue(IsMemberLoggedProperty, value);
    }

    public bool IsSaveCardSelected
    {
        get => (bool)GetValue(IsSaveCardSelectedProperty);
        set => SetValue(IsSaveCardSelectedProperty, value);
    }

    public string StreetAddress
    {
        get => (string)GetValue(StreetAddressProperty);
        set => SetValue(StreetAddressProperty, value);
    }

    public string HouseNumber
    {
        get => (string)GetValue(HouseNumberProperty);
        set => SetValue(HouseNumberProperty, value);
    }

    public string Country
    {
        get => (string)GetValue(CountryProperty);
        set => SetValue(CountryProperty, value);
    }

    public string City
    {
        get => (string)GetValue(CityProperty);
        set => SetValue(CityProperty, value);
    }

    public string Postcode
    {
        get => (string)GetValue(PostcodeProperty);
        set => SetValue(PostcodeProperty, value);
    }

    public string State
    {
        get => (string)GetValue(StateProperty);
        set => SetValue(StateProperty, value);
    }

    /// <summary>
    /// Moves focus from the house number entry to the city entry.
    /// </summary>
    public ICommand HouseNumberEntryReturnCommand { get; }
  
    public AddCreditCardComponent()
    {
        InitializeComponent();

        _disposable = new CompositeDisposable();

        // Subscriptions are made by the behaviour rather than here, so they are created through
        // SubscribeToObservables and end up in _disposable.
        MainContent.Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));

        CountryPicker.ItemsSource = GeographicalConstants.Countries.Values.ToList();
        HouseNumberEntryReturnCommand = new RelayCommand(OnHouseNumberEntryReturnCommand);
        // The postcode has no fixed length, so focus is only released when the user presses its
        // return key.
        PostcodeEntry.ReturnCommand = new RelayCommand(PostcodeEntry.UnfocusEntry);
    }

    /// <summary>
    /// Emptying the texts fires the subscriptions, which leave the card fields NotValidated (too
    /// short) but mark the empty address fields as Error. ClearValidationState runs last so that
    /// those address fields end up unmarked again.
    /// </summary>
    public void Clear()
    {
        CardNumberEntry.Text = string.Empty;
        ExpiryEntry.Text = string.Empty;
        CvvEntry.Text = string.Empty;
        StreetAddressEntry.Text = string.Empty;
        HouseNumberEntry.Text = string.Empty;
        CityEntry.Text = string.Empty;
        PostcodeEntry.Text = string.Empty;
        StateEntry.Text = string.Empty;
        StatePicker.SelectedItem = null;
        CountryPicker.SelectedItem = null;
        ClearValidationState();
    }

    /// <summary>
    /// The text subscriptions all follow the same order: copy the text to the bound property,
    /// validate that one entry, then recompute IsValid. The validator has to run before
    /// ValidateCard, because ValidateCard only reads the states.
    /// </summary>
    private void SubscribeToObservables()
    {
        CardNumberEntry.GetPropertyChangedObservable(nameof(CardNumberEntry.Text))
            .Select(_ => CardNumberEntry.Text)
            .Subscribe(cardNumber =>
            {
                // The length and Luhn checks in ValidateCardNumber read CardNumber, so it is
                // assigned before validation.
                CardNumber = cardNumber.Replace(" ", string.Empty);
                ValidateCardNumber();
                if (CardNumberEntry.ValidationState == ValidationState.Success)
                {
                    ExpiryEntry.FocusEntry();
                }
                ValidateCard();
            }).DisposeWith(_disposable);

        // No Select here, because ValidateExpiryDate reads ExpiryEntry.Text itself and sets
        // ExpirationDate.
        ExpiryEntry.GetPropertyChangedObservable(nameof(ExpiryEntry.Text))
            .Subscribe(_ =>
            {
                ValidateExpiryDate();
                if (ExpiryEntry.ValidationState == ValidationState.Success)
                {
                    CvvEntry.FocusEntry();
                }
                ValidateCard();
            }).DisposeWith(_disposable);

        CvvEntry.GetPropertyChangedObservable(nameof(CvvEntry.Text))
            .Select(_ => CvvEntry.Text)
            .Subscribe(cvv =>
            {
                Cvv = cvv;
                ValidateCvv();
                ValidateCard();
            }).DisposeWith(_disposable);

        StreetAddressEntry.GetPropertyChangedObservable(nameof(StreetAddressEntry.Text))
            .Select(_ => StreetAddressEntry.Text)
            .Subscribe(streetAddress =>
            {
                StreetAddress = streetAddress;
                ValidateStreetAddress();
                ValidateCard();
            }).DisposeWith(_disposable);

        HouseNumberEntry.GetPropertyChangedObservable(nameof(HouseNumberEntry.Text))
            .Select(_ => HouseNumberEntry.Text)
            .Subscribe(houseNumber =>
            {
                HouseNumber = houseNumber;
                ValidateHouseNumber();
                ValidateCard();
            }).DisposeWith(_disposable);

        CityEntry.GetPropertyChangedObservable(nameof(CityEntry.Text))
            .Select(_ => CityEntry.Text)
            .Subscribe(city =>
            {
                City = city;
                ValidateCity();
                ValidateCard();
            }).DisposeWith(_disposable);

        PostcodeEntry.GetPropertyChangedObservable(nameof(PostcodeEntry.Text))
            .Select(_ => PostcodeEntry.Text)
            .Subscribe(postcode =>
            {
                Postcode = postcode;
                ValidatePostcode();
                ValidateCard();
            }).DisposeWith(_disposable);

        StateEntry.GetPropertyChangedObservable(nameof(StateEntry.Text))
            .Select(_ => StateEntry.Text)
            .Subscribe(state =>
            {
                State = state;
                ValidateState();
                ValidateCard();
            }).DisposeWith(_disposable);

        // Null or empty selections are skipped, so clearing the picker in Clear leaves State as
        // set by the StateEntry text.
        StatePicker.GetPropertyChangedObservable(nameof(StatePicker.SelectedItem))
            .Select(_ => StatePicker.SelectedItem)
            .Where(selectedState => !string.IsNullOrEmpty(selectedState?.ToString()))
            .Subscribe(state =>
            {
                State = state.ToString();
                ValidateCard();
                StreetAddressEntry.FocusEntry();
            }).DisposeWith(_disposable);
    }

    /// <summary>
    /// Works on partial input, so only the prefix counts: "37" gives 15, "305" gives 14, "306"
    /// gives 16. Amex is tested first.
    /// </summary>
    private static int GetCardNumberLength(string partialCardNumber)
    {
        return AmexCardNumberPrefixes.Any(partialCardNumber.StartsWith)
            ? 15
            : DinersCardNumberPrefixes.Any(partialCardNumber.StartsWith)
                ? 14
                : 16;
    }

    /// <summary>
    /// Unlike the length rule, this uses the shared American Express regex. A match gives 4, and
    /// anything else (including blank input) gives 3.
    /// </summary>
    private static int GetMinCvvLength(string cardNumber)
    {
        return !string.IsNullOrWhiteSpace(cardNumber) &&
               BusinessLogicConstants.CreditCardRegexMasks.AmericanExpressRegex.Match(cardNumber).Success
            ? AmexCvvMinLength
            : CvvMinLength;
    }

    private void OnCountryPropertyChanged()
    {
        CountryPicker.SelectedItem = Country;
        HandleCountryChanged(Country);
        ValidateCard();
    }

    /// <summary>
    /// Without AVS only card number, expiry and CVV count. With AVS, State is checked as a
    /// non-empty string rather than through StateEntry's state, so a picker selection satisfies it.
    /// </summary>
    private void ValidateCard()
    {
        if (!IsAvsRequired)
        {
            IsValid = ExpiryEntry.ValidationState == ValidationState.Success &&
                      CardNumberEntry.ValidationState == ValidationState.Success &&
                      CvvEntry.ValidationState == ValidationState.Success;
            return;
        }

        IsValid = ExpiryEntry.ValidationState == ValidationState.Success &&
                  CardNumberEntry.ValidationState == ValidationState.Success &&
                  CvvEntry.ValidationState == ValidationState.Success &&
                  StreetAddressEntry.ValidationState == ValidationState.Success &&
                  HouseNumberEntry.ValidationState == ValidationState.Success &&
                  CityEntry.ValidationState == ValidationState.Success &&
                  PostcodeEntry.ValidationState == ValidationState.Success &&
                  !string.IsNullOrEmpty(State) && Country != null;
    }

    /// <summary>
    /// Only the address entries are reset; the card entries return to NotValidated through their
    /// own validators when emptied.
    /// </summary>
    private void ClearValidationState()
    {
        HouseNumberEntry.ValidationState = ValidationState.NotValidated;
        StateEntry.ValidationState = ValidationState.NotValidated;
        StreetAddressEntry.ValidationState = ValidationState.NotValidated;
        CityEntry.ValidationState = ValidationState.NotValidated;
        PostcodeEntry.ValidationState = ValidationState.NotValidated;
    }

    /// <summary>
    /// This and the next validators share one rule: any non-empty text is Success and empty or null
    /// is Error, unlike the card fields, which stay NotValidated while incomplete.
    /// </summary>
    private void ValidateStreetAddress()
    {
        StreetAddressEntry.ValidationState = !StreetAddressEntry.Text.IsNullOrEmpty()
            ? ValidationState.Success
            : ValidationState.Error;
    }

    private void ValidateHouseNumber()
    {
        HouseNumberEntry.ValidationState = !HouseNumberEntry.Text.IsNullOrEmpty()
            ? ValidationState.Success
            : ValidationState.Error;
    }

    private void ValidateCity()
    {
        CityEntry.ValidationState = !CityEntry.Text.IsNullOrEmpty()
            ? ValidationState.Success
            : ValidationState.Error;
    }

    /// <summary>
    /// Any non-empty postcode counts as valid. Having no set length, it keeps the keyboard until
    /// its return key is pressed.
    /// </summary>
    private void ValidatePostcode()
    {
        PostcodeEntry.ValidationState = !PostcodeEntry.Text.IsNullOrEmpty()
            ? ValidationState.Success
            : ValidationState.Error;
    }

    private void ValidateState()
    {
        StateEntry.ValidationState = !StateEntry.Text.IsNullOrEmpty()
            ? ValidationState.Success
            : ValidationState.Error;
    }

    /// <summary>
    /// ExpirationDate is cleared first, so it only holds a date while the entry is in the Success
    /// state.
    /// </summary>
    private void ValidateExpiryDate()
    {
        ExpirationDate = null;
        var text = ExpiryEntry.Text;
        // Fewer than 5 characters means still typing (NotValidated); more than 5 is Error.
        if (text?.Length is not 5)
        {
            ExpiryEntry.ValidationState = text?.Length > 5 ? ValidationState.Error : ValidationState.NotValidated;
            return;
        }

        // "08/27" splits into "08" and "27". Text without a slash gives one part, and
        // ElementAtOrDefault(1) returns null, so TryParse fails and the result is Error.
        var textMonthAndYear = text.Split('/');

        if (int.TryParse((textMonthAndYear.ElementAtOrDefault(0)), out var month)
            && month is >= 1 and <= 12
            && int.TryParse(textMonthAndYear.ElementAtOrDefault(1), out var year))
        {
            // Month 8, year 27 gives 31 August 2027 23:59:59. The card counts as valid only while
            // this end-of-month moment is later than today.
            var date = GetExpirationDate(year, month);
            if (date > DateTime.Today)
            {
                ExpirationDate = date;
                ExpiryEntry.ValidationState = ValidationState.Success;
                return;
            }
        }
        ExpiryEntry.ValidationState = ValidationState.Error;
    }

    /// <summary>
    /// An exact expected length with all digits leaves the result to the check digit. A longer
    /// number returns early, so the entry keeps its previous state. Anything shorter, or the right
    /// length with a non-digit, becomes NotValidated.
    /// </summary>
    private void ValidateCardNumber()
    {
        // IsLengthValid rejects null or empty first, so the lambda and All never see a null
        // CardNumber.
        if (IsLengthValid(CardNumber, () => CardNumber.Length == GetCardNumberLength(CardNumber))
            && CardNumber.All(char.IsNumber))
        {
            CardNumberEntry.ValidationState = CardNumber.ValidateCheckDigit() ? ValidationState.Success : ValidationState.Error;
            return;
        }
        if (IsLengthValid(CardNumber, () => CardNumber.Length > GetCardNumberLength(CardNumber)))
        {
            return;
        }
        CardNumberEntry.ValidationState = ValidationState.NotValidated;
    }

    /// <summary>
    /// Only a minimum length is enforced: with a 3-digit minimum, "123" and "1234" both succeed,
    /// and "12" stays NotValidated.
    /// </summary>
    private void ValidateCvv()
    {
        var minCvvLength = GetMinCvvLength(CardNumber);
        if (IsLengthValid(Cvv, () => Cvv.Length >= minCvvLength)
            && Cvv.All(char.IsNumber))
        {
            CvvEntry.ValidationState = ValidationState.Success;

            // With AVS, a completed CVV opens the country chooser straight away, so the address
            // section follows without a return key press.
            if (IsAvsRequired)
            {
                ChooseCountryCommand.Execute(null);
            }

            CvvEntry.UnfocusEntry();
            return;
        }
        CvvEntry.ValidationState = ValidationState.NotValidated;
    }

    /// <summary>
    /// This and the next three handlers show the state picker and hide the free-text entry, and
    /// each loads its own list of states or provinces.
    /// </summary>
    private void OnUnitedStatesSelected()
    {
        StatePicker.ItemsSource = GeographicalConstants.UsaStates.ToList();
        StateEntry.IsVisible = false;
        StatePicker.IsVisible = true;
        StatePicker.Placeholder = AddCreditCardComponentStatePlaceholderText;
        StatePicker.FocusPicker();
    }

    private void OnAustraliaSelected()
    {
        StatePicker.ItemsSource = GeographicalConstants.AustralianProvinces.ToList();
        StateEntry.IsVisible = false;
        StatePicker.IsVisible = true;
        StatePicker.Placeholder = AddCreditCardComponentProvincePlaceholderText;
        StatePicker.FocusPicker();
    }

    private void OnNewZealandSelected()
    {
        StatePicker.ItemsSource = GeographicalConstants.NewZealandProvinces.ToList();
        StateEntry.IsVisible = false;
        StatePicker.IsVisible = true;
        StatePicker.Placeholder = AddCreditCardComponentProvincePlaceholderText;
        StatePicker.FocusPicker();
    }

    private void OnCanadaSelected()
    {
        StatePicker.ItemsSource = GeographicalConstants.CanadaProvinces.ToList();
        StateEntry.IsVisible = false;
        StatePicker.IsVisible = true;
        StatePicker.Placeholder = AddCreditCardComponentProvincePlaceholderText;
        FocusStateEntry();
    }

    /// <summary>
    /// The country is matched by its exact display string; any other value, including null, falls
    /// to the free-text state entry.
    /// </summary>
    private void HandleCountryChanged(string country)
    {
        switch (country)
        {
            case "United States":
                OnUnitedStatesSelected();
                break;
            case "Australia":
                OnAustraliaSelected();
                break;
            case "New Zealand":
                OnNewZealandSelected();
                break;
            case "Canada":
                OnCanadaSelected();
                break;
            default:
                StateEntry.IsVisible = true;
                StatePicker.IsVisible = false;
                FocusStateEntry();
                break;
        }
    }

    /// <summary>
    /// With AVS, the CVV return key shows Next and focuses the country picker. Without it, the key
    /// reverts to Default with no command.
    /// </summary>
    private void OnIsAvsRequiredChanged()
    {
        if (!IsAvsRequired)
        {
            CvvEntry.ReturnType = ReturnType.Default;
            CvvEntry.ReturnCommand = null;
            return;
        }

        CvvEntry.ReturnType = ReturnType.Next;
        CvvEntry.ReturnCommand = new RelayCommand(() => { CountryPicker.FocusPicker(); });
    }

    private void OnHouseNumberEntryReturnCommand()
    {
        CityEntry.FocusEntry();
    }

    /// <summary>
    /// On iOS the entry is focused at once; on other platforms focusing is deferred by 100 ms in a
    /// fire-and-forget task.
    /// </summary>
    private void FocusStateEntry()
    {
        if (Microsoft.Maui.Devices.DeviceInfo.Current.Platform == Microsoft.Maui.Devices.DevicePlatform.iOS)
        {
            StateEntry.FocusEntry();
            return;
        }

        AsyncHelper.FireAndForget(async () =>
        {
            await DelayAsync(100);
            StateEntry.FocusEntry();
        });
    }

    /// <summary>
    /// The comparison is only invoked after the null or empty check passes, so callers can
    /// dereference the text inside it.
    /// </summary>
    private static bool IsLengthValid(string entryText, Func<bool> lengthComparisonFunc)
    {
        return !string.IsNullOrEmpty(entryText)
            && lengthComparisonFunc.Invoke();
    }

    /// <summary>
    /// The two-digit year is offset by 2000, and the day is the last of the month, which also
    /// covers leap years: month 2, year 28 gives 29 February 2028 at 23:59:59 UTC.
    /// </summary>
    private static DateTime GetExpirationDate(int year, int month)
    {
        return new DateTime(2000 + year, month, DateTime.DaysInMonth(2000 + year, month), 23, 59, 59, DateTimeKind.Utc);
    }
}
