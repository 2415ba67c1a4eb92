namespace SolbeLio.Xamarin.Forms.CoreModule.Extensions;

using global::Xamarin.Forms;

public static class VisualElementExtensions
{
    #region methods

    public static Point GetScreenCoordinates(this VisualElement view)
    {
        // Adds the X and Y of each VisualElement ancestor up to the first parent that is not one.
        // Transforms and scroll offsets are not included.
        var point = new Point(view.X, view.Y);
        while (true)
        {
            if (view.Parent is not VisualElement visualElement)
            {
                break;
            }

            point = point.Offset(visualElement.X, visualElement.Y);
            view = visualElement;
        }

        return point;
    }

    /// <summary>
    /// Returns 0 when parent is not an ancestor, which looks the same as an element sitting at the
    /// top of parent.
    /// </summary>
    public static double GetYToSelectedParent(this VisualElement element, VisualElement parent)
    {
        double y = 0;

        bool isFoundParent = false;

        var startElement = element;
        while (isFoundParent == false)
        {
            if (startElement.Parent is not VisualElement visualElement)
            {
                break;
            }

            // The Y of each element up to and including the child directly under parent is added.
            y += startElement.Y;
            isFoundParent = visualElement == parent;

            if (isFoundParent == false)
            {
                startElement = visualElement;
            }
        }

        if (isFoundParent == false)
        {
            return 0;
        }

        return y;
    }

    /// <summary>
    /// Returns animation to Show visualElement.
    /// </summary>
    public static Animation GetShowViewAnimation(this VisualElement element)
    {
        // Made visible before the fade starts, so the view takes part in layout while its opacity
        // rises from 0.
        element.IsVisible = true;
        return new Animation(v => element.Opacity = v, 0, 1);
    }

    /// <summary>
    /// Returns animation to Hide visualElement.
    /// </summary>
    /// <param name="changeIsVisible">If true this method will change to element.IsVisible after animation.</param>
    public static Animation GetHideViewAnimation(this VisualElement element, bool changeIsVisible = false)
    {
        return new Animation(
            v => element.Opacity = v,
            1,
            0,
            null,
            () =>
            {
                // The view stays visible at opacity 0 unless changeIsVisible is set, so it keeps
                // its layout space and can still be tapped.
                if (changeIsVisible)
                {
                    element.IsVisible = false;
                }
            });
    }

    #endregion
}
