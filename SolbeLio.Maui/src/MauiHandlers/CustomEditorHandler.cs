/*
 * Removes the Android editor's default background and its side padding once MAUI connects the
 * native view.
 */
using AndroidX.AppCompat.Widget;
using Microsoft.Maui.Handlers;

namespace SolbeLio.Maui.MauiHandlers;

public class CustomEditorHandler : EditorHandler
{
    protected override void ConnectHandler(AppCompatEditText platformView)
    {
        base.ConnectHandler(platformView);

        platformView.Background = null;
        
        // The current top and bottom padding are read back, so only the left and right insets
        // become zero.
        platformView.SetPadding(0, platformView.PaddingTop, 0, platformView.PaddingBottom);
    }
}
