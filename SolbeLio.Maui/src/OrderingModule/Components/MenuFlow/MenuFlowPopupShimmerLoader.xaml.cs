/*
 * A content view whose content is defined in its paired XAML; the code-behind adds no logic of its
 * own.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPopupShimmerLoader : ContentView
{
    public MenuFlowPopupShimmerLoader()
    {
        // This builds the XAML-declared children; without it the view would stay empty.
        InitializeComponent();
    }
}
