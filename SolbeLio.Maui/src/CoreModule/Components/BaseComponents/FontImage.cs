/*
 * An Image whose Source is set to a FontImageSource in the constructor. The Color, Size and
 * FontFamily properties read and write that source directly instead of storing their own values.
 * Each bindable property's change callback copies the bound value through the matching CLR setter,
 * so bindings reach the glyph's source.
 */
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.BaseComponents
{
    public class FontImage : Image
    {
        /// <summary>
        /// Source must stay a FontImageSource. If it is replaced with another kind of source, this
        /// cast throws and every forwarding property fails with it.
        /// </summary>
        protected FontImageSource FontImageSource => (FontImageSource)Source;

        public Color Color
        {
            get => FontImageSource.Color;
            set => FontImageSource.Color = value;
        }

        [System.ComponentModel.TypeConverter(typeof(FontSizeConverter))]
        public double Size
        {
            get => FontImageSource.Size;
            set => FontImageSource.Size = value;
        }

        public string? FontFamily
        {
            get => FontImageSource.FontFamily;
            set => FontImageSource.FontFamily = value;
        }

        public FontImage()
        {
            // This has to come before the Color assignment, because the Color setter dereferences
            // this source.
            Source = new FontImageSource();
            Color = Toolbox.Colors.TextPrimary;
        }

        public static readonly BindableProperty ColorProperty = BindablePropertyExtensions.CreateBindableProperty<FontImage, Color>(nameof(Color),
            default(Color),
            propertyChanged: (tuple) => tuple.Item1.Color = tuple.Item3);

        public static readonly BindableProperty SizeProperty = BindablePropertyExtensions.CreateBindableProperty<FontImage, double>(nameof(Size), 30.0,
            propertyChanged: (tuple) => tuple.Item1.Size = tuple.Item3);

        public static readonly BindableProperty FontFamilyProperty = BindablePropertyExtensions.CreateBindableProperty<FontImage, string>(nameof(FontFamily), default(string),
            propertyChanged: (tuple) => tuple.Item1.FontFamily = tuple.Item3);
    }
}
