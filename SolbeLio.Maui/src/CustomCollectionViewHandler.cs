/*
 * Scrolls an Android RecyclerView so that the item requested through the custom view's
 * ScrollToChanged event ends at the top of the viewport. Requests without animation jump there at
 * once. Animated requests start an endlessly repeating ValueAnimator, and each of its update ticks
 * nudges the list by a step. The step is worked out from the target's distance to the top when the
 * target is on screen, or from how many rows lie between the visible range and the target when it
 * is not. The event handler, the tick handler and the stop methods share the selected index, the
 * cached grid layout manager and the animator.
 */
using Android.Animation;
using Android.Content;
using Android.Views.Animations;
using AndroidX.RecyclerView.Widget;
using Microsoft.Maui.Controls.Handlers.Items;
using Microsoft.Maui.Handlers;
using SolbeLio.Maui.CommonModule.Components;
using Android.Widget;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using System.Reactive.Concurrency;

public class CustomCollectionViewHandler : CollectionViewHandler
{
    #region helper

    /// <summary>
    /// Counts update callbacks for the current animation; it is reset on each start and checked
    /// against MaxAnimatorTicks.
    /// </summary>
    private int _ticks = 0;
    private const int AnimationDurationMs = 600;
    private ValueAnimator _scrollAnimator;
    private GridLayoutManager _layoutManager;
    private const int SnapThresholdPx = 24;          // once ≤ this → snap (no overshoot)
    private const int CloseEnoughPx = 48;
    private const int MaxAnimatorTicks = 600;   // hard cap to never loop forever
    private const float OffscreenStepFraction = 0.6f;   // 60% of row height
    private const float OnscreenStepFraction = 0.35f;   // 35% of remaining distance

    // 80 px minimum step for the near-done phase
    private const int MinStepPx = 80;
    private const int FallbackMaxStepPx = 200;
    private const int AnimatorRangeStart = 0;
    /// <summary>
    /// The animated value is not read; the animator only supplies a repeating per-frame callback.
    /// </summary>
    private const int AnimatorRangeEnd = 100;
    /// <summary>
    /// -1 means no scroll request has been accepted yet.
    /// </summary>
    private int _selectedIndex = -1;
    /// <summary>
    /// Index the running animator is heading for, so that a repeated request for the same index
    /// leaves it running.
    /// </summary>
    private int _animTargetIndex = -1;

    #endregion

    private CustomCollectionView CustomCollectionView
    {
        // Yields null when VirtualView is null, and throws when VirtualView is a different type.
        get { return (CustomCollectionView)VirtualView; }
    }

    protected override void ConnectHandler(RecyclerView platformView)
    {
        base.ConnectHandler(platformView);
        if (CustomCollectionView != null)
        {
            CustomCollectionView.ScrollToChanged += OnScrollToChanged;
        }
    }

    protected override void DisconnectHandler(RecyclerView platformView)
    {
        // Any running animation is cancelled before the base disconnect runs.
        ClearAnimator();
        base.DisconnectHandler(platformView);
        if (CustomCollectionView != null)
        {
            CustomCollectionView.ScrollToChanged -= OnScrollToChanged;
        }
    }

    void OnScrollToChanged(object sender, ScrollToChangedEventArgs args)
    {
        // For example, ItemIndex 3 with GroupIndex 0 gives 3. The request is dropped below unless
        // the layout manager is a grid and the index lies in [0, ItemCount).
        _selectedIndex = args.ItemIndex + args.GroupIndex;

        if (PlatformView.GetLayoutManager() is not GridLayoutManager lm || lm.ItemCount == 0 || _selectedIndex < 0 || _selectedIndex >= lm.ItemCount)
            return;

        // Cached because every animator tick reads it.
        _layoutManager = lm;

        if (!args.Animate)
        {
            _layoutManager.ScrollToPositionWithOffset(_selectedIndex, 0);
            return;
        }
        StartTopAwareAutoScroll();
    }

    void StartTopAwareAutoScroll()
    {
        if (_scrollAnimator != null && _animTargetIndex == _selectedIndex && _scrollAnimator.IsRunning)
            return;
        ClearAnimator();
        _animTargetIndex = _selectedIndex;

        int first = _layoutManager.FindFirstVisibleItemPosition();
        int last = _layoutManager.FindLastVisibleItemPosition();

        // Both finders return -1 before children are laid out, so the start is retried after the
        // view's next pass through Post.
        if (first == -1 || last == -1)
        {
            PlatformView.Post(StartTopAwareAutoScroll);
            return;
        }

        _ticks = 0;
        _scrollAnimator = ValueAnimator.OfInt(AnimatorRangeStart, AnimatorRangeEnd);
        _scrollAnimator.SetDuration(AnimationDurationMs);
        // Because the animator repeats forever, only StopScroll or ClearAnimator ends it.
        _scrollAnimator.RepeatCount = ValueAnimator.Infinite;
        _scrollAnimator.RepeatMode = ValueAnimatorRepeatMode.Restart;
        _scrollAnimator.SetInterpolator(new LinearInterpolator());
        _scrollAnimator.Update += OnScrollAnimatorUpdate;
        _scrollAnimator.Start();
    }


