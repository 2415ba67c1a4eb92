using SolbeLio.CommonModule.Enums;
using SolbeLio.CommonModule.Helpers;
using SolbeLio.CommonModule.Interfaces;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using Xamarin.Forms;
using XFShimmerLayout.Controls;

namespace SolbeLio.Xamarin.Forms.CommonModule.Components
{
    /// <summary>
    /// Starts in the loading state, so the shimmer runs as soon as the layout is shown, until a
    /// caller clears IsLoading.
    /// </summary>
    public class SolbeLioShimmerLayout : ShimmerLayout
    {
        public SolbeLioShimmerLayout()
        {
            Angle = -15;
            BackgroundGradientColor = Colors.ShimmerBackgroundGradientColor;
            ForegroundGradientColor = Colors.ShimmerForegroundGradientColor;
            GradientSize = 0.15f;
            IsLoading = true;
        }
    }
}
