using NORRATEC.Maui;
using Microsoft.Extensions.Logging;
#if ANDROID
using Microsoft.Maui.Controls.Compatibility.Platform.Android;
#endif
using Microsoft.Maui.Handlers;
using StrongInject;
using SolbeLio.Maui.CoreModule.Toolbox;
using MITAREL.DependencyInjection.Abstractions.Interfaces;
using SGHandlers = Microsoft.Maui.Controls.Handlers.Items;
using MauiHandlers = Microsoft.Maui.Controls.Handlers;
using Microsoft.Maui.Platform;
using SolbeLio.Maui.CoreModule.Extensions;

namespace SolbeLio.Maui.CoreModule;

/// <summary>
/// Base program for the app; adds the app's own builder setup and platform handler tweaks on top of
/// the shared base.
/// </summary>
public abstract class SolbeLioMauiProgramBase<TMauiApp, TStrongContainer> : MauiProgramBase<TMauiApp, TStrongContainer>
    where TMauiApp : Microsoft.Maui.Controls.Application
    where TStrongContainer : class, IDisposable, IContainer<IMitarelServiceContainer>, new()
{
    protected override MauiAppBuilder ConfigureAppBuilder(MauiAppBuilder builder)
    {
        return base.ConfigureAppBuilder(builder).InitializeSolbeLio();
    }

    protected override MauiApp ConfigureApp(MauiApp app)
    {
        // Appended mapping runs for every Button handler, so all buttons render their text as
        // written and without the platform default padding.
        ButtonHandler.Mapper.AppendToMapping(nameof(ConfigureApp), (handler, _) =>
        {
#if ANDROID
            handler.PlatformView.SetAllCaps(false);
            handler.PlatformView.SetPadding(0, 0, 0, 0);
#endif
        });

        // Every Entry gets a cursor tinted with the brand color; TextCursorDrawable can be null,
        // so the tint is skipped then.
        EntryHandler.Mapper.AppendToMapping(nameof(ConfigureApp), (handler, view) =>
        {
#if ANDROID
            handler.PlatformView.TextCursorDrawable?.SetTint(Toolbox.Colors.BrandPrimary.ToAndroid());
            handler.PlatformView.UpdateReturnType(view);
#endif
        });

        // Mappers are appended before the base call so they are in place before any handler is
        // created.
        return base.ConfigureApp(app);
    }
}
