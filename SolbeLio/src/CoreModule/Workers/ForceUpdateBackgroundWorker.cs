using ApiService.Services.Subjects;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Services.BackgroundWorkers;
using SolbeLio.CoreModule.Interfaces;
using SolbeLio.CoreModule.ViewModels;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Core.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Workers;

/// <summary>
/// Sets the Force Update Background Worker to show an update popup if the app needs an update
/// </summary>
public class ForceUpdateBackgroundWorker : ForceUpdateBackgroundWorkerBase
{
	#region Dependencies

	private readonly IPopupService _popupService;
	private readonly IAsyncHelper _asyncHelper;

	#endregion

	#region Getters

	/// <summary>
	/// Country code passed to the base class so it opens the matching regional app store.
	/// </summary>
	protected override string StoreCountryIso2Code { get; }

	#endregion

	#region Constructors

	/// <summary>
	/// Creates a new instance of the <see cref="ForceUpdateBackgroundWorker"/>
	/// </summary>
	/// <param name="loyaltyAppSubject"></param>
	/// <param name="logger"></param>
	/// <param name="platformStoreService"></param>
	/// <param name="platformService"></param>
	/// <param name="popupService"></param>
	/// <param name="asyncHelper"></param>
	/// <param name="solbeLioInstanceSettings"></param>
	public ForceUpdateBackgroundWorker(LoyaltyAppSubject loyaltyAppSubject,
		IMitarelLogger logger,
		IPlatformStoreService platformStoreService,
		IPlatformService platformService,
		IPopupService popupService,
		IAsyncHelper asyncHelper,
		ISolbeLioInstanceSettings solbeLioInstanceSettings)
		: base(loyaltyAppSubject, logger, platformStoreService, platformService)
	{
		_popupService = popupService;
		_asyncHelper = asyncHelper;
		this.StoreCountryIso2Code = solbeLioInstanceSettings.StoreCountryIso2Code;
	}

	#endregion

	#region Methods

	/// <summary>
	/// Fires when the app needs to Force an Update
	/// </summary>
	/// <returns></returns>
	protected override async Task OnForceUpdateAsync()
	{
		// The web view popup is closed explicitly before the general close-all, then the update
		// popup is shown with nothing else on top.
		await _popupService.ClosePopupAsync<InternalBrowserViewModel>();
		await _popupService.CloseAllPopupsAsync();
		await _popupService.ShowPopupAsync<ForceUpdateViewModel>();
	}
	#endregion
}
