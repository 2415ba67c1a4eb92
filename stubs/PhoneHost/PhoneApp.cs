// Stand-in for the phone's own part of a brand app: its trust in the API stand-in's certificate and its push notification service.
using System.Net.Http;
using System.Net.Security;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using ApiService.Core.Interfaces;
using HarmonyLib;
using Microsoft.Extensions.DependencyInjection;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui.Platforms.Android.Models;

namespace PhoneHost;

/// <summary>
/// What the phone adds to a brand's MauiProgram (each brand's program subclass calls it): the HTTP
/// handlers the app gets from its <see cref="INativeMessageHandlerProvider"/> accept the API
/// stand-in's self-signed certificate on this machine (127.0.0.1, localhost) only, and the phone's
/// push notifications go to the app's push notification handler, as Firebase's messaging service
/// hands them to it on Android.
/// </summary>
public static class PhoneApp
{
    private const string NotificationChannelId = "1";
    private const string NotificationChannelName = "App Notifications";

    private static readonly Harmony Harmony = new("PhoneHost.Certificates");
    private static readonly HashSet<MethodBase> Patched = [];
    private static readonly HashSet<string> Accepted = [];

    public static MauiAppBuilder ConfigureAppBuilder(MauiAppBuilder builder)
    {
        // The providers' assemblies may load only when the app first asks for one.
        AppDomain.CurrentDomain.AssemblyLoad += (_, e) => PatchMessageHandlerProviders(e.LoadedAssembly);
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            PatchMessageHandlerProviders(assembly);
        }

        return builder;
    }

    public static MauiApp ConfigureApp(MauiApp app)
    {
        var handler = app.Services.GetRequiredService<IPushNotificationsHandler>();
        Phone.Current!.PushDelivered += json =>
            handler.HandleReceivedPushNotification(new AndroidPushNotification(json, 0, NotificationChannelId, NotificationChannelName));
        return app;
    }

    private static void PatchMessageHandlerProviders(Assembly assembly)
    {
        if (assembly.GetName().Name != "ApiService.Core" && assembly.GetReferencedAssemblies().All(a => a.Name != "ApiService.Core"))
        {
            return;
        }

        Type?[] types;
        try
        {
            types = assembly.GetTypes();
        }
        catch (ReflectionTypeLoadException e)
        {
            types = e.Types;
        }

        foreach (var type in types.Where(t => t is { IsAbstract: false } && typeof(INativeMessageHandlerProvider).IsAssignableFrom(t)))
        {
            var method = type!.GetInterfaceMap(typeof(INativeMessageHandlerProvider)).TargetMethods.Single();
            lock (Patched)
            {
                if (Patched.Add(method))
                {
                    Harmony.Patch(method, postfix: new HarmonyMethod(typeof(PhoneApp), nameof(TrustApiServer)));
                }
            }
        }
    }

    private static void TrustApiServer(HttpMessageHandler __result)
    {
        if (__result is HttpClientHandler handler)
        {
            handler.ServerCertificateCustomValidationCallback = Validate;
        }
    }

    private static bool Validate(HttpRequestMessage request, X509Certificate2? certificate, X509Chain? chain, SslPolicyErrors errors)
    {
        if (errors == SslPolicyErrors.None)
        {
            return true;
        }

        if (request.RequestUri is not { IsLoopback: true } uri || certificate is null)
        {
            return false;
        }

        var hash = certificate.GetCertHashString(System.Security.Cryptography.HashAlgorithmName.SHA256);
        lock (Accepted)
        {
            if (Accepted.Add(hash))
            {
                Console.WriteLine($"[phone] trusts the certificate of {uri.Authority} on this machine (SHA-256 {hash})");
            }
        }

        return true;
    }
}
