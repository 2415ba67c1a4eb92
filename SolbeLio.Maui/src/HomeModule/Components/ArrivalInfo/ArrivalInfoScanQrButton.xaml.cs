/*
 * A reusable view whose bindable Command lets a parent page supply the action for the arrival QR
 * scan button, and its constructor loads the layout declared in XAML.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Resources;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.HomeModule.DesignModels;
using SolbeLio.Maui.CoreModule.Behaviors;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.HomeModule.Components.ArrivalInfo;

public partial class ArrivalInfoScanQrButton : ContentView
{
    /// <summary>
    /// One-way by default, so the view only reads the command from its binding source. With nothing
    /// bound it stays null.
    /// </summary>
    public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<ArrivalInfoScanQrButton, ICommand?>(
        view => view.Command,
        defaultBindingMode: BindingMode.OneWay);

    public ICommand? Command
    {
        // Returns null when no command has been set or bound.
        get => (ICommand?)GetValue(CommandProperty);
        set => SetValue(CommandProperty, value);
    }

    public ArrivalInfoScanQrButton()
    {
        InitializeComponent();
    }
}
