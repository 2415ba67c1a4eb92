/*
 * Tracks open popups so that the same popup type is not shown twice with an equal parameter.
 * ShouldShowPopupAsync is serialized by a one-slot semaphore and has three outcomes: it rejects a
 * duplicate, returns a null PopupInfo for types that allow parallel instances (these are never
 * tracked), or records a new PopupInfo. The caller later fills in that PopupInfo with its page.
 * OnPopupPushed and OnPopupPopped publish navigation flow events, and the pop also removes the
 * tracked entry whose page matches by reference.
 */
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using System.Reflection;
using NORRATEC.Services.Helpers;
using System.Linq;
using NORRATEC.Mvvm.BaseObjects;
using MITAREL.Agnostics.Abstractions.Flow;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Agnostics.Collections.Concurrent;
using MITAREL.Agnostics.Extensions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;

namespace NORRATEC.Services.Maui.Helpers;

public class PopupSemaphoresProvider
{
    private readonly IMitarelLogger _logger;
    private readonly INavigationFlowSubject _navigationFlowSubject;
    private readonly IAsyncHelper _asyncHelper;
    private readonly ConcurrentList<PopupInfo> _popupInfos;
    private readonly SemaphoreSlim _semaphore;

    public PopupSemaphoresProvider(IMitarelLogger logger, INavigationFlowSubject navigationFlowSubject, IAsyncHelper asyncHelper)
    {
        _logger = logger;
        _navigationFlowSubject = navigationFlowSubject;
        _asyncHelper = asyncHelper;
        _popupInfos = new ConcurrentList<PopupInfo>();
        _semaphore = new SemaphoreSlim(1, 1);
    }

    public void ClearPopupReference(PopupInfo popupInfo)
    {
        _popupInfos.Remove(popupInfo);
    }

    public async Task<Result<PopupInfo, Error>> ShouldShowPopupAsync<T>(Type popupType, T initializeParameter)
    {
        try
        {
            await _semaphore.WaitAsync();

            // Types marked with MultipleParallelInstancesAttribute get a null PopupInfo instead of
            // a tracked entry, so they are neither compared nor recorded.
            if (popupType.GetCustomAttributes(true).OfType<MultipleParallelInstancesAttribute>().Any())
            {
                return (PopupInfo?)null;
            }

            PopupInfo newPopupInfo = new(initializeParameter!);

            // Only the first tracked popup of the same type is compared, and parameters match
            // through Equals. For example, two init parameters of "a" and "a" count as the same
            // popup, and the request fails.
            var sameTypePopup = _popupInfos.FirstOrDefault(info => info.PopupPage!.GetType() == popupType);

            if (sameTypePopup != null && sameTypePopup.InitParameter.Equals(newPopupInfo.InitParameter))
            {
                _logger.Information($"There is already shown matching popup page {popupType.FullName}");

                return Result<PopupInfo, Error>.Failure;
            }

            // The entry is stored before its page exists. The caller assigns PopupPage afterwards,
            // and the removal on pop finds the entry by that page reference.
            _popupInfos.Add(newPopupInfo);

            return newPopupInfo;
        }
        catch (Exception e)
        {
            _logger.Error(e);

            return Result<PopupInfo, Error>.Failure;
        }
        finally
        {
            // Runs on early returns and exceptions alike, so a failed check never leaves the
            // semaphore held.
            _semaphore.SafeRelease();
        }
    }

    public void OnPopupPushed<TPopup>(TPopup popupPage)
        where TPopup : NorratecPopupPageBase
    {
        _navigationFlowSubject.OnNext(new(popupPage.GetType(), NavigationFlow.Push));

        var viewModel = popupPage.BindingContext as ViewModelCommonBase;

        if (viewModel != null)
        {
            // Started without awaiting, so the push returns before the view model finishes its
            // navigation work.
            _asyncHelper.FireTaskAndForget(() => viewModel.OnNavigatedAsync());
        }
    }

    public void OnPopupPopped<TPopup>(TPopup popupPage)
        where TPopup : NorratecPopupPageBase
    {
        _navigationFlowSubject.OnNext(new(popupPage.GetType(), NavigationFlow.Pop));

        ClearPopupReference(popupPage);
    }

    private void ClearPopupReference<TPopup>(TPopup popupPage)
        where TPopup : NorratecPopupPageBase
    {
        // Matches by page reference. A page with no tracked entry leaves the list unchanged.
        var popupInfo = _popupInfos.FirstOrDefault(info => popupPage == info.PopupPage);

        if (popupInfo == null)
        {
            return;
        }

        _popupInfos.Remove(popupInfo);
    }
}
