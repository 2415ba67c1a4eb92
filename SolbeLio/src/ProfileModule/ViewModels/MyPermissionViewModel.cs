/*
 * Keeps a promotional-consent toggle in two-way sync with the current member. Each non-null member
 * from the subject sets the toggle and becomes the one whose ReceivePromoAllowed changes are
 * watched. A user change to the toggle is sent to the member service only when it differs from the
 * member's stored value.
 */
using System;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Extensions;

namespace SolbeLio.ProfileModule.ViewModels;

public sealed class MyPermissionViewModel : NorratecPopupViewModelBase, IDisposable
{
    private readonly IDisposable _memberChangedSubscription;
    private readonly ISolbeLioMemberService _solbeLioMemberService;

    private bool _isDisposed;

    private IDisposable? _memberPropertyChangedSubscription;
    private SolbeLioMember? _member;
    private bool _receivePromoAllowed;

    public bool ReceivePromoAllowed
    {
        get => _receivePromoAllowed;
        set => SetProperty(ref _receivePromoAllowed, value, UpdateReceivePromoAllowed);
    }

    public MyPermissionViewModel(
        IAppNavigationService navigationService,
        IPopupService popupService,
        SolbeLioMemberSubject memberSubject,
        ISolbeLioMemberService solbeLioMemberService) : base(navigationService, popupService)
    {
        _solbeLioMemberService = solbeLioMemberService;
        _memberChangedSubscription = memberSubject.Subscribe(member =>
        {
            // A null member is ignored, so the previous member and its subscription stay active.
            if (member is null)
                return;

            _member = member;
            ReceivePromoAllowed = member.ReceivePromoAllowed;
            // The previous member's subscription is dropped, so only the latest member drives the
            // toggle.
            _memberPropertyChangedSubscription?.Dispose();
            _memberPropertyChangedSubscription = member
                .GetPropertyChangedObservable(nameof(SolbeLioMember.ReceivePromoAllowed))
                .Subscribe(_ => ReceivePromoAllowed = member.ReceivePromoAllowed);
        });
    }

    private void UpdateReceivePromoAllowed()
    {
        // This check stops member-originated values from being echoed back. Example: the member
        // changes from false to true, the toggle is set to true, the values match, and no call is
        // made. A user switching the toggle to false while the member is still true does trigger
        // an update. The null-forgiving operator assumes a member arrived before the user touched
        // the toggle.
        if (ReceivePromoAllowed == _member!.ReceivePromoAllowed)
            return;

        // The setter is not blocked by the update, and the result of
        // UpdateReceivePromoAllowedAsync is not observed here.
        MitarelCoreStatics.AsyncHelper.FireTaskAndForget(() =>
            _solbeLioMemberService.UpdateReceivePromoAllowedAsync(ReceivePromoAllowed, _cancellationToken));
    }

    private void Dispose(bool disposing)
    {
        if (_isDisposed) return;

        if (disposing)
        {
            _memberChangedSubscription.Dispose();
            _memberPropertyChangedSubscription?.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose()
    {
        Dispose(disposing: true);
    }
}
