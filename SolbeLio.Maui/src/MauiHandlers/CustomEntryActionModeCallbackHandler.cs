/*
 * Android action-mode callback that shows the text selection menu only while the owning
 * CustomEntryHandler reports IsMenuVisible as true. No menu item is handled here, and nothing
 * needs cleanup when the mode ends.
 */
using Android.Views;

namespace SolbeLio.Maui.MauiHandlers;

public class CustomEntryActionModeCallbackHandler : Java.Lang.Object, ActionMode.ICallback
{
    private readonly CustomEntryHandler _customEntryHandler;

    public CustomEntryActionModeCallbackHandler(CustomEntryHandler customEntryHandler)
    {
        _customEntryHandler = customEntryHandler;
    }

    public bool OnActionItemClicked(ActionMode mode, IMenuItem item)
    {
        // Returning false reports that this callback did not handle the clicked item.
        return false;
    }

    public bool OnCreateActionMode(ActionMode mode, IMenu menu)
    {
        // Returning false cancels the action mode, so no selection toolbar appears while
        // IsMenuVisible is false.
        return _customEntryHandler.IsMenuVisible;
    }

    public void OnDestroyActionMode(ActionMode mode)
    {
    }

    public bool OnPrepareActionMode(ActionMode mode, IMenu menu)
    {
        return _customEntryHandler.IsMenuVisible;
    }
}
