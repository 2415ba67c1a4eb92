// Stand-in for the phone's popup layer: reads the popups shown on top of the page (Mopups).
using System.Collections;
using System.Reflection;

namespace PhoneHost;

/// <summary>The popups shown on top of the page, bottom first.</summary>
public interface IPopupSource
{
    IReadOnlyList<Page> Stack { get; }

    Task PopAsync();
}

/// <summary>
/// Mopups' <c>MopupService.Instance.PopupStack</c> and <c>PopAsync</c>, read by name, so the
/// host does not reference the Mopups assembly; no popups while the app has not loaded it.
/// </summary>
public sealed class MopupsPopupSource : IPopupSource
{
    private static object? Service =>
        AppDomain.CurrentDomain.GetAssemblies()
            .Select(a => a.GetType("Mopups.Services.MopupService"))
            .FirstOrDefault(t => t is not null)
            ?.GetProperty("Instance", BindingFlags.Public | BindingFlags.Static)
            ?.GetValue(null);

    public IReadOnlyList<Page> Stack =>
        Service?.GetType().GetProperty("PopupStack")?.GetValue(Service) is IEnumerable stack
            ? stack.OfType<Page>().ToList()
            : [];

    public Task PopAsync()
    {
        var service = Service;
        var pop = service?.GetType().GetMethods().FirstOrDefault(m => m.Name == "PopAsync" && m.GetParameters().All(p => p.HasDefaultValue));
        return pop?.Invoke(service, pop.GetParameters().Select(p => p.DefaultValue).ToArray()) as Task ?? Task.CompletedTask;
    }
}
