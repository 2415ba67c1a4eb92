// Stand-in for CommunityToolkit.Maui.Core: the value converter contract of the toolkit.
namespace CommunityToolkit.Maui.Converters;

/// <summary>
/// A toolkit value converter is a MAUI value converter; its Convert and ConvertBack are the ones
/// bindings call.
/// </summary>
public interface ICommunityToolkitValueConverter : IValueConverter
{
}
