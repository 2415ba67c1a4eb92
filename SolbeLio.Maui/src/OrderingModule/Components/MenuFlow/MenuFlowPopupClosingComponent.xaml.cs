/*
 * Code-behind for a MAUI view that exposes a command and an image margin as bindable properties,
 * so a containing page can bind them.
 */
using System.Windows.Input;
using static NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions;
using SolbeLio.CoreModule.Toolbox;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow
{
	public partial class MenuFlowPopupClosingComponent : ContentView
	{
		/// <summary>
		/// The registered name comes from nameof, so renaming the wrapper property keeps both names
		/// matched.
		/// </summary>
		public static readonly BindableProperty CommandProperty = CreateBindableProperty<MenuFlowPopupClosingComponent, ICommand>(nameof(Command));

		public ICommand Command
		{
			get => (ICommand) GetValue(CommandProperty);
			set => SetValue(CommandProperty, value);
		}

		public static readonly BindableProperty ImageMarginProperty = CreateBindableProperty<MenuFlowPopupClosingComponent, Thickness>(nameof(ImageMargin));

		public Thickness ImageMargin
		{
			get => (Thickness) GetValue(ImageMarginProperty);
			set => SetValue(ImageMarginProperty, value);
		}

		public MenuFlowPopupClosingComponent()
		{
			// Loads the paired XAML markup.
			InitializeComponent();
		}
	}
}
