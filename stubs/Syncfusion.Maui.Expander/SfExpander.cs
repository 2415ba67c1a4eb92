// Stand-in for Syncfusion.Maui.Expander: a header that shows or hides the content below it.
namespace Syncfusion.Maui.Expander;

/// <summary>
/// Lays out Header above Content. Content is visible only while IsExpanded; a tap on the header
/// while enabled toggles IsExpanded, which binds two-way by default.
/// </summary>
[ContentProperty(nameof(Content))]
public class SfExpander : VerticalStackLayout
{
    public static readonly BindableProperty HeaderProperty =
        BindableProperty.Create(nameof(Header), typeof(View), typeof(SfExpander),
            propertyChanged: (bindable, _, newValue) => ((SfExpander)bindable)._headerHost.Content = (View?)newValue);

    public static readonly BindableProperty ContentProperty =
        BindableProperty.Create(nameof(Content), typeof(View), typeof(SfExpander),
            propertyChanged: (bindable, oldValue, newValue) => ((SfExpander)bindable).OnContentChanged((View?)oldValue, (View?)newValue));

    public static readonly BindableProperty IsExpandedProperty =
        BindableProperty.Create(nameof(IsExpanded), typeof(bool), typeof(SfExpander), false, BindingMode.TwoWay,
            propertyChanged: (bindable, _, _) => ((SfExpander)bindable).UpdateContentVisibility());

    private readonly ContentView _headerHost = new();

    public SfExpander()
    {
        var tap = new TapGestureRecognizer();
        tap.Tapped += (_, _) =>
        {
            if (IsEnabled)
            {
                IsExpanded = !IsExpanded;
            }
        };
        _headerHost.GestureRecognizers.Add(tap);
        Children.Add(_headerHost);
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

    /// <summary>
    /// Length of the expand and collapse animation, in milliseconds.
    /// </summary>
    public double AnimationDuration { get; set; } = 300;

    public ExpanderAnimationEasing AnimationEasing { get; set; }

    public ExpanderIconPosition HeaderIconPosition { get; set; }

    private void OnContentChanged(View? oldContent, View? newContent)
    {
        if (oldContent is not null)
        {
            Children.Remove(oldContent);
        }

        if (newContent is not null)
        {
            Children.Add(newContent);
        }

        UpdateContentVisibility();
    }

    private void UpdateContentVisibility()
    {
        if (Content is not null)
        {
            Content.IsVisible = IsExpanded;
        }
    }
}
