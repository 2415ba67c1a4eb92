/*
 * Popup that asks whether to change location: the change command closes it with a true
 * ChangeLocationResultModel and closing it by other means gives a false one.
 */
namespace SolbeLio.StoresModule.ViewModels;

using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.ProfileModule.NavigationModels;

public class ChangeStoreViewModel : NorratecPopupViewModelBase<ChangeLocationResultModel>
{
  public ICommand ChangeLocationCommand { get; }

  public ChangeStoreViewModel(IAppNavigationService navigationService, IPopupService popupService)
      : base(navigationService, popupService)
  {
    ChangeLocationCommand = new RelayCommand(ChangeLocation);
  }

  /// <summary>
  /// Dismissing the popup counts as declining the change.
  /// </summary>
  protected override void OnClosePopupCommand()
  {
    ClosePopup(new ChangeLocationResultModel(false));
  }

  private void ChangeLocation()
  {
    ClosePopup(new ChangeLocationResultModel(true));
  }
}
