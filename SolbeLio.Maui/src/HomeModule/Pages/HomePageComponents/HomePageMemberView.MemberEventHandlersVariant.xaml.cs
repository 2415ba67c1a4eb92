/*
 * Handles the member view's events: it navigates through Shell to the job request page, the legal
 * document list and the member attribute form, and it runs an add/save/cancel flow for editing
 * virtual brands. The brand flow shares three HomeViewModel properties: VirtualBrands,
 * VirtualBrandsOnLoadState and HideVirtualBrands. Add snapshots the current brands and clears the
 * list. Save sends the edited list through the member repository and commits or restores it.
 * Cancel puts the snapshot back. Add should run before Save or Cancel so that the snapshot holds
 * the list from before editing.
 */
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.Maui;
using NORRATEC.Mvvm.Maui.Attributes;
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.Core;
using SolbeLio.Core.Constants;
using SolbeLio.Core.Models.GaldavanApi;
using SolbeLio.Core.Models.SolbeLioApi;
using SolbeLio.Core.Models.MitarelCore;
using SolbeLio.CoreModule.Models;
using SolbeLio.HomeModule.Enums;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Maui.CoreModule.Components;
using SolbeLio.Maui.CoreModule.ViewModels;

namespace SolbeLio.Maui.HomeModule.Pages.HomePageComponents;

[BindableProperty(nameof(BindingContextHomeViewModel), nameof(HomeViewModel))]
[BindableProperty(nameof(BindingContextAuthenticationViewModel), nameof(AuthenticationViewModel))]
[BindableProperty(nameof(BindingContextSolbeLioMemberModel), nameof(SolbeLioMemberModel))]
public partial class HomePageMemberView : ContentView
{
	/// <summary>
	/// A null result does nothing; otherwise the job id is passed as a query value, so an id of 42
	/// gives "/RequestPage?NavigatedJob=42".
	/// </summary>
	private async void OnMemberJobSelected(object? sender, SolbeLioSearchDataResult? result)
	{
		if (result != null)
		{
			string navigation = $"/{nameof(SolbeLio.Maui.RequestModule.Pages.RequestPage)}"
				+ $"?{nameof(RequestViewModel.NavigatedJob)}={result.Id}";

			await Shell.Current.GoToAsync(navigation);
		}
	}

	/// <summary>
	/// The key is passed by its enum name from ToString, not by its number, unlike the keyword form
	/// route below.
	/// </summary>
	private async void OnLegalDocumentRequested(SolbeLioMemberApiKeyEnum? selectedApiKey)
	{
		if (selectedApiKey != null)
		{
			string navigationParameter = $"/{nameof(SolbeLio.Maui.HomeModule.Pages.LegalDocumentListPage)}"
				   + $"?{nameof(LegalDocumentListViewModel.BindingContextViewModelInformation)}={selectedApiKey.Value.ToString()}";

			await Shell.Current.GoToAsync(navigationParameter);
		}
	}

	/// <summary>
	/// Each of the four keyword buttons delegates to the shared handler with its own member key.
	/// </summary>
	private void OnUpdateProfileJobAreaKeywordsClick(object? sender, EventArgs e)
	{
		OnUpdateProfileKeywordsClick(SolbeLioMemberApiKeyEnum.JobAreaKeywords);
	}

	private void OnUpdateProfileJobSectorKeywordsClick(object? sender, EventArgs e)
	{
		OnUpdateProfileKeywordsClick(SolbeLioMemberApiKeyEnum.JobSectorKeywords);
	}

	private void OnUpdateProfileOffDayKeywordsClick(object? sender, EventArgs e)
	{
		OnUpdateProfileKeywordsClick(SolbeLioMemberApiKeyEnum.OffDayKeywords);
	}

	private void OnUpdateProfileServiceTypeKeywordsClick(object? sender, EventArgs e)
	{
		OnUpdateProfileKeywordsClick(SolbeLioMemberApiKeyEnum.ServiceTypeKeywords);
	}

