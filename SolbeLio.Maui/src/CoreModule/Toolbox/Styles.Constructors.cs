/*
 * Builds the fixed set of MAUI styles, shadows and tab-bar text settings that the partial Styles
 * record keeps in private fields. The parameterless constructor creates each value from literal
 * sizes, the record's font alias members and color tokens. The copy constructor, which the
 * record's with-expressions and clones go through, copies every field reference from an existing
 * instance. A copy and its source therefore share the same Style and Shadow objects, so changing
 * one of those objects after construction shows up in both. A field added to the record has to be
 * assigned in both constructors, or a copied instance leaves it at its default.
 */
using NORRATEC.Mvvm.Maui.Controls;

namespace SolbeLio.Maui.CoreModule.Toolbox;

public abstract partial record Styles
{
    #region ProgressBar Style
    public partial record ProgressBarStyle(Color FilledColor, Color RewardFilledColor, Color EmptyColor, Color ThumbColor, Shadow Shadow, Style IconStyle);
    #endregion

    #region Copy Constructor
    /// <summary>
    /// Being a protected copy constructor on a record, this is what the generated clone calls, and
    /// a derived record's copy constructor chains to it. It copies references only, so no Style,
    /// Setter or Shadow is duplicated. The assignments are independent of each other, so their
    /// order carries no meaning.
    /// </summary>
    protected Styles(Styles original)
    {
        _progressBarImageStyle = original._progressBarImageStyle;
        _logoHeaderStyle = original._logoHeaderStyle;
        _memberCardImage = original._memberCardImage;
        _onboardingLogoImageStyle = original._onboardingLogoImageStyle;
        _xxLargeDisplayHeading = original._xxLargeDisplayHeading;
        _xLargeDisplayHeading = original._xLargeDisplayHeading;
        _largeHeading = original._largeHeading;
        _heading = original._heading;
        _subHeading = original._subHeading;
        _menuHeader = original._menuHeader;
        _modHeader = original._modHeader;
        _modHeaderTimePicker = original._modHeaderTimePicker;
        _modHeaderEntry = original._modHeaderEntry;
        _secondaryBodyText = original._secondaryBodyText;
        _secondarySmallBody = original._secondarySmallBody;
        _secondarySmallBodyEntry = original._secondarySmallBodyEntry;
        _secondarySmallBodyEditor = original._secondarySmallBodyEditor;
        _secondarySmallBodyPicker = original._secondarySmallBodyPicker;
        _secondarySmallBodyDatePicker = original._secondarySmallBodyDatePicker;
        _tinyLabel = original._tinyLabel;
        _navText = original._navText;
        _secondaryBodyTextBold = original._secondaryBodyTextBold;
        _secondarySmallBodyBold = original._secondarySmallBodyBold;
        _linkLarge = original._linkLarge;
        _linkSmall = original._linkSmall;
        _tinyLabelBold = original._tinyLabelBold;
        _navSelected = original._navSelected;
        _dietaryTag = original._dietaryTag;
        _noShadow = original._noShadow;
        _shadow1 = original._shadow1;
        _shadow2 = original._shadow2;
        _shadow3 = original._shadow3;
        _popupShadow = original._popupShadow;
        _stackLayoutStyle = original._stackLayoutStyle;
        _gridStyle = original._gridStyle;
        _scrollViewStyle = original._scrollViewStyle;
        _collectionViewStyle = original._collectionViewStyle;
        _carouselViewStyle = original._carouselViewStyle;
        _buttonStyle = original._buttonStyle;
        _sliderStyle = original._sliderStyle;
        _solbeLioShellStyle = original._solbeLioShellStyle;
        _extendedTimePickerStyle = original._extendedTimePickerStyle;
        _tabBarBadgeTextStyle = original._tabBarBadgeTextStyle;
        _tabBarSelectedTextStyle = original._tabBarSelectedTextStyle;
        _tabBarUnselectedTextStyle = original._tabBarUnselectedTextStyle;
    }
    #endregion

