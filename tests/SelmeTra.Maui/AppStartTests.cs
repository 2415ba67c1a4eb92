/*
 * Starts the SelmeTra app through PhoneRun and reads, on the phone's thread, its application
 * object and the shell's current page, expecting App and the splash page.
 */
using global::SelmeTra.Maui;
using SolbeLio.Maui.CoreModule;
using SolbeLio.Maui.CoreModule.Pages;

namespace Tests.SelmeTra.Maui;

public class AppStartTests
{
    [Fact]
    public void The_app_starts_on_the_phone_and_shows_its_shell_on_the_splash_page()
    {
        var (application, page) = PhoneRun.Start(() => new MauiProgram().CreateMauiApp(), typeof(MauiProgram).Assembly,
            phone => (phone.Application, (phone.Window?.Page as SolbeLioShell)?.CurrentPage));

        Assert.IsType<App>(application);
        Assert.IsType<SplashScreenPage>(page);
    }
}
