/*
 * Loads images for Image controls through an image cache service and keeps each control's source
 * in step with later updates to the cached file. Setting the ImageUrl attached property clears the
 * image, registers the control under the URL's string in a shared map, and starts an asynchronous
 * fetch from the cache service. When the service reports a changed cached file, the same map is
 * used to replace the source of every control still registered under that URL, on the main thread.
 * The Loaded and Unloaded events add the control to the map and remove it, so an unloaded control
 * gets no updates until it loads again.
 */
using System.Collections.Concurrent;
using NORRATEC.Extensions.Maui;
using NORRATEC.Interfaces.Models;
using MITAREL.Agnostics.Collections.Concurrent;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Maui.Extensions;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Logging;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Abstractions.Interfaces;
using MITAREL.DependencyInjection.Abstractions;
using MITAREL.PersistentStorage.Abstractions;

namespace NORRATEC.Mvvm.Maui.AttachedProperties;

/// <summary>
/// Provides a mechanism to cache images on a non volative memory for control like <see cref="Image">Image</see>
/// </summary>
public static class ImageCacheAttachedProperty
{
    /// <summary>
    /// Represents the ImageUrl property.
    /// </summary>
    public static readonly BindableProperty ImageUrlProperty = BindablePropertyExtensions
        .CreateAttachedProperty<object?>(nameof(ImageUrlProperty).Replace("Property", string.Empty),
            typeof(ImageCacheAttachedProperty),
            propertyChanged: b => OnImageUrlChanged(b.View, b.NewValue));

    /// <summary>
    /// Built when the class is first used. It resolves the service and subscribes to the service's
    /// changed-image stream before any property change is handled.
    /// </summary>
    private static IImageCacheService ImageCacheService { get; } = InitializeImageCacheService();
    /// <summary>
    /// Maps the string form of a URL to the controls currently showing it. RemoveBindable removes
    /// keys that have no controls left.
    /// </summary>
    private static readonly ConcurrentDictionary<string, ConcurrentList<BindableObject>> ImagesToBindables = new();
    private static readonly IAsyncHelper AsyncHelper = MitarelCoreStatics.AsyncHelper;

    /// <summary>
    /// This method gets the value for the attached property ImageUrlProperty for a specific BindableObject
    /// </summary>
    /// <param name="view">The BindableObject instance</param>
    /// <returns>The value </returns>
    public static object? GetImageUrl(BindableObject view)
    {
        return view.GetValue(ImageUrlProperty);
    }

    /// <summary>
    /// This method sets the value for the attached property ImageUrlProperty for a specific BindableObject
    /// </summary>
    /// <param name="view">The BindableObject instance</param>
    /// <param name="value">The new value</param>
    public static void SetImageUrl(BindableObject view, object? value)
    {
        view.SetValue(ImageUrlProperty, value);
    }

    private static void OnImageUrlChanged(BindableObject bindable, object? value)
    {
        try
        {
            if (bindable is Image image)
            {
                // Clearing the source first stops the old image from showing while the new one
                // loads.
                image.Source = null;
                // Each handler is unsubscribed before it is subscribed, so it stays attached once
                // even though this runs on every URL change.
                image.Loaded -= OnBindableLoaded;
                image.Loaded += OnBindableLoaded;
                image.Unloaded -= OnBindableUnloaded;
                image.Unloaded += OnBindableUnloaded;
            }

            // The control is dropped from whatever URL it was registered under, so updates for the
            // old URL no longer reach it.
            RemoveBindable(bindable);

            // A null value resets the source asynchronously and leaves the control unregistered.
            if (value == null)
            {
                AsyncHelper.FireTaskAndForget(() => ResetImageAsync(bindable), AsyncMode.AwaitedOnCurrentThread,
                    nameof(OnImageUrlChanged));
                return;
            }

            // Only Uri values are handled. Any other type, such as a string, throws here and is
            // logged by the catch below.
            if (value is not Uri imageUrl)
            {
                throw new ArgumentException($"{value.GetType().FullName!} in {bindable.GetParentTreeString()}{Environment.NewLine}is not handled");
            }

            // The control is registered before the fetch, so a cache change that arrives while the
            // fetch is running also reaches it.
            AddBindable(bindable, imageUrl);

            AsyncHelper.FireTaskAndForget(() => GetImageAsync(bindable, imageUrl),
                AsyncMode.AwaitedOnCurrentThread, nameof(OnImageUrlChanged));
        }
        catch (Exception ex)
        {
            // The exception is logged along with the GetParentTreeString text for the control and
            // is not rethrown.
            MitarelStaticLogger.Error(ex, bindable.GetParentTreeString());
        }
    }

