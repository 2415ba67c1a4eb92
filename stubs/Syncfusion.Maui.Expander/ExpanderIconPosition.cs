// Stand-in for Syncfusion.Maui.Expander: where the header's expand icon is drawn.
namespace Syncfusion.Maui.Expander;

public enum ExpanderIconPosition
{
    None
}
