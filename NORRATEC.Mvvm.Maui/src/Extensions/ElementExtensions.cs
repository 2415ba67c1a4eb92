/*
 * Walks the Parent chain of a MAUI element upward to find the nearest ancestor of a wanted kind.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace NORRATEC.Mvvm.Maui.Extensions;

public static class ElementExtensions
{
    /// <summary>
    /// Tests the element itself first, so a Page returns itself. Throws when the chain ends without
    /// a Page.
    /// </summary>
    public static Page GetParentPage(this IElement element)
    {
        var current = element;
        
        do
        {
            if (current is Page page)
                return page;
            
            current = current?.Parent;
        } while (current is not null);

        throw new Exception("Parent page not found");
    }
    
    /// <summary>
    /// Starts at Parent, so the element itself is never returned. Returns null when no ancestor is
    /// a T.
    /// </summary>
    public static T FirstParentOrDefault<T>(this IElement element) where T : class, IElement
    {
        var current = element.Parent;

        while (current is not null)
        {
            if (current is T searchedElement)
                return searchedElement;
            
            current = current?.Parent;
        }

        return null;
    }
}
