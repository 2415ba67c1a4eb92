/*
 * Layout and fade helpers: offsets summed up the parent chain, and opacity animations that also
 * handle IsVisible.
 */
namespace SolbeLio.Maui.CoreModule.Extensions;

public static class VisualElementExtensions
{
    public static Point GetScreenCoordinates(this VisualElement view)
    {
        var point = new Point(view.X, view.Y);
        // Adds the X and Y of each VisualElement ancestor up to the first parent that is not one.
        // A view at (10,5) in a parent at (20,30) gives (30,35).
        while (view.Parent is VisualElement element)
        {
            point = point.Offset(element.X, element.Y);
            view = element;
        }
            
        return point;
    }
    
    public static double GetYToSelectedParent(this VisualElement element, VisualElement parent)
    {
        var offset = 0.0;
        var toSelectedParent = false;
        while (!toSelectedParent)
        {
            // If the chain ends before reaching parent, the loop stops and the method returns 0.
            if (element.Parent is not VisualElement visualParent)
            {
                break;
            }
            
            // Offsets are counted up to and including the child directly under the parent.
            offset += element.Y;
            toSelectedParent = visualParent == parent;
            
            if (toSelectedParent)
            {
                // Ends the loop once the direct child's own Y is added.
                continue;
            }
            
            element = visualParent;
        }

        return toSelectedParent ? offset : 0;
    }

    public static Animation GetShowViewAnimation(this VisualElement element)
    {
        // IsVisible is set when the animation is created, before it runs, so the element is
        // already shown as opacity rises from 0.
        element.IsVisible = true;

        return new Animation(v => element.Opacity = v, 0, 1);
    }

    public static Animation GetHideViewAnimation(this VisualElement element, bool changeIsVisible = false)
    {
        // Runs opacity from 1 to 0. The element stays visible at opacity 0 unless changeIsVisible
        // is true.
        return new Animation(v => element.Opacity = v, 1, 0, null, () =>
        {
            if (changeIsVisible)
            {
                element.IsVisible = false;
            }
        });
    }
}
