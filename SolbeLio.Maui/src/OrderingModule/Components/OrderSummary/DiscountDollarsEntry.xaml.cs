/*
 * Keeps a text entry and a bindable decimal discount amount in step. It subscribes to the entry's
 * text and focus changes. Each text change is cleaned up, checked and either kept, which updates
 * Value, or replaced by the last accepted text. Writing Value from outside rewrites the entry
 * text, and losing focus reformats the text from Value. Subscriptions live in one shared
 * container, which the text handler empties and refills so that its own text writes do not feed
 * back into it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Extensions;
using NORRATEC.Mvvm.Maui.Behaviors;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Enums;
using Microsoft.Maui.Controls;
using static SolbeLio.CoreModule.Extensions.StringExtensions;
using static SolbeLio.CoreModule.Resources.TextResources;
using static MITAREL.Core.Abstractions.MitarelCoreStatics;

// ReSharper disable ArrangeAccessorOwnerBody
// ReSharper disable ArrangeNamespaceBody
// ReSharper disable ArrangeThisQualifier
// ReSharper disable NamespaceStyle

// ReSharper disable AssignNullToNotNullAttribute

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary
{
    public partial class DiscountDollarsEntry : ContentView
    {
        #region Fields

        /// <summary>
        /// Holds both entry subscriptions; the text handler clears it and resubscribes on every
        /// run.
        /// </summary>
        private readonly CompositeDisposable _disposable;

        /// <summary>
        /// The most recent accepted text, restored when new input fails validation.
        /// </summary>
        private string _lastValidInput;

        #endregion

        #region Properties

        /// <summary>
        /// Two-way bindable amount, defaulting to zero; its change callback routes into
        /// OnValueChanged, which rewrites the entry text.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<DiscountDollarsEntry, decimal>(view => view.Value, decimal.Zero, null, args => args.Item1.OnValueChanged(args.Item3));

        public static readonly BindableProperty ValidationStateProperty = BindablePropertyExtensions.CreateBindableProperty<DiscountDollarsEntry, ValidationState>(view => view.ValidationState, ValidationState.NotValidated, BindingMode.OneWay);

        public decimal Value
        {
            get { return (decimal) GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public ValidationState ValidationState
        {
            get { return (ValidationState) GetValue(ValidationStateProperty); }
            set { SetValue(ValidationStateProperty, value); }
        }

        #endregion

        #region Constructors

        public DiscountDollarsEntry()
        {
            InitializeComponent();

            _disposable = new CompositeDisposable();

            // SubscribeToObservables is not called here directly; it is handed to the behavior
            // together with the subscription container.
            Content.Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));

            // Seeds both the visible text and the fallback, so a rejected first edit reverts to
            // 0.00.
            EntryControl.Text = _lastValidInput = "0.00";
        }

        #endregion

        #region Subscribes

        private void SubscribeToObservables()
        {
            // ReSharper disable once ExplicitCallerInfoArgument
            EntryControl.GetPropertyChangedObservable(nameof(Entry.Text))
                .Select(_ => EntryControl.Text)
                .DistinctUntilChanged()
                .AsyncSubscribe(text => AsyncHelper.FireAndForget(() => OnEntryTextChanged(text), default, AsyncMode.MainThread))
                .DisposeWith(_disposable);

            // ReSharper disable once ExplicitCallerInfoArgument
            EntryControl.GetPropertyChangedObservable(nameof(VisualElement.IsFocused))
                .Select(_ => EntryControl.IsFocused)
                .Where(isFocused => !isFocused)
                .Subscribe(_ =>  OnEntryUnfocused())
                .DisposeWith(_disposable);
        }

        #endregion

        #region Events

        /// <summary>
        /// Puts the cursor in the amount, for a tap on the row that has just enabled it.
        /// </summary>
        public void FocusEntry() => EntryControl.Focus();

        public void OnEntryUnfocused()
        {
            // This assignment raises a text change, so the reformatted price goes back through
            // OnEntryTextChanged.
            EntryControl.Text = string.Format(PriceFormattedWithoutCurrencyText, Value);
        }

        private void OnEntryTextChanged(string text)
        {
            // Clearing first means the text and Value writes below do not re-trigger this handler
            // or the focus subscription.
            _disposable.Clear();

            text = text.ToFormattedDecimalNumber(2);

            // && binds tighter than ||, so empty text is accepted on its own; TryParse then leaves
            // number at zero. Parsing uses the current culture, and 1.005 % 0.01 leaves 0.005, so
            // that input is rejected.
            bool isValid = decimal.TryParse(text, out decimal number) &&
                           number >= decimal.Zero &&
                           number % 0.01m == decimal.Zero ||
                           string.IsNullOrEmpty(text);

            if (!isValid)
            {
                EntryControl.Text = _lastValidInput;
                SubscribeToObservables();
                return;
            }

            EntryControl.Text = _lastValidInput = text;

            // Setting Value runs OnValueChanged, which overwrites the text just written while the
            // subscriptions are still cleared.
            if (Value != number)
            {
                Value = number;
            }

            SubscribeToObservables();
        }

        private void OnValueChanged(decimal value)
        {
            // Uses the invariant culture regardless of the device locale.
            EntryControl.Text = value.ToString(CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
