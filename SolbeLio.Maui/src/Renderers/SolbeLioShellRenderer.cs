using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Controls.Platform.Compatibility;
using SolbeLio.Maui.CoreModule;
using SolbeLio.Maui.CoreModule.Components.ShellTabBar;
using SolbeLio.Maui.Helpers;
using Microsoft.Maui.Controls.Handlers.Compatibility;

namespace SolbeLio.Maui.Renderers;

public class SolbeLioShellRenderer : ShellRenderer
{
    public SolbeLioShellRenderer(Android.Content.Context context) : base(context)
    {
    }
    
    /// <summary>
    /// The custom tab bar is used only for a SolbeLioShell item that has at least one
    /// SolbeLioShellTab. Any other item gets the stock renderer.
    /// </summary>
    protected override IShellItemRenderer CreateShellItemRenderer(ShellItem item)
    {
        if (Element is not SolbeLioShell shell || item.Items.OfType<SolbeLioShellTab>().Any() == false)
        {
            return new ShellItemRenderer(this);
        }
        
        return new NorratecShellTabBarRenderer(this, shell.NotificationToasterView);
    }
    
    /// <summary>
    /// Returns a tracker that does nothing, so Shell appearance settings never restyle the
    /// customized bottom view.
    /// </summary>
    protected override IShellBottomNavViewAppearanceTracker? CreateBottomNavViewAppearanceTracker(ShellItem shellItem)
        => new DoNothingBottomNavViewAppearanceTracker();
}
