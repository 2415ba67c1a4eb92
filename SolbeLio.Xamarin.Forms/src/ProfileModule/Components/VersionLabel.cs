/*
 * Displays the running app version in the TinyLabel style and TextMedium color. The constructor
 * joins a text resource prefix to VersionTracking.CurrentVersion once, and the text is not updated
 * afterwards.
 */
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.CoreModule.Resources;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.ProfileModule.Components
{
    public class VersionLabel : Label
    {
        public VersionLabel()
        {
            Style = Styles.TinyLabel;
            TextColor = Colors.TextMedium;
            Text = TextResources.AppVersionPrefixText + VersionTracking.CurrentVersion;
        }
    }
}
