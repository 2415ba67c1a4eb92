/*
 * Shell section renderer that keeps stock section rendering and only assigns the given section to
 * ShellSection, after the base constructor has run.
 */
using Android.Content;
using Android.Views.Animations;
using Google.Android.Material.BottomNavigation;
using Google.Android.Material.Tabs;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Controls.Platform.Compatibility;
using TabLayout = Google.Android.Material.Tabs.TabLayout;
using SolbeLio.Maui.CommonModule.Components;

namespace SolbeLio.Maui.Renderers;

public class SolbeLioShellSectionRenderer : ShellSectionRenderer
{
    public SolbeLioShellSectionRenderer(IShellContext shellContext, Microsoft.Maui.Controls.ShellSection section) : base(shellContext)
    {
        ShellSection = section;
    }
}
