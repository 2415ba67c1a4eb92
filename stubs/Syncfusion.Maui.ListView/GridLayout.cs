// Stand-in for Syncfusion.Maui.ListView: lays the list's items out in rows of SpanCount columns.
namespace Syncfusion.Maui.ListView;

public class GridLayout
{
    public int SpanCount { get; set; } = 2;
}
