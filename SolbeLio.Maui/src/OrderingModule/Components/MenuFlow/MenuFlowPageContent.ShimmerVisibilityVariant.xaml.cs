/*
 * Shows the folded page's shimmer loader while IsBusy is true, and the page content otherwise.
 */
using System.Runtime.Versioning;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.Maui.CommonModule.Helpers;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models.MenuFlow;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPageContent : ContentView
{
    private void UpdateVisibility()
    {
        FoldedPageShimmerLoader.LowerAnimationContentBy(30).AnimateManually(35);
        FoldedPageShimmerLoader.IsVisible = IsBusy;
        FoldedPageShimmerLoader.AnimationEnabled = IsBusy;

        // Inverse of the loader flags, so exactly one of loader and content is visible at a time.
        FoldedPageContentView.IsVisible = !IsBusy;
    }
}
