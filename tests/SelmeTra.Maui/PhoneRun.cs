using System.Reflection;
using PhoneHost;

namespace Tests.SelmeTra.Maui;

/// <summary>
/// Starts an app as the phone stand-in does (its device services, its main thread), reads what the
/// phone shows once the app has settled, and stops the phone.
/// </summary>
public static class PhoneRun
{
    public static T Start<T>(Func<MauiApp> createMauiApp, Assembly appAssembly, Func<Phone, T> read)
    {
        // A fresh phone each run; the folder stays, as later tests may still reach the phone's
        // preferences through MAUI's static facades.
        var folder = Path.Combine(Path.GetTempPath(), "phonehost-tests", appAssembly.GetName().Name!);
        if (Directory.Exists(folder))
        {
            Directory.Delete(folder, true);
        }

        using var started = new ManualResetEventSlim();
        PhoneDispatcher dispatcher = null!;
        Phone phone = null!;
        Exception? error = null;
        var mainThread = new Thread(() =>
        {
            dispatcher = new PhoneDispatcher();
            DeviceServices.Install(dispatcher, folder, appAssembly);
            phone = Phone.Create(dispatcher);
            dispatcher.Dispatch(() =>
            {
                try
                {
                    phone.Start(createMauiApp);
                }
                catch (Exception e)
                {
                    error = e;
                }

                started.Set();
            });
            dispatcher.Run();
        }) { IsBackground = true };
        mainThread.Start();

        try
        {
            Assert.True(started.Wait(TimeSpan.FromMinutes(1)), "the app did not start within a minute");
            Assert.Null(error);
            dispatcher.WaitIdle(300, 10000);
            return dispatcher.Run(() => read(phone), host: true);
        }
        finally
        {
            dispatcher.Stop();
            mainThread.Join();
        }
    }
}
