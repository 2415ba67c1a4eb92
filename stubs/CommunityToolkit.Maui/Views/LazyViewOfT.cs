// Stand-in for CommunityToolkit.Maui: the lazy view that creates a TView.
namespace CommunityToolkit.Maui.Views;

/// <summary>
/// Creates a TView as its content on the first load; the content inherits this view's binding
/// context. Later loads keep the content already made.
/// </summary>
public class LazyView<TView> : LazyView where TView : View, new()
{
    public override Task LoadViewAsync(CancellationToken token = default)
    {
        token.ThrowIfCancellationRequested();

        if (!HasLazyViewLoaded)
        {
            Content = new TView();
            HasLazyViewLoaded = true;
        }

        return Task.CompletedTask;
    }
}
