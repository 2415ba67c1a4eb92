/*
 * Provides a MAUI entry with a floating placeholder label. The label rests centred over the empty
 * entry and animates up to TranslationY 0 once text is present, switching between two styles as it
 * goes. The constructor attaches handlers to MainEntry and PlaceholderLabel. Size changes
 * recompute the empty-state offset, and text changes optionally strip non-digits; both paths end
 * in UpdatePlaceholder. Focus state and measured heights are pushed outward through
 * one-way-to-source properties. Dispose detaches the five handlers and disposes the animations
 * collected in the shared CompositeDisposable.
 */
using CommunityToolkit.Maui.Behaviors;
using NORRATEC.Mvvm.Maui.Extensions;
using System.Reactive.Disposables;
using SolbeLio.Maui.CoreModule.Toolbox;
using Microsoft.Maui.Controls;
using System;
using System.Linq;

namespace SolbeLio.Maui.CoreModule.Components.BaseComponents;

public partial class PlaceholderEntry : EntryBase
{
    /// <summary>
    /// Collects every Animation built by UpdatePlaceholder through DisposeWith, so that Dispose can
    /// release them all together.
    /// </summary>
    private readonly CompositeDisposable _disposable;
    /// <summary>
    /// Holds the Y offset that centres the placeholder over the empty entry; it stays 0 until
    /// MainEntry first reports a size change.
    /// </summary>
    private double _emptyEntryPlaceholderTranslationY;
    private bool _isDisposed;

    #region Bindable Properties
    public static readonly BindableProperty IsPasswordProperty =
        BindablePropertyExtensions.CreateBindableProperty<PlaceholderEntry, bool>(view => view.IsPassword, false);

    /// <summary>
    /// One-way-to-source: the control writes the focus state of MainEntry here so that bound
    /// sources can read it.
    /// </summary>
    public static readonly BindableProperty IsEntryFocusedProperty =
        BindablePropertyExtensions.CreateOneWayToSourceBindableProperty<PlaceholderEntry, bool>(view => view.IsEntryFocused, false);

    /// <summary>
    /// Written once by OnPlaceholderLabelSizeChanged, when the label first gets a positive height.
    /// </summary>
    public static readonly BindableProperty PlaceholderHeightProperty =
        BindablePropertyExtensions.CreateOneWayToSourceBindableProperty<PlaceholderEntry, double>(view => view.PlaceholderHeight, 0);

    public static readonly BindableProperty MaskProperty =
        BindablePropertyExtensions.CreateBindableProperty<PlaceholderEntry, string?>(view => view.Mask, defaultValue: null);

    public static readonly BindableProperty UnMaskedCharacterProperty =
        BindablePropertyExtensions.CreateBindableProperty<PlaceholderEntry, char>(view => view.UnMaskedCharacter);

    public static readonly BindableProperty IsNumericOnlyProperty =
      BindablePropertyExtensions.CreateBindableProperty<PlaceholderEntry, bool>(view => view.IsNumericOnly, false);


    public static readonly BindableProperty PrefixProperty =
        BindablePropertyExtensions.CreateBindableProperty<PlaceholderEntry, string?>(view => view.Prefix, defaultValue: null);

    public static readonly BindableProperty EntryHeightProperty =
        BindablePropertyExtensions.CreateOneWayToSourceBindableProperty<PlaceholderEntry, double>(view => view.EntryHeight, 0);

    #endregion

    public event EventHandler EntryUnfocused;

    public bool IsPassword
    {
        get => (bool)GetValue(IsPasswordProperty);
        set => SetValue(IsPasswordProperty, value);
    }

    public bool IsEntryFocused
    {
        get => (bool)GetValue(IsEntryFocusedProperty);
        set => SetValue(IsEntryFocusedProperty, value);
    }

    public double PlaceholderHeight
    {
        get => (double)GetValue(PlaceholderHeightProperty);
        set => SetValue(PlaceholderHeightProperty, value);
    }

    public string? Mask
    {
        get => (string?)GetValue(MaskProperty);
        set => SetValue(MaskProperty, value);
    }

    public char UnMaskedCharacter
    {
        get => (char)GetValue(UnMaskedCharacterProperty);
        set => SetValue(UnMaskedCharacterProperty, value);
    }

    /// <summary>
    /// Not a bindable property; it reads and writes MainEntry.FontSize directly.
    /// </summary>
    public double FontSize
    {
        get => MainEntry.FontSize;
        set => MainEntry.FontSize = value;
    }

    public bool IsNumericOnly
    {
        get => (bool)GetValue(IsNumericOnlyProperty);
        set => SetValue(IsNumericOnlyProperty, value);
    }


    public string? Prefix
    {
        get => (string?)GetValue(PrefixProperty);
        set => SetValue(PrefixProperty, value);
    }

    public double EntryHeight
    {
        get => (double)GetValue(EntryHeightProperty);
        set => SetValue(EntryHeightProperty, value);
    }

