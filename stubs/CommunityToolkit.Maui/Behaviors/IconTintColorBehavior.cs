// Stand-in for CommunityToolkit.Maui: the tint colour for the icon of an image view.
namespace CommunityToolkit.Maui.Behaviors;

/// <summary>
/// On a phone the platform recolours the icon's pixels with TintColor. There is no platform image
/// here, so the colour is held for whoever draws the view.
/// </summary>
public class IconTintColorBehavior : Behavior<View>
{
    public static readonly BindableProperty TintColorProperty =
        BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(IconTintColorBehavior));

    public Color? TintColor
    {
        get => (Color?)GetValue(TintColorProperty);
        set => SetValue(TintColorProperty, value);
    }
}
