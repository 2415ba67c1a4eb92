// Stand-in for CommunityToolkit.Maui.Core: the multi-value converter contract of the toolkit.
namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// A toolkit multi-value converter is a MAUI multi-value converter, used by MultiBinding.
/// </summary>
public interface ICommunityToolkitMultiValueConverter : IMultiValueConverter
{
}
