/*
 * Serves loyalty-app content to the SolbeLio client. Introduction pages and contact-form entries
 * go through ILoyaltyAppService. Virtual brands and contact reasons are handed straight to their
 * assignment objects along with the caller's token and forceRefresh flag. Introduction pages are
 * requested as active content, sorted by display index, paired with bundled onboarding animations
 * and passed to the image service before they are returned. Both calls that reach the loyalty API
 * run inside the base class's SecureRunAsync, with an empty list or false as the fallback value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using ApiService.Interfaces;
using SolbeLio.CoreModule.Assignments;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Toolbox;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Extensions;
using MITAREL.Common.Abstractions.Interfaces;

namespace SolbeLio.CoreModule.Services;

public class SolbeLioLoyaltyAppService : BaseService, ISolbeLioLoyaltyAppService
{
	private readonly VirtualBrandAssignment _virtualBrandAssignment;
	private readonly ILoyaltyAppService _loyaltyAppService;
	private readonly ContactReasonsAssignment _contactReasonsAssignment;
	private readonly ISolbeLioImageService _solbeLioImageService;

	public SolbeLioLoyaltyAppService(IMitarelLogger logger,
		IMitarelInternetConnectionHelper internetConnectionHelper,
		IRequestHandler requestHandler,
		VirtualBrandAssignment virtualBrandAssignment,
		ILoyaltyAppService loyaltyAppService,
		ContactReasonsAssignment contactReasonsAssignment,
		ISolbeLioImageService solbeLioImageService)
		: base(logger, internetConnectionHelper, requestHandler)
	{
		_virtualBrandAssignment = virtualBrandAssignment;
		_loyaltyAppService = loyaltyAppService;
		_contactReasonsAssignment = contactReasonsAssignment;
		_solbeLioImageService = solbeLioImageService;
	}

	public async Task<IReadOnlyCollection<SolbeLioIntroductionPage>> GetIntroductionPagesAsync(System.Threading.CancellationToken cancellationToken)
		=> await SecureRunAsync(() => InternalGetIntroductionPagesAsync(cancellationToken), Enumerable.Empty<SolbeLioIntroductionPage>().ToReadOnlyList());

	/// <summary>
	/// Each data set is offered both as an observable and as a task. forceRefresh defaults to false
	/// and is passed on unchanged.
	/// </summary>
	public IObservable<IReadOnlyCollection<SolbeLioVirtualBrand>> GetVirtualBrands(System.Threading.CancellationToken cancellationToken, bool forceRefresh = false)
		=> _virtualBrandAssignment.GetVirtualBrands(cancellationToken, forceRefresh);

	public async Task<IReadOnlyCollection<SolbeLioVirtualBrand>> GetVirtualBrandsAsync(System.Threading.CancellationToken cancellationToken, bool forceRefresh = false)
		=> await _virtualBrandAssignment.GetVirtualBrandsAsync(cancellationToken, forceRefresh);

	public IObservable<IReadOnlyList<SolbeLioContactFormReasonModel>> ObserveContactReasons(System.Threading.CancellationToken cancellationToken, bool forceRefresh = false)
		=> _contactReasonsAssignment.ObserveContactReasons(cancellationToken, forceRefresh);

	public async Task<IReadOnlyList<SolbeLioContactFormReasonModel>> GetContactReasonsAsync(System.Threading.CancellationToken cancellationToken, bool forceRefresh = false)
		=> await _contactReasonsAssignment.GetContactReasonsAsync(cancellationToken, forceRefresh);

	public async Task<bool> AddContactFormEntryAsync(ContactFormEntryModel contactFormEntryModel)
		=> await SecureRunAsync(() => InternalAddContactFormEntryAsync(contactFormEntryModel), false);

	private async Task<IReadOnlyCollection<SolbeLioIntroductionPage>> InternalGetIntroductionPagesAsync(System.Threading.CancellationToken cancellationToken)
	{
		ServiceResult<ApiService.Core.DTO.PaginatedList<LoyaltyAppIntroductionPageModel>> serviceResult = await _loyaltyAppService.GetIntroductionPagesAsync(cancellationToken, LoyaltyAppContentStatusType.Active);

		// A cancelled token, a failed call, or a null or empty item list all lead to an empty
		// read-only list instead of an attempt to build pages.
		if (cancellationToken.IsCancellationRequested || !serviceResult.IsSuccess || serviceResult.Response.Items.IsNullOrEmpty())
		{
			return new List<SolbeLioIntroductionPage>().AsReadOnly();
		}

		// There are only four animations, and Zip stops at the shorter sequence. Six API pages
		// therefore give four introduction pages, while two pages give two and leave Onboarding3
		// and Onboarding4 unused.
		var animations = new List<string> { AnimationPaths.Onboarding1, AnimationPaths.Onboarding2, AnimationPaths.Onboarding3, AnimationPaths.Onboarding4 };

		// Sorting by DisplayIndex before zipping decides which animation each page gets: the
		// lowest index pairs with Onboarding1, the next with Onboarding2, and so on.
		IReadOnlyList<SolbeLioIntroductionPage> introductionPages = serviceResult
			.Response
			.Items
			.OrderBy((LoyaltyAppIntroductionPageModel introductionPage) => introductionPage.DisplayIndex)
			.Zip(animations, (introductionPageItem, animation) => new SolbeLioIntroductionPage(introductionPageItem, animation))
			.ToReadOnlyList();

		// The image service receives the finished list and is awaited before the list is returned.
		await _solbeLioImageService.GetIntroductionPagesImagesAsync(introductionPages, cancellationToken);

		return introductionPages;
	}

	private async Task<bool> InternalAddContactFormEntryAsync(ContactFormEntryModel contactFormEntryModel)
	{
		PostRequestInfo<bool> contactFormEntryRequestInfo = _loyaltyAppService.GetAddContactFormEntryRequestInfo(contactFormEntryModel);
		// The request goes through the base class's SendRequestAsync. The result is true only when
		// the call succeeds and also answers true, so a successful call that answers false still
		// gives false.
		ServiceResult<bool> serviceResult = await SendRequestAsync(contactFormEntryRequestInfo);

		return serviceResult.IsSuccess && serviceResult.Response;
	}
}
