using SolbeLio.CoreModule.Resources.Fonts;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;

namespace SolbeLio.Maui.CoreModule.Components.Buttons;

/// <summary>
/// An icon of the TaskIcon font (Size and Color as any font image); the tap is handled by the view
/// around it, which is why it is mostly set InputTransparent.
/// </summary>
public class IconButton : TaskIconImage
{
    public static readonly BindableProperty IconProperty =
        BindableProperty.Create(nameof(Icon), typeof(TaskIcon), typeof(IconButton), TaskIcon.NoIcon,
            propertyChanged: (bindable, _, newValue) => ((IconButton)bindable).FontGlyph = (TaskIcon)newValue);

    public TaskIcon Icon
    {
        get => (TaskIcon)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }
}
