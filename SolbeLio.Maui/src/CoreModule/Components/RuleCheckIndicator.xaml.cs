/*
 * Shows whether a rule passes as a label plus two images, and animates every change to that state.
 * Three bindable properties drive the view: IsValid picks which text and which image are shown,
 * while ValidText and InvalidText give the label text for each state. Their change callbacks build
 * fade animations on ContentLabel, RuleValidImage and RuleInvalidImage, which are set up by
 * InitializeComponent from the XAML markup. Each committed animation is also added to one
 * CompositeDisposable, so disposing the control disposes every animation it has started.
 */
namespace SolbeLio.Maui.CoreModule.Components;

using System.Diagnostics.CodeAnalysis;
using System.Reactive.Disposables;

using NORRATEC.Mvvm.Maui.Extensions;

using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.Toolbox;

public partial class RuleCheckIndicator : Grid, IDisposable
{
    /// <summary>
    /// On each change the callback takes the control from the first tuple item and passes the third
    /// item to OnValidTextChanged, which uses it as the text to show.
    /// </summary>
    public static readonly BindableProperty ValidTextProperty = BindablePropertyExtensions
        .CreateBindableProperty<RuleCheckIndicator, string>(
        nameof(ValidText),
        string.Empty,
        BindingMode.OneWay,
        propertyChanged: static tuple =>
            tuple.Item1
            .OnValidTextChanged(tuple.Item3));

    public static readonly BindableProperty InvalidTextProperty = BindablePropertyExtensions
        .CreateBindableProperty<RuleCheckIndicator, string>(
        nameof(InvalidText),
        string.Empty,
        BindingMode.OneWay,
        propertyChanged: static tuple =>
            tuple.Item1
            .OnInvalidTextChanged(tuple.Item3));

    /// <summary>
    /// The default of false, with both texts empty by default, means the control starts in the
    /// invalid state.
    /// </summary>
    public static readonly BindableProperty IsValidProperty = BindablePropertyExtensions
        .CreateBindableProperty<RuleCheckIndicator, bool>(
        nameof(IsValid),
        false,
        BindingMode.OneWay,
        propertyChanged: static tuple =>
            tuple.Item1
            .OnIsValidChanged(tuple.Item3));

    /// <summary>
    /// Collects every animation the three change handlers commit; it gains one entry per animated
    /// change and is only emptied by Dispose.
    /// </summary>
    private readonly CompositeDisposable _disposable;

    /// <summary>
    /// Length in milliseconds of each whole animation, so each half (fade-out, then fade-in) takes
    /// 100.
    /// </summary>
    private const uint RuleCheckIndicatorAnimationDuration = 200;

    public string ValidText
    {
        get => (string)GetValue(ValidTextProperty);
        set => SetValue(ValidTextProperty, value);
    }

    public string InvalidText
    {
        get => (string)GetValue(InvalidTextProperty);
        set => SetValue(InvalidTextProperty, value);
    }

    public bool IsValid
    {
        get => (bool)GetValue(IsValidProperty);
        set => SetValue(IsValidProperty, value);
    }

    private bool _isDisposed;

    public RuleCheckIndicator()
    {
        InitializeComponent();

        _disposable = [];
    }

    private void OnValidTextChanged(string validText)
    {
        // The label only ever shows the text for the current state, so a new ValidText is not
        // animated while invalid; OnIsValidChanged reads ValidText when the state later turns
        // valid. It is also skipped when the new text equals InvalidText.
        if (!IsValid || validText == InvalidText)
        {
            return;
        }

        new Animation
        {
            {
                // First half fades the label from its current opacity to 0 and swaps the text only
                // once it is hidden; the second half fades it back in from 0 to 1.
                0,
                0.5,
                new Animation(
                    callback: v => ContentLabel.Opacity = v,
                    start: ContentLabel.Opacity,
                    end: 0,
                    finished: () => ContentLabel.Text = validText)
            },
            {
                0.5,
                1,
                new Animation(
                    callback: v => ContentLabel.Opacity = v,
                    start: 0,
                    end: 1)
            }
        }
        .DisposeWith(_disposable)
        .Commit(
            owner: this,
            name: nameof(ValidText) + "Animation",
            length: RuleCheckIndicatorAnimationDuration);
    }

    private void OnInvalidTextChanged(string invalidText)
    {
        // Mirrors the valid case: a new InvalidText is only animated while the state is invalid
        // and the text differs from ValidText.
        if (IsValid || invalidText == ValidText)
        {
            return;
        }

        new Animation
        {
            {
                0,
                0.5,
                new Animation(
                    callback: v => ContentLabel.Opacity = v,
                    start: ContentLabel.Opacity,
                    end: 0,
                    finished: () => ContentLabel.Text = invalidText)
            },
            {
                0.5,
                1,
                new Animation(
                    callback: v => ContentLabel.Opacity = v,
                    start: 0,
                    end: 1)
            }
        }
        .DisposeWith(_disposable)
        .Commit(
            owner: this,
            name: nameof(InvalidText) + "Animation",
            length: RuleCheckIndicatorAnimationDuration);
    }

    private void OnIsValidChanged(bool isValid)
    {
        Animation? animation = null;
        // When both texts are equal the label text would not change, so only the images are
        // animated.
        if (ValidText != InvalidText)
        {
            animation = new Animation
            {
                {
                    0,
                    0.5,
                    new Animation(
                        callback: v => ContentLabel.Opacity = v,
                        start: ContentLabel.Opacity,
                        end: 0,
                        finished: () => ContentLabel.Text = isValid ? ValidText : InvalidText)
                },
                {
                    0.5,
                    1,
                    new Animation(
                        callback: v => ContentLabel.Opacity = v,
                        start: ContentLabel.Opacity,
                        end: 1)
                }
            };
        }

        // Gives the image cross-fade a parent when no label animation was built.
        animation ??= [];
        // Example going from invalid to valid: over the first 100 ms RuleInvalidImage fades to 0
        // while the label fades out and takes ValidText; over the next 100 ms RuleValidImage fades
        // to 1.
        if (isValid)
        {
            animation.Add(
                0,
                1,
                new Animation
                {
                    {
                        0,
                        0.5,
                        new Animation(
                            callback: v => RuleInvalidImage.Opacity = v,
                            start: RuleInvalidImage.Opacity,
                            end: 0)
                    },
                    {
                        0.5,
                        1,
                        new Animation(
                            callback: v => RuleValidImage.Opacity = v,
                            start: RuleValidImage.Opacity,
                            end: 1)
                    }
                });
        }
        else
        {
            animation.Add(
                0,
                1,
                new Animation
                {
                    {
                        0,
                        0.5,
                        new Animation(
                            callback: v => RuleValidImage.Opacity = v,
                            start: RuleValidImage.Opacity,
                            end: 0)
                    },
                    {
                        0.5,
                        1,
                        new Animation(
                            callback: v => RuleInvalidImage.Opacity = v,
                            start: RuleInvalidImage.Opacity,
                            end: 1)
                    }
                });
        }

        // Label and image fades run as one animation under a single name, so they share timing and
        // length.
        animation
            .DisposeWith(_disposable)
            .Commit(
                owner: this,
                name: nameof(IsValid) + "ChangedAnimation",
                length: RuleCheckIndicatorAnimationDuration);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Makes repeated Dispose calls do nothing after the first.
        if (_isDisposed)
        {
            return;
        }
        if (disposing)
        {
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }
}