    #region Base Constructor
    /// <summary>
    /// Runs once per new instance, so two instances built this way hold separate Style and Shadow
    /// objects, unlike an instance and its copy. The font alias members and color tokens are read
    /// here during construction, so their values at that moment are the ones baked into the
    /// setters.
    /// </summary>
    protected Styles()
    {
        #region Widgets Styles
        #region Image Style
        // ApplyToDerivedTypes lets this style also match subclasses of Image when it is applied
        // implicitly by type. AspectFit scales the picture to fit inside its bounds without
        // cropping. The two layout options centre it on both axes.
        _progressBarImageStyle = new Style(typeof(Image))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit },
                new Setter { Property = Image.HorizontalOptionsProperty, Value = LayoutOptions.Center },
                new Setter { Property = Image.VerticalOptionsProperty, Value = LayoutOptions.Center },
                new Setter { Property = Image.MarginProperty, Value = 4 }
            }
        };

        // Without ApplyToDerivedTypes this style, like _memberCardImage, matches only plain Image when applied
        // implicitly, never a subclass.
        _logoHeaderStyle = new Style(typeof(Image))
        {
            Setters =
            {
                new Setter { Property = Image.AspectProperty, Value = Aspect.AspectFit },
                new Setter { Property = Image.MarginProperty, Value = new Thickness(0, 0, 0, 20) },
                new Setter { Property = Image.HeightRequestProperty, Value = 25 }
            }
        };

        // Fixes the box at 145 wide by 15 high. AspectFit then scales the image to fit that box
        // whole, so a wide logo is limited by the 15 height. The top margin of 45 pushes it down
        // from whatever sits above it.
        _memberCardImage = new Style(typeof(Image))
        {
            Setters =
            {
                new Setter { Property = Image.HeightRequestProperty, Value   = 15 },
                new Setter { Property = Image.WidthRequestProperty, Value    = 145 },
                new Setter { Property = Image.AspectProperty, Value          = Aspect.AspectFit },
                new Setter { Property = Image.MarginProperty, Value          = new Thickness(0, 45, 0, 0) }
            }
        };

        // A 223 by 60 box with AspectFit: the image keeps its proportions and is sized by
        // whichever side of the box it reaches first.
        _onboardingLogoImageStyle = new Style(typeof(Image))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Image.WidthRequestProperty, Value  = 223 },
                new Setter { Property = Image.HeightRequestProperty, Value = 60 },
                new Setter { Property = Image.AspectProperty, Value        = Aspect.AspectFit }
            }
        };
        #endregion
        #region Label Styles
        // Each Label style here pairs one font alias with one size and sets nothing else, so
        // colour and alignment come from the element or another style. The primary alias serves
        // the heading scale: 40, 24, 22, 20, 16 and 14 from _xxLargeDisplayHeading down to
        // _menuHeader.
        _subHeading = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontPrimaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 16 }
            }
        };

        // Same font as _subHeading, two points smaller at 14.
        _menuHeader = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontPrimaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 14 }
            }
        };

        // The largest size in this file at 40. The next step down, _xLargeDisplayHeading, drops
        // straight to 24.
        _xxLargeDisplayHeading = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontPrimaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 40 }
            }
        };

        _xLargeDisplayHeading = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontPrimaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 24 }
            }
        };

        _largeHeading = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontPrimaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 22 }
            }
        };

        _heading = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontPrimaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 20 }
            }
        };
        // From here the body and control styles switch to the secondary alias. This one sits at
        // 18, above the 16, 14, 12 and 11 body sizes.
        _modHeader = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 18 }
            }
        };
        // Carries the same alias and size 18 as _modHeader, so a TimePicker styled with it lines
        // up with that header text.
        _modHeaderTimePicker = new Style(typeof(TimePicker))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 18 }
            }
        };
        // The Entry counterpart of _modHeader, using the same alias and size 18.
        _modHeaderEntry = new Style(typeof(Entry))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 18 }
            }
        };
        // Secondary body scale: 16 here, 14 for _secondarySmallBody, 12 for _tinyLabel and 11 for
        // _navText.
        _secondaryBodyText = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 16 }
            }
        };
        _secondarySmallBody = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 14 }
            }
        };
        // Entry, Editor, Picker and DatePicker each get their own style with the values of
        // _secondarySmallBody. A Style only applies to its target type and its subclasses, so one
        // Label style cannot serve these controls.
        _secondarySmallBodyEntry = new Style(typeof(Entry))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 14 }
            }
        };
        // Editor version of the 14-point secondary body text.
        _secondarySmallBodyEditor = new Style(typeof(Editor))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Editor.FontFamilyProperty, Value = FontSecondaryAlias },
                new Setter { Property = Editor.FontSizeProperty, Value   = 14 }
            }
        };
        // Picker version of the same alias and size 14.
        _secondarySmallBodyPicker = new Style(typeof(Picker))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Editor.FontFamilyProperty, Value = FontSecondaryAlias },
                new Setter { Property = Editor.FontSizeProperty, Value   = 14 }
            }
        };
        // DatePicker version of the same alias and size 14.
        _secondarySmallBodyDatePicker = new Style(typeof(DatePicker))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Editor.FontFamilyProperty, Value = FontSecondaryAlias },
                new Setter { Property = Editor.FontSizeProperty, Value   = 14 }
            }
        };
        // Secondary alias at 12, the size _tinyLabelBold also uses with the alt alias.
        _tinyLabel = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 12 }
            }
        };
        // The smallest text size in this file at 11. The same number is used for the tab-bar badge
        // and selected-tab text further down.
        _navText = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 11 }
            }
        };
        // The alt secondary alias marks the heavier text variants. It is shared by this style,
        // _secondarySmallBodyBold, _tinyLabelBold, _navSelected, _dietaryTag and both link styles,
        // which differ from them only by the underline.
        _secondaryBodyTextBold = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAltAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 16 }
            }
        };

        // The same font and size as _secondaryBodyTextBold plus an underline, for text that reads as a link.
        _linkLarge = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value       = FontSecondaryAltAlias },
                new Setter { Property = Label.FontSizeProperty, Value         = 16 },
                new Setter { Property = Label.TextDecorationsProperty, Value  = TextDecorations.Underline }
            }
        };

        // The underlined variant at 14, matching _secondarySmallBodyBold without the decoration.
        _linkSmall = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value       = FontSecondaryAltAlias },
                new Setter { Property = Label.FontSizeProperty, Value         = 14 },
                new Setter { Property = Label.TextDecorationsProperty, Value  = TextDecorations.Underline }
            }
        };
        // Alt alias at 14, the same pair as _linkSmall without TextDecorations.
        _secondarySmallBodyBold = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAltAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 14 }
            }
        };
        // _tinyLabelBold, _navSelected and _dietaryTag set identical values but are separate Style
        // objects. Each one can therefore be changed without affecting the others.
        _tinyLabelBold = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAltAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 12 }
            }
        };
        // Alt alias at 12, paired with _navText at 11 in the secondary alias for the unselected
        // state.
        _navSelected = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAltAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 12 }
            }
        };
        // Alt alias at 12, identical in content to _tinyLabelBold.
        _dietaryTag = new Style(typeof(Label))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Label.FontFamilyProperty, Value = FontSecondaryAltAlias },
                new Setter { Property = Label.FontSizeProperty, Value   = 12 }
            }
        };
        #endregion
        #region Shadow Styles
        // Zero radius, zero opacity and a transparent brush, so assigning this as an element's
        // Shadow draws nothing visible.
        _noShadow = new Shadow
                     {
                         Radius  = 0.0f,
                         Opacity = 0,
                         Offset  = new Point(0, 0),
                         Brush   = Brush.Transparent
                     };

        // Microsoft.Maui.Graphics.Colors is written out in full because the unqualified Colors in
        // this code names another type, one whose members are tokens such as BrandPrimary.
        // _shadow1, _shadow2 and _shadow3 share radius 10 and a 3-unit downward offset and differ
        // only in opacity: 0.08, 0.14 and 0.1. By darkness the order is therefore 1, 3, 2, not 1,
        // 2, 3.
        _shadow1 = new Shadow
                         {
                             Radius  = 10.0f,
                             Opacity = 0.08f,
                             Offset  = new Point(0, 3),
                             Brush   = Microsoft.Maui.Graphics.Colors.Black
                         };

        // At 0.14 opacity this is the strongest of the three numbered shadows.
        _shadow2 = new Shadow
                            {
                                Radius  = 10.0f,
                                Opacity = 0.14f,
                                Offset  = new Point(0, 3),
                                Brush   = Microsoft.Maui.Graphics.Colors.Black
                            };

        // Opacity 0.1 sits between _shadow1 and _shadow2. _popupShadow reuses this opacity and
        // radius.
        _shadow3 = new Shadow
                           {
                               Radius  = 10.0f,
                               Opacity = 0.1f,
                               Offset  = new Point(0, 3),
                               Brush   = Microsoft.Maui.Graphics.Colors.Black
                           };
        // Matches _shadow3 in radius and opacity, but the negative Y offset of -3 throws the
        // shadow upward rather than below the element.
        _popupShadow = new Shadow
                                  {
                                      Radius  = 10.0f,
                                      Opacity = 0.1f,
                                      Offset  = new Point(0, -3),
                                      Brush   = Color.FromArgb("#000000")
                                  };
        #endregion
        #region Layouts
        // Targeting StackBase with ApplyToDerivedTypes covers the stack layouts derived from it.
        // Spacing 0 makes children touch unless they carry their own margins.
        _stackLayoutStyle = new Style(typeof(StackBase))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = StackBase.SpacingProperty, Value = 0 }
            }
        };

        // Zeroes both row and column spacing, so gaps between cells come only from margins or
        // padding inside the grid.
        _gridStyle = new Style(typeof(Grid))
        {
            ApplyToDerivedTypes = true,
            Setters             =
            {
                new Setter { Property = Grid.RowSpacingProperty,    Value = 0 },
                new Setter { Property = Grid.ColumnSpacingProperty, Value = 0 }
            }
        };
        #endregion
        #region Collection Viewes
        // Hides the scroll bars on both axes. Scrolling itself still works; only the indicators
        // are suppressed.
        _scrollViewStyle = new Style(typeof(ScrollView))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
                new Setter { Property = ScrollView.VerticalScrollBarVisibilityProperty, Value   = ScrollBarVisibility.Never },
                new Setter { Property = ScrollView.HorizontalScrollBarVisibilityProperty, Value = ScrollBarVisibility.Never }
            }
        };

        // The scroll-bar properties are declared on ItemsView, the base shared by CollectionView
        // and CarouselView. That is why this style and _carouselViewStyle name ItemsView
        // properties while targeting different types.
        _collectionViewStyle = new Style(typeof(CollectionView))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
                new Setter { Property = ItemsView.VerticalScrollBarVisibilityProperty, Value   = ScrollBarVisibility.Never },
                new Setter { Property = ItemsView.HorizontalScrollBarVisibilityProperty, Value = ScrollBarVisibility.Never }
            }
        };

        // Same two setters as _collectionViewStyle, kept separate because a style matches only its
        // target type and that type's subclasses.
        _carouselViewStyle = new Style(typeof(CarouselView))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
                new Setter { Property = ItemsView.VerticalScrollBarVisibilityProperty, Value   = ScrollBarVisibility.Never },
                new Setter { Property = ItemsView.HorizontalScrollBarVisibilityProperty, Value = ScrollBarVisibility.Never }
            }
        };
        #endregion
        #region Buttons
        // Makes button backgrounds transparent by default, so any visible fill has to be set on
        // the button or by a more specific style.
        _buttonStyle = new Style(typeof(Button))
        {
            ApplyToDerivedTypes = true,
            Setters =
            {
                new Setter { Property = Button.BackgroundColorProperty, Value = Microsoft.Maui.Graphics.Colors.Transparent }
            }
        };
        #endregion
        #region Sliders
        // MinimumTrackColor paints the track from the minimum up to the thumb in BrandPrimary.
        // MaximumTrackColor paints the rest, from the thumb to the maximum, in SurfaceMinimal.
        _sliderStyle = new Style(typeof(Slider))
                               {
                                   ApplyToDerivedTypes = true,
                                   Setters = {
                                                 new Setter { Property = Microsoft.Maui.Controls.Slider.MinimumTrackColorProperty, Value = Colors.BrandPrimary },
                                                 new Setter { Property = Microsoft.Maui.Controls.Slider.MaximumTrackColorProperty, Value = Colors.SurfaceMinimal }
                                             }
                               };
        #endregion
        #region Shell Styles
        // No ApplyToDerivedTypes here, so this style matches SolbeLioShell exactly and no subclass
        // of it.
        _solbeLioShellStyle = new Style(typeof(SolbeLioShell))
        {
            Setters =
            {
                new Setter { Property = Shell.TabBarBackgroundColorProperty, Value = Colors.SurfacePrimary },
                new Setter { Property = Shell.TabBarTitleColorProperty, Value      = Colors.TextBrandPrimary },
                new Setter { Property = Shell.TabBarUnselectedColorProperty, Value = Colors.TextPrimary }
            }
        };
        #endregion
        #endregion
        #region Existing Widgates Configuration
        // Selected tab text is 11 in the primary alias with TextBrandPrimary, while unselected
        // text is 10 in the secondary alias with TextPrimary. A change of selection thus changes
        // font, size and colour together. These colour tokens match the shell style's
        // TabBarTitleColor and TabBarUnselectedColor setters. The badge shows TextInvert text on a
        // BrandPrimary fill.
        _tabBarBadgeTextStyle = new TabBarBadgeStyle(11, FontPrimaryAlias, Colors.TextInvert, Colors.BrandPrimary, false);
        _tabBarSelectedTextStyle = new TextStyle(11, FontPrimaryAlias, Colors.TextBrandPrimary, false);
        _tabBarUnselectedTextStyle = new TextStyle(10, FontSecondaryAlias, Colors.TextPrimary, false);
        #endregion
        #region ExtendedTimePicker
        // Without ApplyToDerivedTypes this matches ExtendedTimePicker only, not its subclasses.
        // The time is set at 24 with the AM/PM part at 16. Padding is 16 left and right and 12 top
        // and bottom. The border is 1 thick and takes BorderBrandPrimary when focused. Corners are
        // rounded at 5 over a SurfaceMinimal background, and character spacing is 0.04.
        _extendedTimePickerStyle = new Style(typeof(ExtendedTimePicker))
        {
            Setters = {
                          new Setter { Property = TimePicker.FontFamilyProperty, Value          = FontPrimaryAlias },
                          new Setter { Property = TimePicker.FontSizeProperty, Value            = 24 },
                          new Setter { Property = ExtendedTimePicker.AmPmFontSizeProperty, Value= 16 },
                          new Setter { Property = TimePicker.CharacterSpacingProperty, Value    = 0.04 },
                          new Setter { Property = ExtendedTimePicker.PaddingProperty, Value     = new Thickness(16, 12, 16, 12) },
                          new Setter { Property = ExtendedTimePicker.BorderFocusedColorProperty, Value = Colors.BorderBrandPrimary },
                          new Setter { Property = ExtendedTimePicker.BorderThicknessProperty, Value = 1 },
                          new Setter { Property = VisualElement.BackgroundColorProperty, Value  = Colors.SurfaceMinimal },
                          new Setter { Property = ExtendedTimePicker.CornerRadiusProperty, Value= 5 },
                          new Setter { Property = TimePicker.TextColorProperty, Value           = Colors.TextPrimary }
                      }
        };
        #endregion
    }
    #endregion
}
