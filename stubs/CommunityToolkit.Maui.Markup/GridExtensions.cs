// Stand-in for CommunityToolkit.Maui.Markup: fluent Grid placement.
namespace CommunityToolkit.Maui.Markup;

public static class GridExtensions
{
    public static TBindable Row<TBindable>(this TBindable bindable, int row) where TBindable : BindableObject
    {
        Grid.SetRow(bindable, row);
        return bindable;
    }
}
