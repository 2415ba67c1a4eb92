// Stand-in for Syncfusion.Maui.Expander: the easing of the expand and collapse animation.
namespace Syncfusion.Maui.Expander;

public enum ExpanderAnimationEasing
{
    SinOut
}
