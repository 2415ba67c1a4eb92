// Stand-in for CommunityToolkit.Maui: lets a multi-value converter be written inline in XAML as {prefix:Converter}.
using CommunityToolkit.Maui.Converters;

namespace CommunityToolkit.Maui.Extensions;

/// <summary>
/// Base of the multi-value converters: as a markup extension it provides the converter itself.
/// </summary>
public abstract class MultiValueConverterExtension : BindableObject, IMarkupExtension<ICommunityToolkitMultiValueConverter>
{
    public ICommunityToolkitMultiValueConverter ProvideValue(IServiceProvider serviceProvider) =>
        (ICommunityToolkitMultiValueConverter)this;

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
}
