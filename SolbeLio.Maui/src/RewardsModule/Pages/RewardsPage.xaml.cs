/*
 * Code-behind for the rewards tab page that loads its XAML layout and, on iOS only, pushes the
 * header down by the device's top safe-area inset.
 */
using NORRATEC.Interfaces.Models;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;
using SolbeLio.CoreModule.Toolbox;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.Maui.RewardsModule.Pages.RewardsPageComponents;
using SolbeLio.RewardsModule.ViewModels;

namespace SolbeLio.Maui.RewardsModule.Pages;

public partial class RewardsPage : SolbeLioTabPage<RewardsViewModel>
{
	public RewardsPage()
	{
		InitializeComponent();

		if (DeviceInfo.Current.Platform == DevicePlatform.iOS)
		{
			NorratecThickness insets = _deviceSpecificService.GetSafeAreaInsets();
			// Only the top inset is copied into a MAUI Thickness, so left, right and bottom
			// padding stay zero.
			HeaderBorderView.Padding = new Thickness(0,insets.Top,0,0);
		}
		
	}


}
