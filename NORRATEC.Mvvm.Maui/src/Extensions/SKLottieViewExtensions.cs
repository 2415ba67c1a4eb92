/*
 * Start and stop helpers for a SkiaSharp Lottie view.
 */
using System;
using SkiaSharp.Extended.UI.Controls;

namespace NORRATEC.Mvvm.Maui.Extensions;

public static class SKLottieViewExtensions
{
    public static void Stop(this SKLottieView lottie)
    {
        lottie.IsAnimationEnabled = false;
    }

    public static void Start(this SKLottieView lottie)
    {
        // Resets progress before enabling, so Start always plays from the beginning. Stop keeps
        // the current frame.
        lottie.Progress = TimeSpan.Zero;
        lottie.IsAnimationEnabled = true;
    }
}
