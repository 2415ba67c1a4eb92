/*
 * Shows an image fetched through a shared image cache service, keyed by the Uri in UrlSource.
 * Setting UrlSource starts a fire-and-forget load from the cache. Each instance also listens to
 * the cache's change stream, so a later update for the same Uri replaces the shown image. Both
 * paths end in UpdateImage, which sets Source on the main thread.
 */
using JetBrains.Annotations;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;
using NORRATEC.Extensions.Maui;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.DependencyInjection.Abstractions;

namespace NORRATEC.Mvvm.Maui.Controls;

public class NorratecImageView : Image, IDisposable
{
    private static readonly IImageCacheService ImageCacheService;
    private readonly CompositeDisposable _disposable = [];
    private bool _isDisposed;

    static NorratecImageView()
    {
        // Resolved once in the static constructor, so every instance shares one service, and it
        // must be available before the first view is created.
        ImageCacheService = MitarelServiceProvider.Get<IImageCacheService>().Guard();
    }

    public NorratecImageView()
    {
        ImageCacheService.WhenCachedImageChangedObservable
            .Where(image => image.Uri == UrlSource)
            .Subscribe(UpdateImage)
            .DisposeWith(_disposable);
    }

    /// <summary>
    ///     UrlSource Bindable Property
    /// </summary>
    public static readonly BindableProperty UrlSourceProperty = BindablePropertyExtensions
        .CreateBindableProperty<NorratecImageView, Uri>(view => view.UrlSource, propertyChanged: tuple =>
            MitarelCoreStatics.AsyncHelper.FireTaskAndForget(() => tuple.Item1.OnSourceChangedAsync(tuple.Item3)));

    public Uri UrlSource
    {
        get => (Uri)GetValue(UrlSourceProperty);
        set => SetValue(UrlSourceProperty, value);
    }

    private void UpdateImage(UrlImageModel image)
    {
        MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(() =>
        {
            // UrlSource is checked again on the main thread because it may have changed while a
            // load was in flight, and a result for an old Uri is dropped.
            if (UrlSource == image.Uri)
            {
                // A model without a file clears the image instead of keeping the previous one.
                Source = image.File is { } file ? StreamExtensions.ToStreamImageSource(file.GetDataStreamAsync) : null;
            }
        });
    }

    private async Task OnSourceChangedAsync(Uri newUri)
    {
        if (newUri is null)
        {
            // A null Uri clears the image at once without touching the cache.
            Source = default;
            return;
        }

        var file = await ImageCacheService.GetImageAsync(newUri);
        UpdateImage(new UrlImageModel(newUri, file));
    }

    protected virtual void Dispose(bool disposing)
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

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