    public PlaceholderEntry()
    {
        InitializeComponent();
        _disposable = new CompositeDisposable();
        _contentEntry = MainEntry;
        PlaceholderLabel.SizeChanged += OnPlaceholderLabelSizeChanged;
        MainEntry.PropertyChanged += OnContentEntryPropertyChanged;
        MainEntry.SizeChanged += OnContentEntrySizeChanged;
        MainEntry.TextChanged += OnContentEntryTextChanged;
        MainEntry.Unfocused += OnUnfocused;
    }

    public override void FocusEntry()
    {
        MainEntry.Focus();
    }

    public override void UnfocusEntry()
    {
        MainEntry.Unfocus();
    }

    void OnContentEntryPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only IsFocused changes matter here; any other property change on MainEntry is ignored.
        if (e.PropertyName == IsFocusedProperty.PropertyName)
        {
            IsEntryFocused = MainEntry.IsFocused;
        }
    }

    void OnPlaceholderLabelSizeChanged(object sender, EventArgs e)
    {
        // Early layout passes can report a height that is not positive, so the handler waits for
        // the first real measurement. It then unsubscribes so it never runs again, pins
        // HeightRequest to that height and publishes it.
        if (PlaceholderLabel.Height > 0)
        {
            PlaceholderLabel.SizeChanged -= OnPlaceholderLabelSizeChanged;
            PlaceholderLabel.HeightRequest = PlaceholderLabel.Height;
            PlaceholderHeight = PlaceholderLabel.Height;
        }
    }

    void OnContentEntrySizeChanged(object? sender, EventArgs e)
    {
        // Centres the label vertically within the entry. For example, an entry at Y 10 with height
        // 40 and a label of height 16 gives 10 + (40 - 16) / 2 = 22.
        _emptyEntryPlaceholderTranslationY = MainEntry.Y + (MainEntry.Height - PlaceholderLabel.Height) / 2;
        UpdatePlaceholder();
    }

    void OnContentEntryTextChanged(object sender, TextChangedEventArgs e)
    {
        // Setting MainEntry.Text below raises TextChanged again, and that second pass sees digits
        // only. For example, "12a3" becomes "123", while "abc" becomes empty, which sends the
        // placeholder back down.
        if (IsNumericOnly)
        {
            var text = ((Entry)sender).Text;
            if (!string.IsNullOrEmpty(text))
            {
                var digitOnlyText = string.Concat(text.Where(char.IsDigit));
                MainEntry.Text = digitOnlyText;
            }
        }
        UpdatePlaceholder();
    }
    
    void UpdatePlaceholder()
    {
        if (MainEntry == null)
            return;

        // Empty text moves the label to the centred offset; any text moves it to 0.
        if (string.IsNullOrEmpty(MainEntry.Text))
        {
            var animation = new Animation();
            animation.Add(0, 1.0, new(v => PlaceholderLabel.TranslationY = v, PlaceholderLabel.TranslationY, _emptyEntryPlaceholderTranslationY));
            // The opacity runs from its current value to the same value, so it does not visibly
            // change; its finished callback applies the empty-state style.
            animation.Add(0.4, 0.5, new(v => PlaceholderLabel.Opacity = v, PlaceholderLabel.Opacity, PlaceholderLabel.Opacity, finished: () =>
            {
                PlaceholderLabel.Style = Styles.PlaceholderEntry.PlaceholderFontStyle;
            }));

            // Registers the animation for disposal, then runs it over 100 ms under the name
            // PlaceholderAnimation, with this control as owner.
            animation.DisposeWith(_disposable).Commit(this, "PlaceholderAnimation", length: 100);
        }
        else
        {
            var animation = new Animation();
            animation.Add(0, 1.0, new(v => PlaceholderLabel.TranslationY = v, PlaceholderLabel.TranslationY, 0));
            animation.Add(0.4, 0.5, new(v => PlaceholderLabel.Opacity = v, PlaceholderLabel.Opacity, PlaceholderLabel.Opacity, finished: () =>
            {
                // Applies the style used while the entry holds text.
                PlaceholderLabel.Style = Styles.PlaceholderEntry.CompletedPlaceholderFontStyle;
            }));

            animation.DisposeWith(_disposable).Commit(this, "PlaceholderAnimation", length: 100);
        }
    }

    void OnUnfocused(object sender, FocusEventArgs e)
    {
        // Raises the event with this control, not the inner Entry, as sender.
        EntryUnfocused?.Invoke(this, EventArgs.Empty);
    }

    #region IDispose

    protected override void Dispose(bool disposing)
    {
        // Makes repeat calls skip the cleanup, while base.Dispose is still called every time.
        if (!_isDisposed)
        {
            _isDisposed = true;
            // Handlers and animations are released only on an explicit dispose, not from a
            // finalizer path.
            if (disposing)
            {
                MainEntry.PropertyChanged -= OnContentEntryPropertyChanged;
                MainEntry.SizeChanged -= OnContentEntrySizeChanged;
                MainEntry.TextChanged -= OnContentEntryTextChanged;
                MainEntry.Unfocused -= OnUnfocused;
                PlaceholderLabel.SizeChanged -= OnPlaceholderLabelSizeChanged;

                _disposable.Dispose();
            }
        }

        base.Dispose(disposing);
    }

    #endregion
}
