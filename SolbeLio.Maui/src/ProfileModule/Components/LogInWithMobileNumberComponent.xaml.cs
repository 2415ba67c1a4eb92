/*
 * A reusable content view whose code-behind here only loads its XAML-declared layout when
 * constructed.
 */
namespace SolbeLio.Maui.ProfileModule.Components;
using Microsoft.Maui.Controls;
using SolbeLio.ProfileModule.ViewModels;
using CoreModuleResources = SolbeLio.CoreModule.Resources;
using CoreModuleToolbox = SolbeLio.Maui.CoreModule.Toolbox;
using CoreModuleComponents = SolbeLio.Maui.CoreModule.Components;

public partial class LogInWithMobileNumberComponent : ContentView
{
    public LogInWithMobileNumberComponent()
    {
        // Without this call, the view's XAML-defined children and bindings are never created.
        this.InitializeComponent();
    }
}
