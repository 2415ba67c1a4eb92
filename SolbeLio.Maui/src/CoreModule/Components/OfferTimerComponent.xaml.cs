/*
 * Shows a countdown label and a filling progress bar for an offer that runs from Start to
 * Expiration. Setting either bindable property recomputes both at once. When the view is loaded, a
 * one-second interval refreshes the label and animates the bar toward its next width. The
 * subscription is added to a composite disposable, which is passed to DisposeOnUnloadBehavior
 * together with the subscribe method.
 */
using NORRATEC.Mvvm.Maui.Behaviors;
using NORRATEC.Mvvm.Maui.Extensions;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace SolbeLio.Maui.CoreModule.Components;

public partial class OfferTimerComponent : ContentView
{
    public static readonly BindableProperty StartProperty = BindablePropertyExtensions.CreateBindableProperty<OfferTimerComponent, DateTime>(
        nameof(Start),
        propertyChanged: OnTimeChanged);

    public static readonly BindableProperty ExpirationProperty = BindablePropertyExtensions.CreateBindableProperty<OfferTimerComponent, DateTime>(
        nameof(Expiration),
        propertyChanged: OnTimeChanged);

    public DateTime Start
    {
        get => (DateTime)GetValue(StartProperty);
        set => SetValue(StartProperty, value);
    }

    public DateTime Expiration
    {
        get => (DateTime)GetValue(ExpirationProperty);
        set => SetValue(ExpirationProperty, value);
    }

    private readonly System.Reactive.Disposables.CompositeDisposable _disposable = [];

    private readonly TimeSpan _updateInterval = TimeSpan.FromSeconds(1);

    public OfferTimerComponent()
	{
		InitializeComponent();

        //Subscribe only once the component exists on visual tree 
        Behaviors.Add(new DisposeOnUnloadBehavior(_disposable, SubscribeToObservables));
    }

    /// <summary>
    /// Either property change reruns the setup, so Start and Expiration can be set in any order.
    /// </summary>
    private static void OnTimeChanged((OfferTimerComponent view, DateTime oldValue, DateTime newValue) obj)
    {
        InitializeProgressBar(obj.view);
    }

    private static void InitializeProgressBar(OfferTimerComponent view)
    {
        TimeSpan lifetimeSpan = view.Expiration - view.Start;
        TimeSpan timeSinceStart = DateTime.Now - view.Start;
        // After the lifetime has passed, nothing is updated, and the label and bar keep their last
        // values.
        if (timeSinceStart > lifetimeSpan)
            return;

        view.ExpiryLabel.Text = FormatTimeSpan(view.Expiration - DateTime.Now);
        // Example: Start 10:00, Expiration 10:10, now 10:04 gives 4/10 of EmptyBarView's width and
        // the label "6.00".
        view.ProgressedBarView.WidthRequest = view.EmptyBarView.Width * (timeSinceStart / lifetimeSpan);
    }

    private void SubscribeToObservables()
    {
        Observable.Interval(_updateInterval)
            .ObserveOn(SynchronizationContext.Current!)
            .Subscribe(_ => Update())
            .DisposeWith(_disposable);
    }

    private void Update()
    {
        TimeSpan lifetimeSpan = Expiration - Start;
        TimeSpan timeSinceStart = DateTime.Now - Start;

        if (timeSinceStart > lifetimeSpan)
            return;

        ExpiryLabel.Text = FormatTimeSpan(Expiration - DateTime.Now);
        // Aims one interval ahead, because the animation reaches that width as the next tick
        // arrives.
        AnimateProgressBar((timeSinceStart + _updateInterval) / lifetimeSpan);
    }

    private void AnimateProgressBar(double progress)
    {
        var newValue = EmptyBarView.Width * progress;
        new Animation(v => ProgressedBarView.WidthRequest = v, ProgressedBarView.WidthRequest, newValue)
            .Commit(this, "ProgressChangedAnimation", length: (uint)_updateInterval.TotalMilliseconds);
    }

    private static string FormatTimeSpan(TimeSpan timeSpan)
    {
        // Example: 1h 5m 3s gives "1.05.03"; 4m 7s gives "4.07".
        var formatString = timeSpan.TotalHours >= 1 ? "{0:h\\.mm\\.ss}" : "{0:m\\.ss}";
        return string.Format(formatString, timeSpan);
    }
}
