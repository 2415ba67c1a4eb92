/*
 * Publishes the favourite location ID of whichever member SolbeLioMemberSubject currently holds,
 * starting from null. Member changes arrive through OnMemberChanged, which swaps a per-member
 * property-change subscription. Both subscriptions are released in Dispose.
 */
using System.Reactive.Disposables;
using MITAREL.Core.Extensions;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.StoresModule.Subjects;

public sealed partial class FavoriteLocationIdSubject : MitarelBehaviorSubject<int?>
{
    private readonly IDisposable _memberChangedDisposable;
    private bool _isDisposed;

    /// <summary>
    /// Replaced on every member change, and null while no member is set.
    /// </summary>
    private IDisposable? _memberFavouriteLocationIdChangedDisposable;

    public FavoriteLocationIdSubject(SolbeLioMemberSubject memberSubject) : base(default)
    {
        _memberChangedDisposable = memberSubject.Subscribe(OnMemberChanged);
    }

    /// <summary>
    /// Follows the signed-in member's favourite location: the new member's value is pushed at once
    /// and again whenever it changes; no member means no favourite.
    /// </summary>
    private void OnMemberChanged(SolbeLioMember? member)
    {
        // The old member's subscription is dropped first, so later edits to a previous member
        // cannot overwrite the new member's value.
        _memberFavouriteLocationIdChangedDisposable?.Dispose();
        _memberFavouriteLocationIdChangedDisposable = member?
            .GetPropertyChangedObservable(nameof(SolbeLioMember.FavouriteLocationId))
            .Subscribe(_ => OnNext(member.FavouriteLocationId));

        OnNext(member?.FavouriteLocationId);
    }

    protected override void Dispose(bool disposing)
    {
        // Repeated Dispose calls return here, so the subscriptions and the base subject are
        // released only once.
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _memberChangedDisposable.Dispose();
            _memberFavouriteLocationIdChangedDisposable?.Dispose();
        }

        _isDisposed = true;

        base.Dispose(disposing);
    }
}