    void OnScrollAnimatorUpdate(object sender, ValueAnimator.AnimatorUpdateEventArgs e)
    {
        if (!PlatformView.IsAttachedToWindow)
        {
            ClearAnimator();
            return;
        }
        // CanScrollVertically(1) being false means the list cannot move further down.
        bool atBottom = !PlatformView.CanScrollVertically(1);
        bool atTop = !PlatformView.CanScrollVertically(-1);
        int firstVisible = _layoutManager.FindFirstVisibleItemPosition();
        // At the end the list must move toward, the target may never reach the top, so it jumps
        // straight to the position and stops.
        if ((atBottom && _selectedIndex > firstVisible) || (atTop && _selectedIndex <= firstVisible))
        {
            _layoutManager.ScrollToPositionWithOffset(_selectedIndex, 0);
            StopScroll();
            return;
        }
        Android.Views.View target = _layoutManager.FindViewByPosition(_selectedIndex);
        if (target != null)
            HandleOnscreenScroll(target);
        else
            HandleOffscreenScroll();

        // The hard cap makes sure the animation ends even if the steps never bring the target
        // within the snap threshold.
        if (++_ticks > MaxAnimatorTicks)
        {
            _layoutManager.ScrollToPositionWithOffset(_selectedIndex, 0);
            StopScroll();
        }
    }

    void HandleOnscreenScroll(Android.Views.View targetView)
    {
        // Top is measured from the RecyclerView's top edge; a positive value means the target sits
        // below it, and a positive dy scroll moves it up.
        int offsetY = targetView.Top;
        int absOffset = Java.Lang.Math.Abs(offsetY);

        if (absOffset <= SnapThresholdPx)
        {
            // Already visible → snap & stop (NO movement)
            _layoutManager.ScrollToPositionWithOffset(_selectedIndex, 0);
            StopScroll();
            return;
        }

        // Percentage-based step
        int step = (int)(absOffset * OnscreenStepFraction);

        // Never overshoot
        step = Java.Lang.Math.Min(absOffset, step);

        // For large gaps a larger minimum improves speed; for the last bit use small steps
        if (absOffset > CloseEnoughPx)
        {
            // Example: absOffset 300 gives 0.35 × 300 = 105, which already lies between 80 and
            // MaxStepPx, so the list moves 105 px.
            step = Java.Lang.Math.Max(MinStepPx, Java.Lang.Math.Min(step, MaxStepPx()));
        }
        else
        {
            // Sub-phase: allow smaller steps until we hit threshold
            step = Java.Lang.Math.Min(step, MaxStepPx());
        }

        // Apply direction
        if (offsetY > 0)
            PlatformView.ScrollBy(0, step);   // scroll down
        else
            PlatformView.ScrollBy(0, -step);  // scroll up
    }

    void HandleOffscreenScroll()
    {
        int first = _layoutManager.FindFirstVisibleItemPosition();
        int last = _layoutManager.FindLastVisibleItemPosition();
        if (first == -1 || last == -1) return;

        // When the target is above, distance is measured from the first visible item; otherwise it
        // is measured from the last.
        int referencePos = _selectedIndex < first ? first : last;

        Android.Views.View refView = _layoutManager.FindViewByPosition(referencePos);
        // If the reference view is missing, the row height is estimated as the view height divided
        // by the span count, never dividing by zero.
        int rowHeight = refView?.Height ?? (PlatformView.Height / Java.Lang.Math.Max(1, _layoutManager.SpanCount));

        int distance = _selectedIndex < first
            ? (first - _selectedIndex)
            : (_selectedIndex - last);

        // Example: 10 rows away with 150 px rows gives 900, which the clamp below cuts to 600 in a
        // 1200 px view.
        int step = (int)(distance * rowHeight * OffscreenStepFraction);

        // Clamp
        step = Java.Lang.Math.Max(MinStepPx, Java.Lang.Math.Min(Java.Lang.Math.Abs(step), MaxStepPx()));

        if (_selectedIndex < first)
            PlatformView.ScrollBy(0, -step);
        else
            PlatformView.ScrollBy(0, step);
    }


    /// <summary>
    /// Example: a 1000 px view gives 500, while a 300 px view gives 150, which is raised to 200.
    /// </summary>
    int MaxStepPx()
    {
        // Cap large jumps so they don't feel vertical "warp"
        // Choose something relative to viewport (approx 1/2 height) or a fixed large cap
        return Java.Lang.Math.Max(FallbackMaxStepPx, PlatformView.Height / 2);
    }

    /// <summary>
    /// Halts any scroll still in progress on the RecyclerView, then drops the animator.
    /// </summary>
    void StopScroll()
    {
        PlatformView.StopScroll();
        ClearAnimator();
    }

    void ClearAnimator()
    {
        if (_scrollAnimator != null)
        {
            // Setting the field to null afterwards is what lets StartTopAwareAutoScroll and
            // DisconnectHandler treat the animation as gone.
            _scrollAnimator.Cancel();
            _scrollAnimator.Update -= OnScrollAnimatorUpdate;
            _scrollAnimator = null;
        }
    }
}
