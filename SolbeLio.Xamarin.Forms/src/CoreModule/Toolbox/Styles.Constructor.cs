/*
 * Builds the default visual theme of the app in a single protected constructor, filling private
 * fields that other partial parts of the record presumably expose. Most entries are Xamarin.Forms
 * Style objects that pair a target control type with Setters for fonts, sizes, margins, colours or
 * scroll bar visibility. Four PancakeView DropShadow values, one tab bar badge style and two tab
 * bar text styles are built the same way. Colour names come from the statically imported Colors
 * class, so the theme reads whatever those members hold when the constructor runs.
 */
using Xamarin.Forms;
using DropShadow = Xamarin.Forms.PancakeView.DropShadow;
using static SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Colors;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// Only derived records can call this constructor because Styles is abstract. The base
        /// constructor body runs before a derived constructor body, so a derived record already
        /// sees every field below set and can replace any of them afterwards.
        /// </summary>
        protected Styles()
        {
            // ApplyToDerivedTypes lets an implicit style also reach subclasses of Image. AspectFit
            // scales the picture to fit inside its bounds without cropping. It is centred on both
            // axes.
            _defaultProgressBarImageStyle = new Style(typeof(Image)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit }, new Setter { Property = Image.HorizontalOptionsProperty, Value = LayoutOptions.Center }, new Setter { Property = Image.VerticalOptionsProperty, Value = LayoutOptions.Center }, new Setter { Property = Image.MarginProperty, Value = 4 } } };
            // This style has no ApplyToDerivedTypes, so as an implicit style it would match only
            // plain Image. Thickness takes left, top, right, bottom, so (0, 0, 0, 20) adds 20
            // units below the 25-unit-high logo only.
            _defaultLogoHeaderStyle = new Style(typeof(Image)) { Setters = { new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit }, new Setter { Property = Image.MarginProperty, Value = new Thickness(0, 0, 0, 20) }, new Setter { Property = Image.HeightRequestProperty, Value = 25 } } };
            // Thickness (0, 54, 0, 0) pushes the 20-unit-high image down by 54 units, with no
            // margin on the other sides.
            _defaultMemberCardImage = new Style(typeof(Image)) { Setters = { new Setter { Property = Image.HeightRequestProperty, Value = 20 }, new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit }, new Setter { Property = Image.MarginProperty, Value = new Thickness(0, 54, 0, 0) } } };
            // Both width and height are requested, and AspectFit keeps the picture's ratio inside
            // that 175 by 39 box, so one dimension may be left with empty space.
            _defaultOnboardingLogoImageStyle = new Style(typeof(Image)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Image.WidthRequestProperty, Value = 175 }, new Setter { Property = Image.HeightRequestProperty, Value = 39 }, new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit } } };
            // The switch track uses IconMedium when off and IconBrandPrimary when on, and the
            // thumb uses IconInvert in both states. Like the logo styles, it does not apply to
            // subclasses when used implicitly.
            _defaultCustomSwitchStyle = new Style(typeof(NORRATEC.Mvvm.Xamarin.Controls.CustomSwitch)) { Setters = { new Setter { Property = NORRATEC.Mvvm.Xamarin.Controls.CustomSwitch.SwitchOffBackgroundColorProperty, Value = IconMedium }, new Setter { Property = NORRATEC.Mvvm.Xamarin.Controls.CustomSwitch.SwitchOnBackgroundColorProperty, Value = IconBrandPrimary }, new Setter { Property = NORRATEC.Mvvm.Xamarin.Controls.CustomSwitch.SwitchThumbColorProperty, Value = IconInvert } } };
            // The heading styles form a size ladder on the primary font alias: 40, 24, 22, 20, 16
            // and 14. The style names carry the meaning, and the setters differ only in FontSize.
            _defaultXxLargeDisplayHeading = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontPrimaryAlias }, new Setter { Property = Label.FontSizeProperty, Value = 40 } } };
            _defaultXLargeDisplayHeading = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontPrimaryAlias }, new Setter { Property = Label.FontSizeProperty, Value = 24 } } };
            _defaultLargeHeading = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontPrimaryAlias }, new Setter { Property = Label.FontSizeProperty, Value = 22 } } };
            _defaultHeading = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontPrimaryAlias }, new Setter { Property = Label.FontSizeProperty, Value = 20 } } };
            _defaultSubHeading = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontPrimaryAlias }, new Setter { Property = Label.FontSizeProperty, Value = 16 } } };
            _defaultMenuHeader = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontPrimaryAlias }, new Setter { Property = Label.FontSizeProperty, Value = 14 } } };
            // From here the body and label styles switch to the secondary font alias, with sizes
            // 18, 16, 14, 12 and 10.
            _defaultModHeader = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias }, new Setter { Property = Label.FontSizeProperty, Value = 18 } } };
            _defaultSecondaryBodyText = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias }, new Setter { Property = Label.FontSizeProperty, Value = 16 } } };
            _defaultSecondarySmallBody = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias }, new Setter { Property = Label.FontSizeProperty, Value = 14 } } };
            _defaultSecondarySmallBodyEntry = new Style(typeof(Entry)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias }, new Setter { Property = Label.FontSizeProperty, Value = 14 } } };
            // The same 14-unit secondary-font body text is also defined for Editor, so multi-line
            // input matches the small body labels.
            _defaultSecondarySmallBodyEditor = new Style(typeof(Editor)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Editor.FontFamilyProperty, Value = FontSecondaryAlias }, new Setter { Property = Editor.FontSizeProperty, Value = 14 } } };
            _defaultSecondarySmallBodyPicker = new Style(typeof(Picker)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Editor.FontFamilyProperty, Value = FontSecondaryAlias }, new Setter { Property = Editor.FontSizeProperty, Value = 14 } } };
            _defaultTinyLabel = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias }, new Setter { Property = Label.FontSizeProperty, Value = 12 } } };
            _defaultNavText = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias }, new Setter { Property = Label.FontSizeProperty, Value = 10 } } };
            // The bold variants use the alternate secondary font alias rather than a
            // FontAttributes setter, so the bold look depends on the font behind that alias.
            _defaultSecondaryBodyTextBold = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAltAlias }, new Setter { Property = Label.FontSizeProperty, Value = 16 } } };
            _defaultSecondarySmallBodyBold = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAltAlias }, new Setter { Property = Label.FontSizeProperty, Value = 14 } } };
            // The link styles combine the alternate secondary font with an underline. The large
            // link is 14 units and the small link, just below, is 12.
            _defaultLinkLarge = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAltAlias }, new Setter { Property = Label.FontSizeProperty, Value = 14 }, new Setter { Property = Label.TextDecorationsProperty, Value = TextDecorations.Underline } } };
            _defaultLinkSmall = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAltAlias }, new Setter { Property = Label.FontSizeProperty, Value = 12 }, new Setter { Property = Label.TextDecorationsProperty, Value = TextDecorations.Underline } } };
            _defaultTinyLabelBold = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAltAlias }, new Setter { Property = Label.FontSizeProperty, Value = 12 } } };
            _defaultNavSelected = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAltAlias }, new Setter { Property = Label.FontSizeProperty, Value = 11 } } };
            // At 8 units this is the smallest text size in the theme.
            _defaultDietaryTag = new Style(typeof(Label)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAltAlias }, new Setter { Property = Label.FontSizeProperty, Value = 8 } } };
            // All four shadows are black, and their raw radius and offset numbers go through
            // GetBlurRadius and GetOffset rather than being assigned directly. The first three
            // differ only in opacity, 0.08, 0.14 and 0.10, and the third also starts from a radius
            // of 8 instead of 10.
            _defaultShadow1 = new DropShadow { BlurRadius = GetBlurRadius(10), Opacity = 0.08f, Offset = GetOffset(new Point(0, 3)), Color = Color.Black };
            _defaultShadow2 = new DropShadow { BlurRadius = GetBlurRadius(10), Opacity = 0.14f, Offset = GetOffset(new Point(0, 3)), Color = Color.Black };
            _defaultShadow3 = new DropShadow { BlurRadius = GetBlurRadius(8), Opacity = 0.10f, Offset = GetOffset(new Point(0, 3)), Color = Color.Black };
            // In Xamarin.Forms positive y points down, so a (0, 3) offset casts the shadow below
            // the element. This popup shadow uses (0, -3) to cast it upward.
            _defaultPopupShadow = new DropShadow { BlurRadius = GetBlurRadius(10), Opacity = 0.10f, Offset = GetOffset(new Point(0, -3)), Color = Color.FromHex("#000000") };
            // Frame has a non-zero default padding and may show a platform shadow. Both are
            // cleared here, so content sits flush against the frame edge unless a page sets
            // padding itself.
            _frameStyle = new Style(typeof(Frame)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Frame.PaddingProperty, Value = new Thickness(0) }, new Setter { Property = Frame.HasShadowProperty, Value = false } } };
            // StackLayout and Grid have non-zero default spacing in Xamarin.Forms. Zeroing it, and
            // the row and column spacing on the next line, means any gap between children must
            // come from explicit margins or spacing.
            _stackLayoutStyle = new Style(typeof(StackLayout)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = StackLayout.SpacingProperty, Value = 0 } } };
            _gridStyle = new Style(typeof(Grid)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Grid.RowSpacingProperty, Value = 0 }, new Setter { Property = Grid.ColumnSpacingProperty, Value = 0 } } };
            // The scroll bar setters hide both bars on ScrollView, CollectionView and
            // CarouselView, including their subclasses.
            _scrollViewStyle = new Style(typeof(ScrollView)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = ScrollView.VerticalScrollBarVisibilityProperty, Value = ScrollBarVisibility.Never }, new Setter { Property = ScrollView.HorizontalScrollBarVisibilityProperty, Value = ScrollBarVisibility.Never } } };
            _collectionViewStyle = new Style(typeof(CollectionView)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = ItemsView.VerticalScrollBarVisibilityProperty, Value = ScrollBarVisibility.Never }, new Setter { Property = ItemsView.HorizontalScrollBarVisibilityProperty, Value = ScrollBarVisibility.Never } } };
            _carouselViewStyle = new Style(typeof(CarouselView)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = ItemsView.VerticalScrollBarVisibilityProperty, Value = ScrollBarVisibility.Never }, new Setter { Property = ItemsView.HorizontalScrollBarVisibilityProperty, Value = ScrollBarVisibility.Never } } };
            // A transparent background leaves the platform button chrome invisible, so any look a
            // button has must come from other properties or its container.
            _buttonStyle = new Style(typeof(Button)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent } } };
            // The slider fills the part before the thumb with BrandPrimary and leaves the rest of
            // the track SurfaceMinimal.
            _sliderStyle = new Style(typeof(Slider)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Slider.MinimumTrackColorProperty, Value = BrandPrimary }, new Setter { Property = Slider.MaximumTrackColorProperty, Value = SurfaceMinimal } } };
            // This style targets SolbeLioShell exactly, with no ApplyToDerivedTypes. Subclasses of
            // that shell do not receive these tab bar colours.
            _solbeLioShellStyle = new Style(typeof(SolbeLioShell)) { Setters = { new Setter { Property = Shell.TabBarBackgroundColorProperty, Value = SurfacePrimary }, new Setter { Property = Shell.TabBarTitleColorProperty, Value = TextBrandPrimary }, new Setter { Property = Shell.TabBarUnselectedColorProperty, Value = TextPrimary } } };
            // Inside the SolbeLio.Xamarin namespace a bare Xamarin.Forms name would resolve to
            // SolbeLio.Xamarin, so global:: is needed to reach the framework's TimePicker
            // properties. Thickness (16, 12) gives 16 units of left and right padding and 12 units
            // of top and bottom padding. The 24-unit time digits use the primary font, while the
            // AM and PM text is set to 16.
            _extendedTimePickerStyle = new Style(typeof(NORRATEC.Mvvm.Xamarin.Controls.ExtendedTimePicker)) { Setters = { new Setter { Property = global::Xamarin.Forms.TimePicker.FontFamilyProperty, Value = FontPrimaryAlias }, new Setter { Property = global::Xamarin.Forms.TimePicker.FontSizeProperty, Value = 24 }, new Setter { Property = NORRATEC.Mvvm.Xamarin.Controls.ExtendedTimePicker.AmPmFontSizeProperty, Value = 16 }, new Setter { Property = global::Xamarin.Forms.TimePicker.CharacterSpacingProperty, Value = 0.04 }, new Setter { Property = NORRATEC.Mvvm.Xamarin.Controls.ExtendedTimePicker.PaddingProperty, Value = new Thickness(16, 12) }, new Setter { Property = NORRATEC.Mvvm.Xamarin.Controls.ExtendedTimePicker.BorderColorProperty, Value = BorderBrandPrimary }, new Setter { Property = NORRATEC.Mvvm.Xamarin.Controls.ExtendedTimePicker.BorderThicknessProperty, Value = 1 }, new Setter { Property = VisualElement.BackgroundColorProperty, Value = SurfaceMinimal }, new Setter { Property = NORRATEC.Mvvm.Xamarin.Controls.ExtendedTimePicker.CornerRadiusProperty, Value = 5 }, new Setter { Property = global::Xamarin.Forms.TimePicker.TextColorProperty, Value = TextPrimary } } };
            // The badge shows 11-unit primary-font text in TextInvert on a BrandPrimary
            // background. The final argument is passed as false here and to both text styles that
            // follow.
            _tabBarBadgeTextStyle = new TabBarBadgeStyle(11, FontPrimaryAlias, TextInvert, BrandPrimary, false);
            // The selected tab title is one unit larger than the unselected one, 11 against 10,
            // and also changes font alias and colour, from secondary to primary and from
            // TextPrimary to TextBrandPrimary.
            _tabBarSelectedTextStyle = new TextStyle(11, FontPrimaryAlias, TextBrandPrimary, false);
            _tabBarUnselectedTextStyle = new TextStyle(10, FontSecondaryAlias, TextPrimary, false);
            // Thickness (6, 0) gives 6 units on the left and right and none above or below, so
            // consecutive side-margin images end up 12 units apart.
            _sideMarginImageStyle = new Style(typeof(Image)) { ApplyToDerivedTypes = true, Setters = { new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit }, new Setter { Property = Image.MarginProperty, Value = new Thickness(6, 0) } } };
        }
    }
}
