/*
 * Searches a layout tree depth-first for the first element that is both focused and visible.
 */
using Microsoft.Maui.Controls;
using MITAREL.Agnostics.Extensions;

namespace NORRATEC.Mvvm.Maui.Extensions;

public static class LayoutExtensions
{
    public static VisualElement GetFocusedChild(this Layout layout)
    {
        foreach (var child in layout.Children)
        {
            // A nested layout is searched recursively and is never itself tested for focus. When
            // it holds no match, the loop moves on to its next sibling.
            if (child.GetType().IsOrInherits(typeof(Layout)))
            {
                var focusedChild = ((Layout)child).GetFocusedChild();

                if (focusedChild is not null)
                    return focusedChild;

                continue;
            }

            if (child is VisualElement { IsFocused: true, IsVisible: true } element)
                return element;
        }

        return null;
    }
}
