// Stand-in for CommunityToolkit.Maui: lets a value converter be written inline in XAML as {prefix:Converter}.
using CommunityToolkit.Maui.Converters;

namespace CommunityToolkit.Maui.Extensions;

/// <summary>
/// Base of the value converters: as a markup extension it provides the converter itself.
/// </summary>
public abstract class ValueConverterExtension : BindableObject, IMarkupExtension<ICommunityToolkitValueConverter>
{
    public ICommunityToolkitValueConverter ProvideValue(IServiceProvider serviceProvider) =>
        (ICommunityToolkitValueConverter)this;

    object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider) => ProvideValue(serviceProvider);
}
