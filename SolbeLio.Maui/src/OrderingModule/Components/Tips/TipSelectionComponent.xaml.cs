/*
 * A tip picker control that keeps a two-way bound TipValue in step with a tipping option selector
 * and a custom amount entry. Choosing a preset tile sets TipValue to that option's amount.
 * Choosing the custom option shows the entry, whose text is checked and then becomes TipValue. A
 * positive TipValue arriving with nothing selected is matched back to a preset, or else to the
 * custom option. Subscriptions are made through a behavior given SubscribeToObservables. Entry
 * subscriptions are removed while the code writes the entry text and then made again, so those
 * writes do not re-enter the handler.
 */
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Windows.Input;
using System.Globalization;

using NORRATEC.Mvvm.Maui.Behaviors;
using SolbeLio.Maui.CoreModule.Components.Inputs;
using SolbeLio.Maui.OrderingModule.Components.Tips;

using SolbeLio.CoreModule.Extensions;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Models;
using SolbeLio.CoreModule.Resources;

using MITAREL.Core.Abstractions;
using MITAREL.Core.Extensions;
using MITAREL.Core.Abstractions.Enums;

using SolbeLio.Maui.CoreModule.Extensions;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.OrderingModule.Components.Tips;

public partial class TipSelectionComponent
{
    /// <summary>
    /// Used by RefreshTipTileWidth as the gap between tile columns and as the upper limit on a
    /// tile's width.
    /// </summary>
    private const double TileSpacing = 10;
    private const double MaximumTileWidth = 68;

    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Holds only the entry's text and focus subscriptions, so they can be removed and rebuilt
    /// while the selector subscription in _disposable stays active.
    /// </summary>
    private readonly CompositeDisposable _textChangedDisposable;

    private decimal _customTipAmount;
    /// <summary>
    /// True while the custom option is selected; it makes RefreshTipValue use _customTipAmount
    /// instead of the selected option's amount.
    /// </summary>
    private bool _isEditing;
    /// <summary>
    /// The text restored when an input is rejected; RefreshProperties resets it to empty on every
    /// selection change.
    /// </summary>
    private string? _lastValidTipInput;
    private double _tipTileWidth;

    public static readonly BindableProperty TippingOptionSelectorProperty =
        BindablePropertyExtensions.CreateBindableProperty<TipSelectionComponent, SolbeLioTippingOptionSelector>(
            view => view.TippingOptionSelector,
            default,
            BindingMode.OneWay,
            propertyChanged: (tuple) => tuple.Item1.OnTipPropertyChanged());

    public SolbeLioTippingOptionSelector TippingOptionSelector
    {
        get => (SolbeLioTippingOptionSelector)GetValue(TippingOptionSelectorProperty);
        set => SetValue(TippingOptionSelectorProperty, value);
    }

    /// <summary>
    /// Two-way, so tips chosen in the control flow back to the binding source; setting it also runs
    /// OnTipPropertyChanged.
    /// </summary>
    public static readonly BindableProperty TipValueProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<TipSelectionComponent, decimal>(
        view => view.TipValue,
        defaultValue: decimal.Zero,
        propertyChanged: (tuple) => tuple.Item1.OnTipPropertyChanged());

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
            // Skips PropertyChanged when a layout pass produces the same width.
            if (value.Equals(_tipTileWidth))
                return;

