using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.ViewModels;

namespace SolbeLio.Maui.CoreModule.Pages.SplashScreenPageComponents;

/// <summary>
/// Represents a custom content view that displays images and associated text for the introduction process of the
/// SolbeLio application.
/// </summary>
/// <remarks>Use this view to present a sequence of introductory pages, each containing an image and a text
/// panel, within the SolbeLio introduction workflow. The view is typically embedded within a parent layout
/// and does not function as a standalone page. All content and layout are
/// defined in XAML; the view does not expose additional methods for programmatic manipulation.</remarks>
public partial class SplashScreenPageImagesView : ContentView
{
    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="SplashScreenPageImagesView"/> class.
    /// </summary>
    /// <remarks>This constructor should be called when creating a new splash screen page view to ensure that
    /// all UI components are properly initialized. The <see cref="InitializeComponent"/> method is invoked within this
    /// constructor to set up the user interface based on the associated XAML file.</remarks>
    public SplashScreenPageImagesView ()
    {
        // Loads the XAML tree, including the CarouselView whose Position is bound to
        // CurrentPageIndex. The bindings resolve against SplashScreenViewModel, so they take
        // effect only once that view model is the BindingContext. Style values are bound OneTime,
        // so later changes to Styles.SplashScreenPage never reach pages already shown.
        this.InitializeComponent() ;
    }

    #endregion
}
