// Stand-in for Syncfusion.Maui.ListView: how many items of the list can be selected.
namespace Syncfusion.Maui.ListView;

public enum SelectionMode
{
    Multiple
}