    private static void AddBindable(BindableObject bindable, Uri imageUrl)
    {
        // The first control for a URL creates a new list. Later controls are appended only if they
        // are not already in it, so repeated Loaded events do not duplicate entries.
        ImagesToBindables.AddOrUpdate(imageUrl.ToString(), new ConcurrentList<BindableObject>
        {
            bindable
        }, (_, bindables) =>
        {
            if (!bindables.Contains(bindable))
            {
                bindables.Add(bindable);
            }

            return bindables;
        });
    }

    private static void RemoveBindable(BindableObject bindable)
    {
        // Every entry is scanned, because the control's current URL is not known here. Entries
        // left empty are removed.
        foreach (var pair in ImagesToBindables)
        {
            pair.Value.Remove(bindable);
            if (pair.Value.Count == 0)
            {
                ImagesToBindables.TryRemove(pair);
            }
        }
    }

    private static void OnBindableLoaded(object? sender, EventArgs e)
    {
        // A control is registered again on load only when its current value is a Uri. Null and
        // other values are ignored.
        if (sender is BindableObject bindable && GetImageUrl(bindable) is Uri imageUrl)
        {
            AddBindable(bindable, imageUrl);
        }
    }

    private static void OnBindableUnloaded(object? sender, EventArgs e)
    {
        if (sender is BindableObject bindable)
        {
            RemoveBindable(bindable);
        }
    }

    private static async Task GetImageAsync(BindableObject bindable, Uri imageUri)
    {
        IMitarelCachedFile? file = await ImageCacheService.GetImageAsync(imageUri);

        // A null result means there is nothing to show yet. The control keeps its cleared source
        // until a change notification for the URL arrives.
        if (file is null)
        {
            return;
        }

        await HandleImageAsync(bindable, imageUri, file);
    }

    private static IImageCacheService InitializeImageCacheService()
    {
        IImageCacheService imageCacheService = MitarelServiceProvider.Get<IImageCacheService>()
            .Guard(nameof(imageCacheService));
        // Each notification starts a fire-and-forget task rather than updating controls inside the
        // subscription callback.
        imageCacheService.WhenCachedImageChangedObservable.Subscribe(image =>
        {
            AsyncHelper.FireTaskAndForget(() => OnCachedImageChangedAsync(image.Uri, image.File),
                AsyncMode.AwaitedOnNewThread, nameof(InitializeImageCacheService));
        });

        return imageCacheService;
    }

    private static async Task OnCachedImageChangedAsync(Uri? imageUri, IMitarelCachedFile? cachedFile)
    {
        if (imageUri is null || cachedFile is null || !ImagesToBindables.TryGetValue(imageUri.ToString(), out var bindables))
        {
            return;
        }

        // The list is copied first, so controls added or removed during the updates do not affect
        // this pass. All updates are awaited together.
        await Task.WhenAll(bindables.ToList().Select(bindable => HandleImageAsync(bindable, imageUri, cachedFile)).ToList());
    }

    private static async Task HandleImageAsync(BindableObject bindable, Uri? imageUri, IMitarelCachedFile? cachedFile)
    {
        if (imageUri is null)
        {
            return;
        }

        try
        {
            if (bindable is Image image)
            {
                // The update is skipped if the control's URL has changed since the request. This
                // stops a late result for an older URL from replacing a newer image.
                if (((Uri)GetImageUrl(bindable)!).ToString() != imageUri.ToString())
                {
                    return;
                }

                if (cachedFile is null)
                {
                    return;
                }

                // The source is set on the main thread. FromStream receives the OpenRead method,
                // so the file is opened when the image reads it, not here.
                await AsyncHelper.ExecuteDeferredTaskOnMainThreadAsync(() => image.Source = ImageSource.FromStream(cachedFile.OpenRead));
                return;
            }

            throw new InvalidOperationException(bindable.GetType().FullName + " is not handled");
        }
        catch (Exception ex)
        {
            MitarelStaticLogger.Error(ex, bindable.GetParentTreeString());
            // After a failure the control is unregistered from this URL, so later change
            // notifications skip it.
            if (ImagesToBindables.TryGetValue(imageUri.ToString(), out var bindables))
            {
                bindables.Remove(bindable);
            }
        }
    }

    /// <summary>
    /// Clears the source on the main thread for Image controls. Any other type is logged as not
    /// handled.
    /// </summary>
    private static async Task ResetImageAsync(BindableObject bindable)
    {
        try
        {
            if (bindable is Image image)
            {
                await AsyncHelper.ExecuteDeferredTaskOnMainThreadAsync(() => image.Source = null);
                return;
            }

            throw new InvalidOperationException(bindable.GetType().FullName + " is not handled");
        }
        catch (Exception ex)
        {
            MitarelStaticLogger.Error(ex, bindable.GetParentTreeString());
        }
    }
}
