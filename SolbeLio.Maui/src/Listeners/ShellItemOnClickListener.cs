/*
 * Forwards taps to the tab bar renderer's OnTabClicked. The tapped view is cast to BottomViewTab,
 * so this listener belongs only on those views.
 */
using Android.Views;
using SolbeLio.Maui.Components;
using SolbeLio.Maui.Renderers;
using View = Android.Views.View;

namespace SolbeLio.Maui.Listeners;

public class ShellItemOnClickListener : Java.Lang.Object, View.IOnClickListener
{
    private readonly NorratecShellTabBarRenderer _renderer;

    public ShellItemOnClickListener(NorratecShellTabBarRenderer renderer)
    {
        _renderer = renderer;
    }

    public void OnClick(View? view)
    {
        _renderer.OnTabClicked((BottomViewTab)view!);
    }
}
