// Stand-in for CommunityToolkit.Maui.Markup: fluent alignment and margins.
namespace CommunityToolkit.Maui.Markup;

public static class LayoutExtensions
{
    public static TView CenterHorizontal<TView>(this TView view) where TView : View
    {
        view.HorizontalOptions = LayoutOptions.Center;
        return view;
    }

    public static TView CenterVertical<TView>(this TView view) where TView : View
    {
        view.VerticalOptions = LayoutOptions.Center;
        return view;
    }

    public static TView Margin<TView>(this TView view, double horizontalSize, double verticalSize) where TView : View
    {
        view.Margin = new Thickness(horizontalSize, verticalSize);
        return view;
    }

    public static TView Margin<TView>(this TView view, double left, double top, double right, double bottom) where TView : View
    {
        view.Margin = new Thickness(left, top, right, bottom);
        return view;
    }
}
