// Stand-in for SkiaSharp.Extended.UI: plays a Lottie animation.
using System.Diagnostics;

namespace SkiaSharp.Extended.UI.Controls;

/// <summary>
/// Plays Source while IsAnimationEnabled: Progress advances with time on the dispatcher of the
/// thread that created the view (else of the thread that starts playback). At the end the animation repeats RepeatCount more times (-1: for
/// ever), then stops at its end and raises AnimationCompleted. A Source that cannot be read is
/// reported on the trace and plays as an animation of no length. Setting Progress from outside
/// (Progress = 0 rewinds) also resets the repeats.
/// </summary>
public class SKLottieView : View
{
    public static readonly BindableProperty SourceProperty =
        BindableProperty.Create(nameof(Source), typeof(SKLottieImageSource), typeof(SKLottieView),
            propertyChanged: (bindable, _, _) => ((SKLottieView)bindable).OnSourceChanged());

    public static readonly BindableProperty IsAnimationEnabledProperty =
        BindableProperty.Create(nameof(IsAnimationEnabled), typeof(bool), typeof(SKLottieView), true,
            propertyChanged: (bindable, _, _) => ((SKLottieView)bindable).OnIsAnimationEnabledChanged());

    public static readonly BindableProperty ProgressProperty =
        BindableProperty.Create(nameof(Progress), typeof(TimeSpan), typeof(SKLottieView), TimeSpan.Zero,
            propertyChanged: (bindable, _, _) => ((SKLottieView)bindable).OnProgressChanged());

    public static readonly BindableProperty RepeatCountProperty =
        BindableProperty.Create(nameof(RepeatCount), typeof(int), typeof(SKLottieView), 0);

    public static readonly BindableProperty RepeatModeProperty =
        BindableProperty.Create(nameof(RepeatMode), typeof(SKLottieRepeatMode), typeof(SKLottieView), SKLottieRepeatMode.Restart);

    private static readonly TimeSpan FrameInterval = TimeSpan.FromMilliseconds(16);

    private readonly Stopwatch _frameClock = new();
    private readonly IDispatcher? _creatorDispatcher = Microsoft.Maui.Dispatching.Dispatcher.GetForCurrentThread();
    /// <summary>
    /// This stub keeps the length private, while the library's SKLottieView exposes it as a
    /// read-only Duration property.
    /// </summary>
    private TimeSpan? _duration;
    private int _repeatsDone;
    private bool _isComplete;
    private bool _isAdvancing;
    private IDispatcherTimer? _timer;
    private int _loadVersion;
    private bool _isPlayingBackwards;

    /// <summary>
    /// The library's view also raises AnimationLoaded and AnimationFailed; this stub raises only
    /// AnimationCompleted.
    /// </summary>
    public event EventHandler? AnimationCompleted;

    public SKLottieImageSource? Source
    {
        get => (SKLottieImageSource?)GetValue(SourceProperty);
        set => SetValue(SourceProperty, value);
    }

    public bool IsAnimationEnabled
    {
        get => (bool)GetValue(IsAnimationEnabledProperty);
        set => SetValue(IsAnimationEnabledProperty, value);
    }

    public TimeSpan Progress
    {
        get => (TimeSpan)GetValue(ProgressProperty);
        set => SetValue(ProgressProperty, value);
    }

    public int RepeatCount
    {
        get => (int)GetValue(RepeatCountProperty);
        set => SetValue(RepeatCountProperty, value);
    }

    public SKLottieRepeatMode RepeatMode
    {
        get => (SKLottieRepeatMode)GetValue(RepeatModeProperty);
        set => SetValue(RepeatModeProperty, value);
    }

    private async void OnSourceChanged()
    {
        StopTimer();
        _duration = null;
        var loadVersion = ++_loadVersion;
        var source = Source;
        if (source is null)
        {
            return;
        }

        TimeSpan duration;
        try
        {
            duration = await source.LoadDurationAsync();
        }
        catch (Exception exception)
        {
            // The library's view raises AnimationFailed when a Source cannot be read. This stub
            // only writes the error to the trace and plays the animation as one of zero length.
            Trace.WriteLine($"SKLottieView: the animation could not be read and has no length: {exception.Message}");
            duration = TimeSpan.Zero;
        }

        // A newer Source set while this one loaded wins.
        if (loadVersion != _loadVersion)
        {
            return;
        }

        _duration = duration;
        Restart();
    }

    private void OnIsAnimationEnabledChanged()
    {
        if (IsAnimationEnabled)
        {
            _repeatsDone = 0;
            _isComplete = false;
            UpdateTimer();
        }
        else
        {
            StopTimer();
        }
    }

    private void OnProgressChanged()
    {
        if (_isAdvancing)
        {
            return;
        }

        _repeatsDone = 0;
        _isComplete = false;
        UpdateTimer();
    }

    private void Restart()
    {
        _isPlayingBackwards = false;
        _repeatsDone = 0;
        _isComplete = false;
        SetProgress(TimeSpan.Zero);
        UpdateTimer();
    }

    private void UpdateTimer()
    {
        if (!IsAnimationEnabled || _duration is null || _isComplete || _timer is { IsRunning: true })
        {
            return;
        }

        var dispatcher = _creatorDispatcher ?? Microsoft.Maui.Dispatching.Dispatcher.GetForCurrentThread();
        if (dispatcher is null)
        {
            Trace.WriteLine("SKLottieView: no dispatcher, so the animation does not play.");
            return;
        }

        _timer = dispatcher.CreateTimer();
        _timer.Interval = FrameInterval;
        _timer.Tick += OnTick;
        _frameClock.Restart();
        _timer.Start();
    }

    private void StopTimer()
    {
        if (_timer is null)
        {
            return;
        }

        _timer.Stop();
        _timer.Tick -= OnTick;
        _timer = null;
    }

    private void OnTick(object? sender, EventArgs e)
    {
        var elapsed = _frameClock.Elapsed;
        _frameClock.Restart();

        var duration = _duration ?? TimeSpan.Zero;
        var progress = _isPlayingBackwards ? Progress - elapsed : Progress + elapsed;
        if (_isPlayingBackwards ? progress > TimeSpan.Zero : progress < duration)
        {
            SetProgress(progress);
            return;
        }

        if (RepeatCount < 0 || _repeatsDone < RepeatCount)
        {
            _repeatsDone++;
            switch (RepeatMode)
            {
                case SKLottieRepeatMode.Restart:
                    SetProgress(TimeSpan.Zero);
                    break;
                case SKLottieRepeatMode.Reverse:
                    // Turns round at either end.
                    SetProgress(_isPlayingBackwards ? TimeSpan.Zero : duration);
                    _isPlayingBackwards = !_isPlayingBackwards;
                    break;
                default:
                    throw new NotSupportedException($"{RepeatMode} is not supported.");
            }
            return;
        }

        SetProgress(_isPlayingBackwards ? TimeSpan.Zero : duration);
        _isComplete = true;
        StopTimer();
        AnimationCompleted?.Invoke(this, EventArgs.Empty);
    }

    private void SetProgress(TimeSpan progress)
    {
        _isAdvancing = true;
        try
        {
            Progress = progress;
        }
        finally
        {
            _isAdvancing = false;
        }
    }
}
