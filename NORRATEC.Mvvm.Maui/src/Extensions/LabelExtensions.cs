/*
 * Animates a Label's FontSize and exposes the end of the animation as a Task.
 */
using Microsoft.Maui;
using Microsoft.Maui.Animations;
using Microsoft.Maui.Controls;

namespace NORRATEC.Mvvm.Maui.Extensions;

public static class LabelExtensions
{
    public static Task<bool> FontSizeToAsync(this Label self, string name, double toFontSize, uint length = 250, Easing easing = null)
    {
        // A null easing falls back to Linear.
        easing = easing ?? Easing.Linear;
        var taskCompletionSource = new TaskCompletionSource<bool>();
        
        // The 16 is the frame interval in milliseconds. The bool that the finished callback
        // passes, which tells whether the animation was cancelled, becomes the Task result.
        self.Animate(name, t => self.FontSize + (t * (toFontSize - self.FontSize)), h => self.FontSize = h, 16, length, easing, (_, c) => taskCompletionSource.SetResult(c));
        
        return taskCompletionSource.Task;
    }
}
