// Stand-in for CommunityToolkit.Maui: how VariableMultiValueConverter combines its bool values.
namespace CommunityToolkit.Maui.Converters;

public enum MultiBindingCondition
{
    None,
    All,
    Any
}
