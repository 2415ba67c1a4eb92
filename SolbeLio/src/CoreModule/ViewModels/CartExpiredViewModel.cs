using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;

namespace SolbeLio.CoreModule.ViewModels;

/// <summary>
/// Shows the user that their current cart has expired.
/// This can occur after the user has been wanted to be placing an order and has exceeded the timeout for it to be cleared
/// </summary>
public class CartExpiredViewModel : NorratecPopupViewModelBase
{
	#region Constructors

	/// <summary>
	/// Creates a new instance of the <see cref="CartExpiredViewModel"/>
	/// </summary>
	public CartExpiredViewModel(IAppNavigationService navigationService, IPopupService popupService)
		: base(navigationService, popupService)
	{
	}

	#endregion
}
