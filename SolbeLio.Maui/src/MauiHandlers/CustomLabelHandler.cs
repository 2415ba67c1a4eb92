using AndroidX.AppCompat.Widget;

namespace SolbeLio.Maui.MauiHandlers;

/// <summary>
/// Label with the platform's extra font padding switched off, so text aligns with its layout
/// bounds.
/// </summary>
public class CustomLabelHandler : Microsoft.Maui.Handlers.LabelHandler
{
    protected override void ConnectHandler(AppCompatTextView platformView)
    {
        base.ConnectHandler(platformView);

        // There seems to be native label padding. This should remove it.
        platformView.SetIncludeFontPadding(false);
    }
}