	/// <summary>
	/// Any key outside the four keyword kinds returns at once, so this handler opens only keyword
	/// forms.
	/// </summary>
	private async void OnUpdateProfileKeywordsClick(SolbeLioMemberApiKeyEnum apiKeyEnum)
	{
		if (!(new SolbeLioMemberApiKeyEnum[] { SolbeLioMemberApiKeyEnum.JobSectorKeywords,
			SolbeLioMemberApiKeyEnum.JobAreaKeywords,
			SolbeLioMemberApiKeyEnum.OffDayKeywords,
			SolbeLioMemberApiKeyEnum.ServiceTypeKeywords
		}).Any(t => t == apiKeyEnum))
		{
			return;
		}

		// The home view model is only checked here, not used, but navigation is skipped while it
		// is unbound.
		if (BindingContextHomeViewModel is not HomeViewModel homeViewModel)
		{
			return;
		}

		SolbeLioMemberModel? memberModel = null;
		// The member is read from BindingContext, not from BindingContextSolbeLioMemberModel; any
		// other context type stops navigation.
		if (BindingContext is SolbeLioMemberModel)
		{
			memberModel = (SolbeLioMemberModel?)BindingContext;
		}

		if (memberModel == null)
		{
			return;
		}

		// MemberKey is sent as the enum's integer value, and the return route is escaped so it
		// travels as a single query value inside this route.
		var naviationParameter = $"/{nameof(SolbeLio.Maui.IdentityModule.Pages.MemberAttributeFormPage)}"
			+ $"?{nameof(MemberAttributeFormViewModel.MemberId)}={memberModel.Id}"
			+ $"&{nameof(MemberAttributeFormViewModel.MemberKey)}={(int)apiKeyEnum}"
			+ $"&{nameof(MemberAttributeFormViewModel.FormReturnPath)}={MobileViewModelUtil.EscapeString(BaseViewModel.CombineNavigationParameters(ApplicationConstants.ApplicationRootRoute, BaseViewModel.ApplicationMemberProfileNavigationRoute))}";

		await Shell.Current.GoToAsync(naviationParameter);
	}

	/// <summary>
	/// Collapsed and Hidden-all are both hiding the sections element
	/// </summary>
	private static void DisplayMemberProfileCompleteSection(SolbeLioMemberModel? member,
		HomeViewModel? homeViewModel,
		SectionContainer? sectionsProfileComplete)
	{
		if (ReferenceEquals(homeViewModel, null)
			|| ReferenceEquals(sectionsProfileComplete, null))
		{
			return;
		}

		// The section shows only when it appears in the member section order and its status is
		// neither CollapsedExpanded nor HiddenAll.
		if (homeViewModel.MemberSectionsOrderSetting.Contains(HomePageMemberSection.ProfileComplete))
		{
			sectionsProfileComplete.IsVisible = !homeViewModel.ProfileCompleteStatusSetting.IsEqualToEither(ProfileCompleteStatus.CollapsedExpanded, ProfileCompleteStatus.HiddenAll);
		}
		else
		{
			sectionsProfileComplete.IsVisible = false;
		}
	}

	private void OnMemberAddVirtualBrandClick(object? sender, EventArgs e)
	{
		if (BindingContextHomeViewModel is not HomeViewModel homeViewModel)
		{
			return;
		}

		if (apiBrandsRegistration != null && virtualBrandsStackSelector != null)
		{
			apiBrandsRegistration.IsVisible = true;
			apiBrandsRegistration.InputTransparent = false;
			virtualBrandsStackSelector.IsEditable = false;

			// The loaded list is kept before clearing so that Cancel or a failed save can put it
			// back.
			homeViewModel.VirtualBrandsOnLoadState = homeViewModel.VirtualBrands;
			homeViewModel.VirtualBrands = [];
			homeViewModel.HideVirtualBrands = true;
		}
	}

	private async void OnMemberSaveVirtualBrandClick(object? sender, EventArgs e)
	{
		if (BindingContextHomeViewModel is not HomeViewModel homeViewModel)
		{
			return;
		}

		if (apiBrandsRegistration != null && virtualBrandsStackSelector != null)
		{
			// The editor closes only after a successful update; on failure it stays open and Fail
			// has already restored the loaded brands.
			if (await ProcessVirtualBrandsUpdate(homeViewModel))
			{
				apiBrandsRegistration.IsVisible = false;
				apiBrandsRegistration.InputTransparent = true;
				virtualBrandsStackSelector.IsEditable = true;
			}
		}
	}

