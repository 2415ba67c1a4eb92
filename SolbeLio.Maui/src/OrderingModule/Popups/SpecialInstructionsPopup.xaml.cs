/*
 * Code-behind for a popup with a SpecialInstructionsViewModel and a SpecialInstructionsResultModel
 * type argument, which gives its base class XAML-named elements through three overrides.
 */
using System.CodeDom.Compiler;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Diagnostics;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.ViewModels;
using SolbeLio.OrderingModule.NavigationModels;
namespace SolbeLio.Maui.OrderingModule.Popups;


public partial class SpecialInstructionsPopup : SolbeLioPopup<SpecialInstructionsViewModel, SpecialInstructionsResultModel> {
  protected override View OverlappableContainer {
    get {
      return MainBorder;
    }
  }

  /// <summary>
  /// The same button is also returned as OverlappingElement below.
  /// </summary>
  protected override View BottomElementToApplySafeArea {
    get {
      return AddSpecialInstructionsButton;
    }
  }

  protected override VisualElement OverlappingElement {
    get {
      return AddSpecialInstructionsButton;
    }
  }

  public SpecialInstructionsPopup(SpecialInstructionsViewModel viewModel, NORRATEC.Interfaces.IDeviceSpecificService deviceSpecificService):
  base(viewModel, deviceSpecificService)
  {
    // The overrides return x:Name fields, which stay null until this assigns them.
    InitializeComponent();
  }
}