            _tipTileWidth = value;
            OnPropertyChanged();
        }
    }

    public ICommand ToggleTippingOptionCommand { get; }

    public TipSelectionComponent()
    {
        InitializeComponent();

        ToggleTippingOptionCommand = new Command<SolbeLioTippingOption>(OnToggleTippingOptionCommand);

        _disposable = [];
        _textChangedDisposable = []; 
        Content.Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
    }

    /// <summary>
    /// Starts at -1 so the first allocation always computes a tile width; later changes of 1 unit
    /// or less are ignored.
    /// </summary>
    private double _lastAllocatedWidth = -1;
    protected override void OnSizeAllocated(double width, double height)
    {
        base.OnSizeAllocated(width, height);

        if (Math.Abs(width - _lastAllocatedWidth) > 1)
        {
            _lastAllocatedWidth = width;
            RefreshTipTileWidth(width);
        }
    }

    private void SubscribeToObservables()
    {
        SubscribeToTextChanged();
        // Every change of the selected option updates entry visibility and TipValue.
        TippingOptionSelector.GetPropertyChangedObservable(nameof(SolbeLioTippingOptionSelector.SelectedTippingOption))
           .Subscribe(_ => RefreshProperties())
           .DisposeWith(_disposable);
    }

    private void OnEntryUnfocused()
    {
        OnTippingCustomAmountChanged(CustomTipEntry.Text);
        CustomTipEntry.Text = string.Format(TextResources.PriceFormattedWithoutCurrencyText, TipValue);
    }

    private void SubscribeToTextChanged()
    {
        _textChangedDisposable.Clear();
        // Each subscription is added to both composites: one to allow rebuilding, the other for
        // disposal on unload.
        CustomTipEntry.GetPropertyChangedObservable(nameof(CustomTipEntry.Text))
           .Select(_ => CustomTipEntry.Text)
           .DistinctUntilChanged()
           .AsyncSubscribe(OnTippingCustomAmountChanged)
           .DisposeWith(_textChangedDisposable)
           .DisposeWith(_disposable);

        // Also held in _textChangedDisposable, so it is replaced together with the text
        // subscription rather than stacked.
        CustomTipEntry.GetPropertyChangedObservable(nameof(CustomTipEntry.IsEntryFocused))
            .Select(_ => CustomTipEntry.IsEntryFocused)
            .Where(isFocused => !isFocused)
            .Subscribe(_ =>
            {
                // On losing focus, the text is parsed once more and the entry is rewritten as the
                // formatted TipValue.
                MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(OnEntryUnfocused);
            })
            .DisposeWith(_textChangedDisposable)
            .DisposeWith(_disposable);
    }

    private void OnTipPropertyChanged()
    {
        // Runs only when a positive tip is set while nothing is selected, such as a value already
        // bound before any choice is made.
        if (TipValue > decimal.Zero && TippingOptionSelector is { SelectedTippingOption: null })
        {
            MitarelCoreStatics.AsyncHelper.FireAndForget(SelectPropertiesOnTipValue);
        }
    }

    private void SelectPropertiesOnTipValue()
    {
        // Matches on the exact amount. With options 1, 2 and 5, a TipValue of 2 selects the 2
        // tile, while 3 selects the custom option and puts 3 in the entry.
        var solbeLioTippingOption = TippingOptionSelector.TippingOptions.FirstOrDefault(option => option.Amount == TipValue);

        if (solbeLioTippingOption is null && TipValue > decimal.Zero)
        {
            // Set before toggling so the refresh triggered by the selection keeps this value
            // instead of the custom option's own amount.
            _isEditing = true;
            _customTipAmount = TipValue;

            TippingOptionSelector.ToggleTippingOption(TippingOptionSelector.TippingOptions.FirstOrDefault(option => option.TippingOptionType is TippingOptionType.Custom));
            CustomTipEntry.Text = TipValue.ToString(CultureInfo.CurrentCulture).ToFormattedDecimalNumber();
            return;
        }
        TippingOptionSelector.ToggleTippingOption(solbeLioTippingOption);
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
        var itemCount = TippingOptionSelector.TippingOptions.Count;
        // More than five options are laid out in two rows. For example, 7 options give ceil(3.5) =
        // 4 columns.
        int columnsForWidth = itemCount > 5
            ? (int)Math.Ceiling(itemCount / 2f)
            : itemCount;

        double total = contentWidth - ContentStackLayout.Padding.HorizontalThickness;
        double totalSpacing = (columnsForWidth - 1) * TileSpacing;
        double available = total - totalSpacing;

        // For example, a width of 360 with 20 of padding and 4 columns gives (340 - 30) / 4 =
        // 77.5, which is capped to 68.
        double calcTileWidth = available / columnsForWidth;

        TipTileWidth = calcTileWidth > MaximumTileWidth ? MaximumTileWidth : calcTileWidth;
    }

    private void OnTippingCustomAmountChanged(string text)
    {
        // Unsubscribes first, so writing CustomTipEntry.Text below does not call this handler
        // again; it resubscribes at the end.
        _textChangedDisposable.Clear();
        text = text.ToFormattedDecimalNumber();

        // Accepts non-negative amounts with at most two decimals: "2.5" passes, "2.555" restores
        // the last valid text. Empty text leaves tipAmount at 0.
        if ((decimal.TryParse(text, out decimal tipAmount) && tipAmount >= decimal.Zero && tipAmount % 0.01m == 0) ||
            string.IsNullOrEmpty(text))
        {
            CustomTipEntry.Text = text;
            _customTipAmount = tipAmount;

            _lastValidTipInput = CustomTipEntry.Text;
        }
        else 
            CustomTipEntry.Text = _lastValidTipInput;

        // Writes TipValue only when it differs, which avoids an unneeded property change.
        if (TipValue != _customTipAmount)
            RefreshTipValue();
        SubscribeToTextChanged();
    }

    private void OnToggleTippingOptionCommand(SolbeLioTippingOption solbeLioTippingOption) =>
        TippingOptionSelector.ToggleTippingOption(solbeLioTippingOption);

    private void RefreshProperties()
    {
        _lastValidTipInput = string.Empty;
        // One assignment both shows the entry and sets _isEditing, only when the custom option is
        // selected.
        CustomTipEntry.IsVisible = _isEditing = TippingOptionSelector.SelectedTippingOption?.TippingOptionType is TippingOptionType.Custom;

        if (CustomTipEntry.IsVisible)
        {
            if (IsEnabled)
                CustomTipEntry.FocusEntry();
        }
        else
            CustomTipEntry.Text = string.Empty;

        // While the entry has focus, TipValue is left to the text and unfocus handlers.
        if (CustomTipEntry.IsEntryFocused)
            return;

        RefreshTipValue();
    }
}
