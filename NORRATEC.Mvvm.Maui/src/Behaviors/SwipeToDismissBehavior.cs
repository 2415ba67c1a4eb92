namespace NORRATEC.Mvvm.Maui.Behaviors;

/// <summary>
/// Lets a panel be dragged down to hide all but its top (MaxTranslation down) and up to show it
/// whole; on release it slides the rest of the way in the direction it was dragged.
/// </summary>
public class SwipeToDismissBehavior : Behavior<View>
{
    private readonly PanGestureRecognizer _panGestureRecognizer = new() { TouchPoints = 1 };

    private View? _view;
    private double _startTranslationY;

    public SwipeToDismissBehavior()
    {
        _panGestureRecognizer.PanUpdated += OnPanUpdated;
    }

    /// <summary>
    /// How far down the panel goes when dismissed.
    /// </summary>
    public double MaxTranslation { get; set; }

    /// <summary>
    /// Milliseconds the panel takes to slide open or closed.
    /// </summary>
    public uint DefaultAnimationDuration { get; set; } = 250;

    protected override void OnAttachedTo(View bindable)
    {
        base.OnAttachedTo(bindable);

        _view = bindable;
        bindable.GestureRecognizers.Add(_panGestureRecognizer);
    }

    protected override void OnDetachingFrom(View bindable)
    {
        bindable.GestureRecognizers.Remove(_panGestureRecognizer);
        _view = null;

        base.OnDetachingFrom(bindable);
    }

    private async void OnPanUpdated(object? sender, PanUpdatedEventArgs e)
    {
        if (_view is null)
        {
            return;
        }

        switch (e.StatusType)
        {
            case GestureStatus.Started:
                _startTranslationY = _view.TranslationY;
                break;
            case GestureStatus.Running:
                _view.TranslationY = Math.Clamp(_startTranslationY + e.TotalY, 0, MaxTranslation);
                break;
            case GestureStatus.Completed:
            case GestureStatus.Canceled:
                var target = _view.TranslationY > _startTranslationY ? MaxTranslation : 0;
                await _view.TranslateToAsync(_view.TranslationX, target, DefaultAnimationDuration, target > 0 ? Easing.CubicIn : Easing.CubicOut);
                break;
        }
    }
}
