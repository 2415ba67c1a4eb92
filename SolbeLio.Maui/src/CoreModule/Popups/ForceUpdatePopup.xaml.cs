using SolbeLio.CoreModule.ViewModels;
using SolbeLio.Maui.CoreModule.BaseObjects;
using CommunityToolkit.Maui.Core;
using NORRATEC.Interfaces;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics.Platform;
using Mopups.Interfaces;
using SkiaSharp;
using SkiaSharp.Views.Maui.Controls;
using System.Runtime.CompilerServices;

namespace SolbeLio.Maui.CoreModule.Popups;

// Popup asking the user to update the app.
// Partial class completed by the XAML compiler with generated InitializeComponent and GoToUpdateCommand binding.
public partial class ForceUpdatePopup : SolbeLioPopup<ForceUpdateViewModel>
{
	/// <summary>
	/// Set to false so the back button cannot dismiss this popup, leaving the update button as the
	/// only way forward.
	/// </summary>
	protected override bool ShouldBeClosedOnBackButtonPressed { get; } = false;

	public ForceUpdatePopup(ForceUpdateViewModel viewModel, IDeviceSpecificService deviceSpecificService)
	: base(viewModel, deviceSpecificService)
	{
		// Must run before anything touches the generated elements; it builds the XAML tree and its
		// GoToUpdateCommand binding.
		InitializeComponent();
	}
}
