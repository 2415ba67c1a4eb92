/*
 * Watches the promotions subject and handles each promotion that lacks a list image URL or a
 * details image URL. It asks the image service for their images and then replaces their cached
 * entries. Each update runs as a task with a cancellation token, and a cancelled update stops
 * before it touches the cache.
 */
using NORRATEC.Services.Abstractions;
using CompositeDisposable = System.Reactive.Disposables.CompositeDisposable;
using SolbeLio.CoreModule.Cache;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Subjects;
using SolbeLio.OrderingModule.Models;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Extensions;
using MITAREL.PersistentStorage.Abstractions;

namespace SolbeLio.CoreModule.BackgroundManagers;

public sealed class PromotionsBackgroundManager : BackgroundWorkerBase, IDisposable
{
    private readonly CompositeDisposable _disposable;
    private readonly SolbeLioPromotionsSubject _solbeLioPromotionsSubject;
    private readonly ICacheService _cacheService;
    private readonly ISolbeLioImageService _solbeLioImageService;
    private bool _isDisposed;

    public PromotionsBackgroundManager(
        SolbeLioPromotionsSubject solbeLioPromotionsSubject,
        ICacheService cacheService,
        ISolbeLioImageService solbeLioImageService)
    {
        _solbeLioPromotionsSubject = solbeLioPromotionsSubject;
        _cacheService = cacheService;
        _solbeLioImageService = solbeLioImageService;
        _disposable = new CompositeDisposable();
    }

    /// <summary>
    /// SubscribeTask supplies the token passed to the handler, and the subscription is released on
    /// Dispose.
    /// </summary>
    protected override void OnRun() => _solbeLioPromotionsSubject.SubscribeTask(OnPromotionsChangedAsync).DisposeWith(_disposable);

    private async Task OnPromotionsChangedAsync(IReadOnlyCollection<SolbeLioPromotion> promotions, CancellationToken cancellationToken)
    {
        if (promotions.IsNullOrEmpty())
        {
            return;
        }

        // A promotion is refetched when either URL is null, e.g. for Ids 1, 2 and 3 where only 2
        // lacks a details URL, only 2 is refetched.
        var promotionsWithoutImages = promotions.Where(promotion => promotion.ListImage.Url is null || promotion.DetailsImage.Url is null).ToList();
        await _solbeLioImageService.GetPromotionsImagesAsync(promotionsWithoutImages, cancellationToken);
        // Returning here leaves the cache as it was when the update was cancelled.
        if (cancellationToken.IsCancellationRequested)
        {
            return;
        }

        HashSet<int> promotionsWithoutImagesIds = promotionsWithoutImages.Select(promotion => promotion.Id).ToHashSet();
        // Deleting by Id before adding keeps one cached entry per promotion. The hash set makes
        // each Contains check a hash lookup.
        _cacheService.Delete<CacheableSolbeLioPromotion>(cachedPromotion => promotionsWithoutImagesIds.Contains(cachedPromotion.Id));
        // Caches the same objects that were passed to the image service, after that call has
        // finished.
        _cacheService.Add(promotionsWithoutImages.Select(promotion => new CacheableSolbeLioPromotion(promotion)));
    }

    private void Dispose(bool disposing)
    {
        if (_isDisposed)
        {
            return;
        }

        if (disposing)
        {
            _disposable.Dispose();
        }

        _isDisposed = true;
    }

    public void Dispose() => Dispose(disposing: true);
}
