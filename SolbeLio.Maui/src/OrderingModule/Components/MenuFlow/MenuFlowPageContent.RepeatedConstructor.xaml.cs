/*
 * Declares the parameterless constructor of the menu flow content view, which builds its visual
 * tree from the paired XAML markup.
 */
using System.Reactive.Linq;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Extensions;
using CommunityToolkit.Maui.Views;
using NORRATEC.Maui.Services.Extensions;
using NORRATEC.Maui.Services.MediaPicker.Abstractions;
using NORRATEC.Services.Abstractions;
using NORRATEC.Services.Abstractions.MediaPicker.Abstractions.Delegates;
using SolbeLio.Maui.CoreModule.Shared.Sevices.UI_Flow_Management;
using SolbeLio.Maui.OrderingModule.Models.MenuFlow;
using SolbeLio.Maui.OrderingModule.Views.MenuFlow;
using SolbeLio.OrderingModule.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.OrderingDeliveredTo;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowPageContent : ContentView
{
    /// <summary>
    /// Takes no arguments, so the view can be created directly from XAML or code.
    /// </summary>
    public MenuFlowPageContent()
    {
        // Loads the XAML layout and assigns the named elements; until this call those element
        // fields are null.
        InitializeComponent();
    }
}
