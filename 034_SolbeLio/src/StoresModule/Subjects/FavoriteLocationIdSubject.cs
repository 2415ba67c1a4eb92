using System.Reactive.Disposables;
using SolbeLio.CoreModule.Models;
using SolbeLio.CoreModule.Subjects;
using MITAREL.Core.Abstractions.Subjects;

namespace SolbeLio.StoresModule.Subjects;

public sealed partial class FavoriteLocationIdSubject : MitarelBehaviorSubject<int?>
{
    private readonly IDisposable _memberChangedDisposable;
    private bool _isDisposed;

    private IDisposable? _memberFavouriteLocationIdChangedDisposable;

    public FavoriteLocationIdSubject(SolbeLioMemberSubject memberSubject) : base(default)
    {
        _memberChangedDisposable = memberSubject.Subscribe(OnMemberChanged);
    }

    /// <summary>
    /// Releases the member subscription and any per-member favourite subscription before the base
    /// subject, once only.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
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
