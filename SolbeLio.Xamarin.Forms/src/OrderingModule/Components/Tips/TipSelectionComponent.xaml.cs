/*
 * Lets the user pick a tip from the options of a bound selector or type a custom amount, and
 * writes the result to the two-way TipValue. Subscriptions are built in SubscribeToObservables,
 * which is handed to a DisposeOnUnloadBehavior together with _disposable. A selection change goes
 * through RefreshProperties, which shows or hides the custom entry and recomputes TipValue. Typed
 * text goes through OnTippingCustomAmountChanged. A TipValue set from outside while nothing is
 * selected picks the matching option, or Custom. Content size changes resize the tiles.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Windows.Input;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Xamarin.Behaviors;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.OrderingModule.Models;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Enums;
using System.Globalization;
using System.Reactive.Linq;
using SolbeLio.Xamarin.Forms.CoreModule.Components.Inputs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Tips;

public partial class TipSelectionComponent : ContentView
{
    /// <summary>
    /// Swapping the selector re-runs OnTipPropertyChanged, so an already bound TipValue can
    /// preselect an option.
    /// </summary>
    public static readonly BindableProperty TippingOptionSelectorProperty = BindablePropertyExtensions.CreateBindableProperty<TipSelectionComponent, SolbeLioTippingOptionSelector>(
        view => view.TippingOptionSelector, default, BindingMode.OneWay, default, tuple => tuple.Item1.OnTipPropertyChanged());

    /// <summary>
    /// Every write also calls OnTipPropertyChanged, including writes from RefreshTipValue; those
    /// return early once an option is selected.
    /// </summary>
    public static readonly BindableProperty TipValueProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<TipSelectionComponent, decimal>(
        view => view.TipValue, default, default, tuple => tuple.Item1.OnTipPropertyChanged());
	
    private const double TileSpacing = 10;
    private const double MaximumTileWidth = 68;

    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Holds only the current Text subscription, so it can be dropped and rebuilt around this
    /// class's own Text writes.
    /// </summary>
    private readonly CompositeDisposable _textChangedDisposable;

    private decimal _customTipAmount;
    /// <summary>
    /// True while the Custom option is selected; RefreshTipValue then uses _customTipAmount instead
    /// of the option's Amount.
    /// </summary>
    private bool _isEditing;
    private string _lastValidTipInput;
    private double _tipTileWidth;

    public TipSelectionComponent()
    {
        InitializeComponent();

        ToggleTippingOptionCommand = new Command<SolbeLioTippingOption>(OnToggleTippingOptionCommand);

        _disposable = new CompositeDisposable();
        _textChangedDisposable = new CompositeDisposable();

        Content.Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
    }
    
    public SolbeLioTippingOptionSelector TippingOptionSelector
    {
        get => (SolbeLioTippingOptionSelector)GetValue(TippingOptionSelectorProperty);
        set => SetValue(TippingOptionSelectorProperty, value);
    }

    public decimal TipValue
    {
        get => (decimal)GetValue(TipValueProperty);
        set => SetValue(TipValueProperty, value);
    }

    public double TipTileWidth
    {
        get => _tipTileWidth;
        private set
        {
            if (value.Equals(_tipTileWidth))
                return;

            _tipTileWidth = value;

            OnPropertyChanged(nameof(TipTileWidth));
        }
    }

    public ICommand ToggleTippingOptionCommand { get; }

    private void SubscribeToObservables()
    {
        SubscribeToTextChanged();

        // Size events are observed on a background scheduler, then marshalled back to the main
        // thread because TipTileWidth raises PropertyChanged for bindings.
        Content.GetSizeChangedObservable()
            .ObserveOn(Scheduler.Default)
            .Subscribe(size => Device.BeginInvokeOnMainThread(() => RefreshTipTileWidth(size.Width)))
            .DisposeWith(_disposable);

        // TippingOptionSelector must be set by the time this runs.
        TippingOptionSelector.GetPropertyChangedObservable(nameof(TippingOptionSelector.SelectedTippingOption))
            .Subscribe(_ => RefreshProperties())
            .DisposeWith(_disposable);

        // Only focus loss matters: the text is rewritten from TipValue in the price format.
        CustomTipEntry.GetPropertyChangedObservable(nameof(CustomTipEntry.IsEntryFocused))
            .Select(_ => CustomTipEntry.IsEntryFocused)
            .Where(isFocused => !isFocused)
            .Subscribe(_ => OnEntryUnfocused())
            .DisposeWith(_disposable);
    }
    
    private void OnEntryUnfocused()
    {
        CustomTipEntry.Text = string.Format(TextResources.PriceFormattedWithoutCurrencyText, TipValue);
    }

    private void OnTipPropertyChanged()
    {
        // Zero or negative values never drive a selection; only an external value with no current
        // selection does.
        if (TipValue <= 0)
            return;

        if (TippingOptionSelector is not null && TippingOptionSelector.SelectedTippingOption is null)
            AsyncHelper.FireAndForget(SelectPropertiesOnTipValue, mode: AsyncMode.Background);
    }

    private void SelectPropertiesOnTipValue()
    {
        var option = TippingOptionSelector.TippingOptions
            .FirstOrDefault(option => option.Amount == TipValue);

        // With options 1, 2 and 3 and TipValue 3.50, nothing matches, so Custom is selected.
        // _customTipAmount is set first so that RefreshTipValue keeps 3.50 when the selection
        // change arrives.
        if (option is null && TipValue > 0)
        {
            _isEditing = true;
            _customTipAmount = TipValue;

            TippingOptionSelector.ToggleTippingOption(TippingOptionSelector.TippingOptions
                .FirstOrDefault(option => option.TippingOptionType == TippingOptionType.Custom));

            CustomTipEntry.Text = TipValue.ToString(CultureInfo.CurrentCulture)
                                      .ToFormattedDecimalNumber(2);

            return;
        }

        TippingOptionSelector.ToggleTippingOption(option);
    }

    private void SubscribeToTextChanged()
    {
        // Disposes any previous Text subscription, so repeated calls never stack handlers.
        _textChangedDisposable.Clear();

        CustomTipEntry.GetPropertyChangedObservable(nameof(CustomTipEntry.Text))
            .Select(_ => CustomTipEntry.Text)
            .DistinctUntilChanged()
            .AsyncSubscribe(OnTippingCustomAmountChanged)
            .DisposeWith(_textChangedDisposable)
            .DisposeWith(_disposable);
    }

    private void RefreshTipValue()
    {
        if (_isEditing)
        {
            TipValue = _customTipAmount;

            return;
        }

        TipValue = TippingOptionSelector.SelectedTippingOption?.Amount ?? 0;
    }

    private void RefreshTipTileWidth(double contentWidth)
    {
        var numberOfTipOptions = TippingOptionSelector.TippingOptions.Count;
        // Example: 7 options give ceil(3.5) = 4; 5 or fewer use the count itself.
        var numberOfTileRows = numberOfTipOptions > 5
            ? (int)Math.Ceiling(numberOfTipOptions / 2f)
            : numberOfTipOptions;

        // With width 360, horizontal padding 32 and 4 tiles: (360 − 32 − 3·10) / 4 = 74.5, which
        // is capped to 68.
        var tipTileWidth = (contentWidth - ContentStackLayout.Padding.HorizontalThickness -
            (numberOfTileRows - 1) * TileSpacing) / numberOfTileRows;

        TipTileWidth = tipTileWidth > MaximumTileWidth
            ? MaximumTileWidth
            : tipTileWidth;
    }

    private void OnTippingCustomAmountChanged(string text)
    {
        // Unsubscribes so that the Text writes below do not re-enter this handler;
        // SubscribeToTextChanged at the end restores it.
        _textChangedDisposable.Clear();
        text = text.ToFormattedDecimalNumber(2);

        // Accepts non-negative values with at most two decimals, or empty text, where the failed
        // parse leaves tipValue at 0. Input such as 1.234 or -1 falls back to _lastValidTipInput.
        if ((decimal.TryParse(text, out var tipValue) && tipValue >= 0 && tipValue % 0.01m == 0) || string.IsNullOrEmpty(text))
        {
            CustomTipEntry.Text = text;
            _customTipAmount = tipValue;
            _lastValidTipInput = CustomTipEntry.Text;
        }
        else
        {
            CustomTipEntry.Text = _lastValidTipInput;
        }

        // RefreshTipValue takes _customTipAmount only while _isEditing; otherwise it reapplies the
        // selected option's amount.
        if (TipValue != _customTipAmount)
            RefreshTipValue();

        SubscribeToTextChanged();
    }

    /// <summary>
    /// Selection changes made here reach RefreshProperties through the SelectedTippingOption
    /// observable.
    /// </summary>
    private void OnToggleTippingOptionCommand(SolbeLioTippingOption solbeLioTippingOption)
        => TippingOptionSelector.ToggleTippingOption(solbeLioTippingOption);

    private void RefreshProperties()
    {
        // Cleared so that a rejected entry after a new selection reverts to empty text.
        _lastValidTipInput = string.Empty;
        // When the entry is hidden, clearing its text also runs the text handler, which sets the
        // custom amount to 0.
        CustomTipEntry.IsVisible = _isEditing = TippingOptionSelector.SelectedTippingOption?.TippingOptionType == TippingOptionType.Custom;

        if (CustomTipEntry.IsVisible)
            CustomTipEntry.FocusEntry();
        else
            CustomTipEntry.Text = string.Empty;

        RefreshTipValue();
    }
}
