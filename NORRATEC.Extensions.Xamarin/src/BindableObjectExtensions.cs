/*
 * Lists an object's type name and then each Element parent's type name, one per line, with every
 * ancestor indented one space more than the element below it.
 */
namespace NORRATEC.Extensions.Xamarin
{
    using System;
    using System.Collections.Generic;
    using global::Xamarin.Forms;

    public static class BindableObjectExtensions
    {
        public static string GetParentTreeString(this BindableObject bindable)
        {
            return string.Join(Environment.NewLine, bindable.GetParentTree());
        }

        public static IEnumerable<string> GetParentTree(this BindableObject obj, string indent = "")
        {
            if (
                obj == null)
            {
                yield break;
            }

            yield return indent + obj.GetType().Name;

            // Only an Element has a Parent, so the chain stops at the first ancestor that isn't
            // one; a null parent stops it through the yield break above.
            if (obj is Element element)
            {
                foreach (var x in GetParentTree(element.Parent, indent + " "))
                {
                    yield return x;
                }
            }
        }
    }

}
