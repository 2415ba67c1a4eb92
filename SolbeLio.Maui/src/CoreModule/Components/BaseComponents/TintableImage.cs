/*
 * Recolours the image with a single IconTintColorBehavior instance that is attached while
 * TintColor is non-null and removed when TintColor goes back to null. The default is null and
 * raises no change, so a new image starts with no behavior attached.
 */
using CommunityToolkit.Maui.Behaviors;

namespace SolbeLio.Maui.CoreModule.Components.BaseComponents;

/// <summary>
/// An image whose icon is recoloured with TintColor (no tint while it is null).
/// </summary>
public class TintableImage : Image
{
    public static readonly BindableProperty TintColorProperty =
        BindableProperty.Create(nameof(TintColor), typeof(Color), typeof(TintableImage),
            propertyChanged: (bindable, _, newValue) => ((TintableImage)bindable).OnTintColorChanged((Color?)newValue));

    private readonly IconTintColorBehavior _tintBehavior = new();

    public Color? TintColor
    {
        get => (Color?)GetValue(TintColorProperty);
        set => SetValue(TintColorProperty, value);
    }

    private void OnTintColorChanged(Color? tintColor)
    {
        // The colour is copied before the add/remove check, so an instance that is re-attached
        // later already carries the latest value; going from one colour to another only updates
        // the attached instance.
        _tintBehavior.TintColor = tintColor;

        if (tintColor is null)
        {
            Behaviors.Remove(_tintBehavior);
        }
        else if (!Behaviors.Contains(_tintBehavior))
        {
            Behaviors.Add(_tintBehavior);
        }
    }
}
