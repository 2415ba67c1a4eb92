/*
 * Draws a horizontal progress bar. A filled bar and an indicator glide to the point set by
 * Progress, which is a fraction from 0 to 1 of the empty track's width. Both a change to Progress
 * and a resize of the track call OnProgressChanged. That method works out the filled width and the
 * indicator offset from the track's current width and animates both together. The size
 * subscription and each committed animation go into one CompositeDisposable, which Dispose
 * releases.
 */
namespace SolbeLio.Maui.CoreModule.Components.Cards;

using System.ComponentModel;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls.Shapes;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;

public partial class SolbeLioProgressBar : IDisposable
{
    #region Bindable Properties

    /// <summary>
    /// A new value starts the layout animation at once.
    /// </summary>
    public static readonly BindableProperty ProgressProperty = BindableProperty.Create(propertyName: nameof(Progress),
        returnType: typeof(double),
        declaringType: typeof(SolbeLioProgressBar),
        defaultBindingMode: BindingMode.TwoWay,
        defaultValue: default(double),
        propertyChanged: static (b, _, n) => ((SolbeLioProgressBar)b).OnProgressChanged((double)n));

    public static readonly BindableProperty IsRewardsProgressBarProperty = BindableProperty.Create(
        propertyName: nameof(IsRewardsProgressBar),
        returnType: typeof(bool),
        declaringType: typeof(SolbeLioProgressBar),
        defaultBindingMode: BindingMode.TwoWay,
        defaultValue: default(bool));

    public static readonly BindableProperty FilledColorProperty = BindableProperty.Create(nameof(FilledColor),
        typeof(Color),
        typeof(SolbeLioProgressBar),
        defaultBindingMode: BindingMode.TwoWay);

    #endregion Bindable Properties

    /// <summary>
    /// Holds the track-size subscription and every committed animation, so one Dispose call
    /// releases them all.
    /// </summary>
    private readonly CompositeDisposable _disposable;

    private bool _isDisposed;

    public double Progress
    {
        get => (double)GetValue(ProgressProperty);
        set => SetValue(ProgressProperty, value);
    }

    public bool IsRewardsProgressBar
    {
        get => (bool)GetValue(IsRewardsProgressBarProperty);
        set => SetValue(IsRewardsProgressBarProperty, value);
    }

    public Color FilledColor
    {
        get => (Color)GetValue(FilledColorProperty);
        set => SetValue(FilledColorProperty, value);
    }

    public SolbeLioProgressBar()
    {
        InitializeComponent();
        _disposable = new CompositeDisposable();
        SubscribeEmptyBarSizeChanged();
        // Shifts the indicator half its width to the left, so at zero progress it is centred on
        // the track's start.
        ProgressIndicator.TranslationX = -ProgressIndicator.WidthRequest / 2;
    }

    private void SubscribeEmptyBarSizeChanged()
    {
        // Runs the layout again on each resize, because earlier Progress changes return early
        // while the track's Width is still unset.
        EmptyBarView
            .GetSizeChangedObservable()
            .Subscribe(_ => OnProgressChanged(Progress))
            .DisposeWith(_disposable);
    }

    private void OnProgressChanged(double progress)
    {
        // Returns with nothing changed until the track has a width, and ignores negative or
        // non-finite progress; values above 1 are clamped below.
        if (EmptyBarView.Width <= 0 || double.IsNaN(progress) || double.IsInfinity(progress) || progress < 0)
        {
            return;
        }

        if (progress > 1)
        {
            progress = 1;
        }

        var barWidth = EmptyBarView.Width * progress;

        // Centres the indicator on the filled edge. For example, track 200, progress 0.5 and
        // indicator 20 give barWidth 100 and translationX 90.
        var translationX = barWidth - (ProgressIndicator.WidthRequest / 2);

        // Pins the indicator at the track start while the filled width is under half its width;
        // the second branch puts it at track width minus its full width.
        if (barWidth < ProgressIndicator.WidthRequest / 2)
        {
            translationX = 0;
        }
        else if (translationX > EmptyBarView.Width - (ProgressIndicator.WidthRequest / 2))
        {
            translationX = EmptyBarView.Width - ProgressIndicator.WidthRequest;
        }

        // Both child animations span the whole 0 to 1 timeline, so width and offset move together,
        // each from its current value.
        var progressedAnimation = new Animation();
        progressedAnimation.Add(
            0,
            1,
            new Animation(
                v => ProgressedBarView.WidthRequest = v,
                ProgressedBarView.WidthRequest,
                barWidth));

        progressedAnimation.Add(
            0,
            1,
            new Animation(
                v => ProgressIndicator.TranslationX = v,
                ProgressIndicator.TranslationX,
                translationX));

        // The fixed name ties the animation to this control, so a new commit replaces one still
        // running.
        progressedAnimation.DisposeWith(_disposable)
            .Commit(this, "ProgressChangedAnimation", easing: Easing.CubicInOut);
    }

    protected virtual void Dispose(bool disposing)
    {
        // Makes a second call do nothing.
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
