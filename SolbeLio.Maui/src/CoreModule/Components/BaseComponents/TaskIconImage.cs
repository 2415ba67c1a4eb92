using MITAREL.Agnostics.Extensions;

using NORRATEC.Mvvm.Maui.Extensions;

using SolbeLio.CoreModule.Helpers;

using SolbeLio.CoreModule.Resources.Fonts;

namespace SolbeLio.Maui.CoreModule.Components.BaseComponents
{
    /// <summary>
    /// Class <see cref="TaskIconImage"/>.
    /// </summary>
    public class TaskIconImage : FontImage
    {
        /// <summary>
        /// This must match the name the icon font is registered under, or the glyphs will not
        /// render from that font.
        /// </summary>
        private const string FontFamilyName = "TaskIcon";

        /// <summary>
        /// Field <see cref="TaskIconHelper"/>.
        /// </summary>
        private static readonly EnumHelper<TaskIcon> TaskIconHelper = new EnumHelper<TaskIcon>();

        /// <summary>
        /// Field <see cref="FontGlyphProperty"/>.
        /// </summary>
        public static readonly BindableProperty FontGlyphProperty =
            BindablePropertyExtensions.CreateBindableProperty<TaskIconImage, TaskIcon>(
                nameof(FontGlyph),
                TaskIcon.NoIcon,
                BindingMode.OneWay,
                propertyChanged: b => { b.View.FontGlyph = b.NewValue; });

        /// <summary>
        /// Initializes a new instance of the <see cref="TaskIconImage"/> class.
        /// </summary>
        public TaskIconImage()
        {
            FontFamily = FontFamilyName;
        }

        /// <summary>
        /// Gets or sets the font glyph.
        /// </summary>
        /// <value>The font glyph.</value>
        public TaskIcon FontGlyph
        {
            // Maps the current glyph text back to a TaskIcon, passing NoIcon as the fallback
            // value.
            get => TaskIconHelper.GetEnum(FontImageSource.Glyph, TaskIcon.NoIcon);
            // The glyph text is the enum value's description, so each TaskIcon's description must
            // hold its character in the icon font.
            set => FontImageSource.Glyph = value.GetEnumValueDescription();
        }
    }
}
