/*
 * Stacks a header host above a clipped content host. A header tap flips IsExpanded, and the
 * IsExpanded change callback runs the height animation, so setting IsExpanded from a binding
 * animates just as a tap does. The animation drives the content host's HeightRequest from its
 * current height to the measured height of Content, or to zero. On completion it resets
 * HeightRequest so the content can size itself again. A new change aborts a running animation by
 * name, and the completion step returns early when cancelled, so an aborted run leaves the state
 * alone.
 */
namespace SolbeLio.Maui.CommonModule.Components;

/// <summary>
/// Header above Content; a tap on the header toggles IsExpanded (two-way) and raises Tapped.
/// Expanding grows the content from no height to its own height over AnimationLength
/// milliseconds with ExpandAnimationEasing; collapsing shrinks it back with
/// CollapseAnimationEasing and then hides it.
/// </summary>
[ContentProperty(nameof(Content))]
public class SolbeLioExpander : VerticalStackLayout
{
    private const string ExpandAnimationName = "Expand";

    public static readonly BindableProperty HeaderProperty =
        BindableProperty.Create(nameof(Header), typeof(View), typeof(SolbeLioExpander),
            propertyChanged: (bindable, _, newValue) => ((SolbeLioExpander)bindable)._headerHost.Content = (View?)newValue);

    public static readonly BindableProperty ContentProperty =
        BindableProperty.Create(nameof(Content), typeof(View), typeof(SolbeLioExpander),
            propertyChanged: (bindable, _, newValue) => ((SolbeLioExpander)bindable).OnContentChanged((View?)newValue));

    public static readonly BindableProperty IsExpandedProperty =
        BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(SolbeLioExpander), false, BindingMode.TwoWay,
            propertyChanged: (bindable, _, newValue) => ((SolbeLioExpander)bindable).OnIsExpandedChanged((bool)newValue));

    public static readonly BindableProperty AnimationLengthProperty =
        BindableProperty.Create(nameof(AnimationLength), typeof(uint), typeof(SolbeLioExpander), 250u);

    public static readonly BindableProperty ExpandAnimationEasingProperty =
        BindableProperty.Create(nameof(ExpandAnimationEasing), typeof(Easing), typeof(SolbeLioExpander), Easing.Linear);

    public static readonly BindableProperty CollapseAnimationEasingProperty =
        BindableProperty.Create(nameof(CollapseAnimationEasing), typeof(Easing), typeof(SolbeLioExpander), Easing.Linear);

    private readonly ContentView _headerHost = new();
    /// <summary>
    /// The content host starts hidden to match IsExpanded's default of false. Clipping hides any
    /// content beyond the animated height.
    /// </summary>
    private readonly ContentView _contentHost = new() { IsClippedToBounds = true, IsVisible = false };

    public event EventHandler? Tapped;

    public SolbeLioExpander()
    {
        var tap = new TapGestureRecognizer();
        tap.Tapped += OnHeaderTapped;
        _headerHost.GestureRecognizers.Add(tap);
        Children.Add(_headerHost);
        Children.Add(_contentHost);
    }

    public View? Header
    {
        get => (View?)GetValue(HeaderProperty);
        set => SetValue(HeaderProperty, value);
    }

    public View? Content
    {
        get => (View?)GetValue(ContentProperty);
        set => SetValue(ContentProperty, value);
    }

    public bool IsExpanded
    {
        get => (bool)GetValue(IsExpandedProperty);
        set => SetValue(IsExpandedProperty, value);
    }

    public uint AnimationLength
    {
        get => (uint)GetValue(AnimationLengthProperty);
        set => SetValue(AnimationLengthProperty, value);
    }

    public Easing ExpandAnimationEasing
    {
        get => (Easing)GetValue(ExpandAnimationEasingProperty);
        set => SetValue(ExpandAnimationEasingProperty, value);
    }

    public Easing CollapseAnimationEasing
    {
        get => (Easing)GetValue(CollapseAnimationEasingProperty);
        set => SetValue(CollapseAnimationEasingProperty, value);
    }

    private void OnHeaderTapped(object? sender, TappedEventArgs e)
    {
        // A disabled expander ignores taps, but IsExpanded can still be changed directly.
        if (!IsEnabled)
        {
            return;
        }

        // Setting the property passes the new state back through the two-way binding and starts
        // the animation from the change callback; Tapped is raised after the animation has been
        // committed.
        IsExpanded = !IsExpanded;
        Tapped?.Invoke(this, EventArgs.Empty);
    }

    private void OnContentChanged(View? content)
    {
        _contentHost.Content = content;
        // Swapping the content shows or hides it at once to match the current state, without
        // animating.
        _contentHost.IsVisible = IsExpanded;
    }

    private void OnIsExpandedChanged(bool isExpanded)
    {
        // Stopping a running animation first lets the next one start from the height the last one
        // reached.
        _contentHost.AbortAnimation(ExpandAnimationName);

        // Before the first layout there is no width, so the content is measured with unbounded
        // width and its measured height may differ from its laid-out height.
        var fullHeight = _contentHost.Content?.Measure(Width > 0 ? Width : double.PositiveInfinity, double.PositiveInfinity).Height ?? 0;
        // A hidden host starts from 0 whatever its last Height was. A visible one starts from its
        // current laid-out height, for example partway through an interrupted animation.
        var startHeight = _contentHost.IsVisible ? Math.Max(_contentHost.Height, 0) : 0;
        var endHeight = isExpanded ? fullHeight : 0;
        // The host is made visible even when collapsing so the shrink can be seen; the completion
        // step hides it.
        _contentHost.IsVisible = true;

        new Animation(height => _contentHost.HeightRequest = height, startHeight, endHeight)
            .Commit(_contentHost, ExpandAnimationName, 16, AnimationLength,
                isExpanded ? ExpandAnimationEasing : CollapseAnimationEasing,
                (_, cancelled) =>
                {
                    if (cancelled)
                    {
                        return;
                    }

                    // Once open the content sizes itself again; once closed it is hidden.
                    _contentHost.HeightRequest = -1;
                    _contentHost.IsVisible = isExpanded;
                });
    }
}
