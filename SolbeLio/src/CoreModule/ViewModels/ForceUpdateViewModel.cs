using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Interfaces;

namespace SolbeLio.CoreModule.ViewModels;

/// <summary>
/// Forced Update Popup to let the user know that they are not able to use the app any more, and need to update it
/// </summary>
public sealed class ForceUpdateViewModel : NorratecPopupViewModelBase
{
	#region Dependencies

	private readonly IPlatformStoreService _platformStoreService;

	#endregion

	#region Properties

	/// <summary>
	/// Read once at construction; later changes to the instance settings are not picked up by this
	/// popup.
	/// </summary>
	private readonly string _storeCountryIso2Code;

	#endregion

	#region Getters

	public ICommand GoToUpdateCommand { get; }
	#endregion

	#region Constructors

	/// <summary>
	/// Creates a new instance of the <see cref="ForceUpdateViewModel"/>
	/// </summary>
	/// <param name="navigationService"></param>
	/// <param name="popupService"></param>
	/// <param name="platformStoreService"></param>
	/// <param name="solbeLioInstanceSettings"></param>
	public ForceUpdateViewModel(IAppNavigationService navigationService, IPopupService popupService,
		IPlatformStoreService platformStoreService, ISolbeLioInstanceSettings solbeLioInstanceSettings)
		: base(navigationService, popupService)
	{
		_platformStoreService = platformStoreService;
		_storeCountryIso2Code = solbeLioInstanceSettings.StoreCountryIso2Code;
		GoToUpdateCommand = new AsyncRelayCommand(OnGoToUpdateCommandAsync);
	}

	#endregion

	#region Event handler methods

	/// <summary>
	/// Opens the platform app store for the configured country; the popup itself is not closed
	/// here.
	/// </summary>
	private async Task OnGoToUpdateCommandAsync()
	{
		await _platformStoreService.OpenStoreAsync(_storeCountryIso2Code);
	}

	#endregion
}
