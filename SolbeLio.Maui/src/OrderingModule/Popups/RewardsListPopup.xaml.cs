using System.CodeDom.Compiler;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Controls.Xaml.Diagnostics;
using SolbeLio.Maui.CoreModule.BaseObjects;
using SolbeLio.OrderingModule.ViewModels;
namespace SolbeLio.Maui.OrderingModule.Popups;


public partial class RewardsListPopup : SolbeLioPopup<RewardsListViewModel> {
  /// <summary>
  /// The item template binds AddCommand through the x:Reference to RewardsListPopupHost, because
  /// each tile's binding context is its NorratecRewardBase, not this view model.
  /// </summary>
  public RewardsListPopup(RewardsListViewModel viewModel, NORRATEC.Interfaces.IDeviceSpecificService deviceSpecificService):
  base(viewModel, deviceSpecificService)
  {
    InitializeComponent();
  }
}
