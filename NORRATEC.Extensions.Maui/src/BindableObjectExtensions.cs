/*
 * Builds a text trace of an object's parent chain: GetParentTree yields the type name of each
 * level up through every Element's Parent, and GetParentTreeString joins them into lines.
 */
using Microsoft.Maui.Controls;
using System;
using System.Collections.Generic;

namespace NORRATEC.Extensions.Maui;

public static class BindableObjectExtensions
{
    public static string GetParentTreeString(this BindableObject bindable)
    {
        return string.Join(Environment.NewLine, bindable.GetParentTree());
    }

    public static IEnumerable<string> GetParentTree(this BindableObject? obj, string indent = "")
    {
        if (obj == null)
        {
            yield break;
        }

        // Each level adds one space of indent, so a Label inside a Grid inside a ContentPage
        // yields "Label", " Grid", "  ContentPage"; a null Parent ends the sequence.
        yield return indent + obj.GetType().Name;

        if (obj is Element element)
        {
            foreach (var parentTreeString in element.Parent.GetParentTree(indent + " "))
            {
                yield return parentTreeString;
            }
        }
    }
}
