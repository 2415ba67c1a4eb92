/*
 * Each setter writes one property of the row and returns the same row, so a row is built in one
 * chain, as in new ProfileTabListElementComponent().Title(title).Icon(icon).IsExternalLink(true).
 */
namespace SolbeLio.Maui.ProfileModule.Components;

/// <summary>
/// Fluent setters for building <see cref="ProfileTabListElementComponent"/> rows in C#.
/// </summary>
public static class ProfileTabListElementComponentExtensions
{
    public static ProfileTabListElementComponent Title(this ProfileTabListElementComponent component, string title)
    {
        component.Title = title;
        return component;
    }

    public static ProfileTabListElementComponent Icon(this ProfileTabListElementComponent component, string icon)
    {
        component.Icon = icon;
        return component;
    }

    public static ProfileTabListElementComponent IsExternalLink(this ProfileTabListElementComponent component, bool isExternalLink)
    {
        component.IsExternalLink = isExternalLink;
        return component;
    }

    /// <summary>
    /// Takes object, so any value, null included, can go along to the row's command.
    /// </summary>
    public static ProfileTabListElementComponent CommandParameter(this ProfileTabListElementComponent component, object commandParameter)
    {
        component.CommandParameter = commandParameter;
        return component;
    }
}