	private void OnMemberCancelVirtualBrandClick(object? sender, EventArgs e)
	{
		if (BindingContextHomeViewModel is not HomeViewModel homeViewModel)
		{
			return;
		}

		if (apiBrandsRegistration != null && virtualBrandsStackSelector != null)
		{
			// Restores the snapshot taken on Add and shows the brands list again.
			homeViewModel.VirtualBrands = homeViewModel.VirtualBrandsOnLoadState;
			homeViewModel.HideVirtualBrands = false;

			apiBrandsRegistration.IsVisible = false;
			apiBrandsRegistration.InputTransparent = true;
			virtualBrandsStackSelector.IsEditable = true;
		}
	}

	private async Task<bool> ProcessVirtualBrandsUpdate(HomeViewModel homeViewModel)
	{
		// When any of these is missing, the method returns false and leaves the brand state as it
		// is.
		if (ReferenceEquals(homeViewModel, null)
			|| ReferenceEquals(homeViewModel.MemberRepository, null)
			|| ReferenceEquals(homeViewModel.Authenticated, null)
			|| ReferenceEquals(homeViewModel.MemberModel, null)
			|| ReferenceEquals(homeViewModel.MemberModel.Identity, null))
		{
			return false;
		}

		bool isSuccess;

		Assumes.NotNull(homeViewModel.Authenticated);
		Assumes.NotNull(homeViewModel.Authenticated.JobSeeker);
		Assumes.NotNull(homeViewModel.Authenticated.JobProvider);
		Assumes.NotNull(homeViewModel.Authenticated.Internal);
		ResultList<NORRATEC.Interfaces.Maui.ISelectableListModel<SolbeLioVirtualBrand>?> resultList;
		// Members without a role in this set get false with no restore, so VirtualBrands stays as
		// edited and HideVirtualBrands stays true.
		if (homeViewModel.Authenticated.IsAtLeastOneRoleIn(RoleConstants.JobSeekerOrJobProviderAndInternalRoles))
		{
			// Null entries are dropped before sending, and the update is made with internal
			// authorisation.
			resultList = await homeViewModel.MemberRepository.UpdateMemberVirtualBrands(homeViewModel.MemberModel.Identity,
				[.. homeViewModel.VirtualBrands.Where(vb => vb != null)],
				homeViewModel.Authenticated.ApiToken,
				SolbeLioUpdateAuthorisation.Internal);
		}
		else
		{
			return false;
		}

		if (resultList.IsOnSuccess)
		{
			GaldavanApiResultStatus? apiResultStatus;
			SolbeLioMemberApiResult? apiResult = resultList.Value.Value as SolbeLioMemberApiResult;
			// Only selected items of type SolbeLioMemberVirtualBrand are kept. Others are
			// filtered out silently.
			IEnumerable<SolbeLioVirtualBrand?>? virtualBrands = Enumerable.OfType<SolbeLioMemberVirtualBrand>(resultList.Value.SelectedItems);

			apiResultStatus = apiResult != null ? apiResult.Result : null;
			// Success is decided by the operation status alone, not by the API result that was
			// cast above.
			if (Equals(resultList.Value.OperationStatus, OperationStatus.Success))
			{
				isSuccess = Success();
			}
			else
			{
				isSuccess = Fail(); // OperationStatus.Fail - or some other condition where the task would not be successful
			}

			// Success has already copied the edited list into the snapshot; the list is then
			// replaced by the items the server returned, and the collection filter callback gets
			// the same items.
			if (isSuccess && virtualBrands != null)
			{
				homeViewModel.VirtualBrands = [.. virtualBrands];
				homeViewModel.NotifyVirtualBrandsForCollectionFilter?.Invoke([.. virtualBrands]);
			}

			return isSuccess;
		}
		else
		{
			// A failed call restores the loaded brands as well.
			return Fail();
		}

		// Success and Fail are local functions that change the same view model; both show the
		// brands list again and differ only in which list ends up current.
		bool Success()
		{
			homeViewModel.VirtualBrandsOnLoadState = homeViewModel.VirtualBrands;
			homeViewModel.HideVirtualBrands = false;

			return true;
		}

		bool Fail()
		{
			homeViewModel.VirtualBrands = homeViewModel.VirtualBrandsOnLoadState;
			homeViewModel.HideVirtualBrands = false;

			return false;
		}
	}
}
