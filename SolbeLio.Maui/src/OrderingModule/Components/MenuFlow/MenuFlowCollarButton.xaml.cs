/*
 * Code-behind for a MAUI content view; the constructor only loads its XAML markup.
 */
using CommunityToolkit.Maui.Views;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Components.Buttons;
using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.ViewModels;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public sealed partial class MenuFlowCollarButton : ContentView
{
    public MenuFlowCollarButton()
    {
        // Must run first so the elements named in the XAML exist before anything uses them.
        InitializeComponent();
    }
}
