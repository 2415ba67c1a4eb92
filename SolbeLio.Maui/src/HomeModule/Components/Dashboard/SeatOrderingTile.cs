/*
 * A dashboard tile view that exposes a command and a table ordering type as bindable properties,
 * so a parent page can bind both; the CLR properties below only read and write the bindable
 * property store, so bindings and direct setters share one value.
 */
using System.Windows.Input;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.Enums;
namespace SolbeLio.Maui.HomeModule.Components.Dashboard;

public partial class SeatOrderingTile : ContentView
{
	/// <summary>
	/// Defaults to null, so the tile has no command until one is bound; the binding is one way,
	/// from source to tile.
	/// </summary>
	public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<SeatOrderingTile, ICommand>("Command", null, BindingMode.OneWay);

	/// <summary>
	/// Defaults to StartOrder, which shows the scan-code texts; any other value shows the
	/// table-number texts instead.
	/// </summary>
	public static readonly BindableProperty TableOrderingTypeProperty = BindablePropertyExtensions.CreateBindableProperty<SeatOrderingTile, TableOrderingType>("TableOrderingType", TableOrderingType.StartOrder, BindingMode.OneWay);

	public ICommand Command
	{
		get
		{
			return (ICommand)GetValue(CommandProperty);
		}
		set
		{
			SetValue(CommandProperty, value);
		}
	}

	public TableOrderingType TableOrderingType
	{
		get
		{
			return (TableOrderingType)GetValue(TableOrderingTypeProperty);
		}
		set
		{
			SetValue(TableOrderingTypeProperty, value);
		}
	}

	public SeatOrderingTile()
	{
		// Builds the view's layout; until this runs, no child elements exist.
		InitializeComponent();
	}
}
