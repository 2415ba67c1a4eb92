/*
 * Label handler that, after every layout pass, caps MaxLines to the number of whole lines that fit
 * in the measured height and ellipsizes the end.
 */
using AndroidX.AppCompat.Widget;
using Android.Views;
using Microsoft.Maui.Platform;
using Android.Text;

namespace SolbeLio.Maui.MauiHandlers;

public class DynamicLinesLabelHandler : Microsoft.Maui.Handlers.LabelHandler
{
    protected override void ConnectHandler(AppCompatTextView platformView)
    {
        base.ConnectHandler(platformView);

        platformView.SetIncludeFontPadding(false);
        platformView.LayoutChange += OnControlLayoutChange;
    }
    
    private void OnControlLayoutChange(object sender, Android.Views.View.LayoutChangeEventArgs e)
    {
        var control = (MauiTextView)sender;
        
        double controlHeight = control.MeasuredHeight;
        double lineHeight = control.LineHeight;
        control.Ellipsize = TextUtils.TruncateAt.End;
        
        // For example, a measured height of 100 with a line height of 32 gives floor(3.125) = 3
        // lines. MaxLines is only lowered here, never raised again.
        var newLines = (int)Math.Floor(controlHeight / lineHeight);
        
        if (control.MaxLines > newLines)
        {
            control.SetMaxLines(newLines);
            ((Microsoft.Maui.Controls.Label)VirtualView).Text = control.Text ?? "";
        }
    }
}
