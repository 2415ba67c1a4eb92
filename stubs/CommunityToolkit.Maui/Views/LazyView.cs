// Stand-in for CommunityToolkit.Maui: a view whose content is created only when asked for.
namespace CommunityToolkit.Maui.Views;

/// <summary>
/// Stays empty until LoadViewAsync creates its content; HasLazyViewLoaded tells whether it has.
/// </summary>
public abstract class LazyView : ContentView
{
    public bool HasLazyViewLoaded { get; protected set; }

    public abstract Task LoadViewAsync(CancellationToken token = default);
}
