/*
 * Abstract base activity that runs its parent's OnCreate first, then initializes Xamarin.Forms
 * maps with the saved state, ZXing barcode scanning and the PanCardView card renderer.
 */
using Android.OS;
namespace SolbeLio.Xamarin.Droid
{
    public abstract class SolbeLioActivityBase : NORRATEC.Android.Shared.NorratecFormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            global::Xamarin.FormsMaps.Init(this, savedInstanceState);
            ZXing.Net.Mobile.Forms.Android.Platform.Init();
            PanCardView.Droid.CardsViewRenderer.Preserve();
        }
    }
}
