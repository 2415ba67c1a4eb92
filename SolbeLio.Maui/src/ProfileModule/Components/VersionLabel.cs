/*
 * A tiny, medium-coloured label showing a text-resource prefix followed by the app version, set
 * once at construction.
 */
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Helpers;
using SolbeLio.Maui.CoreModule.Toolbox;
using Colors = SolbeLio.Maui.CoreModule.Toolbox.Colors;

namespace SolbeLio.Maui.ProfileModule.Components;

public class VersionLabel : Microsoft.Maui.Controls.Label
{
    public VersionLabel()
    {
        Style = Styles.TinyLabel;
        TextColor = Colors.TextMedium;
        Text = TextResources.AppVersionPrefixText + AppVersionHelper.GetAppVersion();
    }
}
