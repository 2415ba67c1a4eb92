/*
 * Forwards framework initialization for a NorratecFormsAppCompatActivity to the Forms-layer
 * NorratecFrameworkForms.Init.
 */
using NORRATEC.Framework.Forms;

namespace NORRATEC.Android.Shared
{
    public static class NorratecFramework
    {
        public static void Init<T>(T startupClass) where T: NorratecFormsAppCompatActivity
        {
            NorratecFrameworkForms.Init(startupClass);
        }
    }
}
