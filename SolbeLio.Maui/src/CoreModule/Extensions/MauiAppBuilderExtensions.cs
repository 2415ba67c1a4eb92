using CommunityToolkit.Maui;
#if ANDROID
using Microsoft.Maui.Controls.Compatibility.Hosting;
#endif
using Microsoft.Maui.Controls.Hosting;
#if ANDROID
using SolbeLio.Maui.MauiHandlers;
#endif
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using ZXing.Net.Maui.Controls;
using SolbeLio.Maui.StoresModule.Components;
#if ANDROID
using SolbeLio.Maui.Renderers;
#endif
using SolbeLio.Maui.CommonModule.Components;
using System.Runtime.CompilerServices;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using Mopups.Hosting;
using Syncfusion.Maui.Core.Hosting;
using SkiaSharp.Views.Maui.Controls.Hosting;

namespace SolbeLio.Maui.CoreModule.Extensions;

public static class MauiAppBuilderExtensions
{
    /// <summary>
    /// Registers the app's handlers, then the library hosts, Maps, the barcode reader, Skia,
    /// Syncfusion and the icon font. Call it once on the builder.
    /// </summary>
    public static MauiAppBuilder InitializeSolbeLio(
        this MauiAppBuilder mauiAppBuilder)
    {
        return mauiAppBuilder
            .ConfigureHandlers()
#if ANDROID
            .UseMauiCompatibility()
#endif
            .UseMauiMaps()
            .ConfigureMopups()
            .UseBarcodeReader()
            .UseSkiaSharp()
           .ConfigureSyncfusionCore()
            .ConfigureFonts(fonts => fonts.AddFont("taskicon.ttf", "TaskIcon"));
    }

    /// <summary>
    /// Replaces the default handlers for the standard controls app-wide, so every Entry, Label,
    /// Picker and similar control uses the custom versions.
    /// </summary>
    private static MauiAppBuilder ConfigureHandlers(
        this MauiAppBuilder mauiAppBuilder)
    {
        return mauiAppBuilder.ConfigureMauiHandlers(handlers =>
        {
#if ANDROID
            handlers.AddHandler<Entry, CustomEntryHandler>();
            handlers.AddHandler<DatePicker, CustomDatePickerHandler>();
            handlers.AddHandler<Editor, CustomEditorHandler>();
            handlers.AddHandler<Picker, CustomPickerHandler>();
            handlers.AddHandler<CustomMap, CustomMapHandler>();
            // The shell is registered with a renderer through the compatibility layer. This
            // depends on UseMauiCompatibility being in the chain.
            handlers.AddHandler<SolbeLioShell, SolbeLioShellRenderer>();
            handlers.AddHandler<CustomCollectionView, CustomCollectionViewHandler>();
            handlers.AddHandler<Label, CustomLabelHandler>();
            // The handler is qualified by namespace so it is not confused with a type of the same
            // name in the imported namespaces.
            handlers.AddHandler<DynamicLinesLabel, MauiHandlers.DynamicLinesLabelHandler>();
#endif
        });
    }
}
