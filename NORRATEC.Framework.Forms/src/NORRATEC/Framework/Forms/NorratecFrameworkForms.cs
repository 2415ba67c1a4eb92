/*
 * Hands the assembly of the startup object's runtime type to
 * EmbeddedResourceHelper.LoadAppResources; a null startupClass throws NullReferenceException.
 */
using NORRATEC.Mvvm.Tools;

namespace NORRATEC.Framework.Forms
{
    public static class NorratecFrameworkForms
    {
        public static void Init(object startupClass)
        {
            // store assembly with startup class
            EmbeddedResourceHelper.LoadAppResources(startupClass.GetType().Assembly);
        }
    }
}
