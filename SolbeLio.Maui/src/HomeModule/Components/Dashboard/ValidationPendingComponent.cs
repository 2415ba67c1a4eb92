/*
 * A dashboard content view with no code logic; its layout is built entirely by
 * InitializeComponent.
 */
using Microsoft.Maui.Controls;
using SolbeLio.HomeModule.ViewModels;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;
namespace SolbeLio.Maui.HomeModule.Components.Dashboard;

public partial class ValidationPendingComponent : ContentView
{
	public ValidationPendingComponent()
	{
		InitializeComponent();
	}
}
