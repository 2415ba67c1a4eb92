/*
 * Startup configuration for the MAUI app: the base program class is parameterised with App and
 * AllaNorAppModule, and this override runs the base builder setup first and then adds the brand
 * fonts to the builder it returns.
 */
using SelmeTra.Maui;
using SelmeTra.Maui.Configurations;
using NORRATEC.Interfaces;
using NORRATEC.Maui;
using NORRATEC.Mvvm.Interfaces;
using System.Diagnostics.CodeAnalysis;
using SolbeLio.CoreModule.Toolbox;
using MITAREL.Agnostics.Abstractions.Interfaces;
using SelmeTra.Maui.BrandSpecificObjects;
using SolbeLio.Maui.CoreModule;

namespace SelmeTra.Maui;

[SuppressMessage("Minor Code Smell", "S1133:Deprecated code should be removed", Justification = "These are meant to be deleted in 4.0.0, but they are also used by external clients")]
public class MauiProgram : SolbeLioMauiProgramBase<App, AllaNorAppModule>
{
    protected override MauiAppBuilder ConfigureAppBuilder(MauiAppBuilder builder)
    {
        return
            base.ConfigureAppBuilder(builder)
                .ConfigureFonts(fonts =>
                {
                    // The second argument is the alias that styles and XAML use as FontFamily, so
                    // renaming it breaks every reference to that font.
                    fonts.AddFont("BowlbyOne-Regular.ttf", "FontPrimary");
                    fonts.AddFont("Roboto-Regular.ttf", "FontSecondary");
                    fonts.AddFont("Roboto-Bold.ttf", "FontSecondaryAlt");
                });
    }
}
