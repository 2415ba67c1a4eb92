
/*
 * Publishes a catalogue of styles, shadows and composite style records for the MAUI app's controls
 * through public static properties, each of which forwards to a protected virtual "Inner" member
 * on the record held in _current. A derived record therefore restyles an element by overriding one
 * Inner member, and every static read picks the override up for as long as that record is
 * _current. Plain Style and Shadow members return stored fields, while the composite getters build
 * a new style record on each read from shared colours, text styles and shadows. Because those
 * getters read the shared pieces through the static members rather than through this instance,
 * they resolve against _current too. InitializeImplicitStyles registers the layout, button,
 * slider, shell and time-picker styles in the application's resource dictionary so MAUI applies
 * them by target type without a key.
 */
namespace SolbeLio.Maui.CoreModule.Toolbox
{
    public abstract partial record Styles
    {
        /// <summary>
        /// Each value in this catalogue has two halves. The protected virtual Inner member holds
        /// the value, and a derived record overrides it to restyle one element without touching the
        /// rest. This member and the other expression-bodied Inner members that return a stored
        /// value hand back _linkLarge, _linkSmall and so on as they stand.
        /// </summary>
        protected virtual Microsoft.Maui.Controls.Style LinkLargeInner => _linkLarge;
        /// <summary>
        /// The null-forgiving operator on _current only silences the compiler. Reading this or any
        /// other static accessor before _current has been assigned throws a NullReferenceException
        /// instead of returning a default style.
        /// </summary>
        public static Microsoft.Maui.Controls.Style LinkSmall => _current!.LinkSmallInner;
        protected virtual Microsoft.Maui.Controls.Style LinkSmallInner => _linkSmall;
        /// <summary>
        /// Many composite getters below pass TinyLabelBold, including OrderSummaryHeader,
        /// MenuFlowPageContainer, OfferTile, SmallRewardsStatus, CheckoutOrderConfigTile,
        /// ValidationPending and OpeningHoursTile. Because they read it through this static member,
        /// overriding TinyLabelBoldInner on the current record changes all of them at once.
        /// </summary>
        public static Microsoft.Maui.Controls.Style TinyLabelBold => _current!.TinyLabelBoldInner;
        protected virtual Microsoft.Maui.Controls.Style TinyLabelBoldInner => _tinyLabelBold;
        /// <summary>
        /// NavSelected feeds the MenuFlowPageContainer and SmallRewardsStatusComponent composites.
        /// An override of NavSelectedInner therefore reaches both without touching their getters.
        /// </summary>
        public static Microsoft.Maui.Controls.Style NavSelected => _current!.NavSelectedInner;
        protected virtual Microsoft.Maui.Controls.Style NavSelectedInner => _navSelected;
        public static Microsoft.Maui.Controls.Style DietaryTag => _current!.DietaryTagInner;
        protected virtual Microsoft.Maui.Controls.Style DietaryTagInner => _dietaryTag;
        /// <summary>
        /// Shadow values follow the same forwarding as the Style values above, so a derived record
        /// can flatten or deepen shadows by overriding the matching Inner member.
        /// </summary>
        public static Microsoft.Maui.Controls.Shadow NoShadow => _current!.NoShadowInner;
        protected virtual Microsoft.Maui.Controls.Shadow NoShadowInner => _noShadow;
        /// <summary>
        /// Shadow1 is the elevation most composite tiles here receive, so an override of
        /// Shadow1Inner restyles most of them together.
        /// </summary>
        public static Microsoft.Maui.Controls.Shadow Shadow1 => _current!.Shadow1Inner;
        protected virtual Microsoft.Maui.Controls.Shadow Shadow1Inner => _shadow1;
        public static Microsoft.Maui.Controls.Shadow Shadow2 => _current!.Shadow2Inner;
        protected virtual Microsoft.Maui.Controls.Shadow Shadow2Inner => _shadow2;
        /// <summary>
        /// Among the composites here, only PaymentMethodTile takes Shadow3, so changing
        /// Shadow3Inner affects that tile without moving the others.
        /// </summary>
        public static Microsoft.Maui.Controls.Shadow Shadow3 => _current!.Shadow3Inner;
        protected virtual Microsoft.Maui.Controls.Shadow Shadow3Inner => _shadow3;
        public static Microsoft.Maui.Controls.Shadow PopupShadow => _current!.PopupShadowInner;
        protected virtual Microsoft.Maui.Controls.Shadow PopupShadowInner => _popupShadow;
        public static Styles.PlaceholderEntryStyle PlaceholderEntry => _current!.PlaceholderEntryInner;
        /// <summary>
        /// Unlike the field-backed members, this getter builds a new PlaceholderEntryStyle on every
        /// read. Two reads give two instances, and a caller that keeps one keeps the values
        /// _current supplied at that moment.
        /// </summary>
        protected virtual Styles.PlaceholderEntryStyle PlaceholderEntryInner
        {
            get
            {
                // The constructor is positional and alternates text styles with colours. Swapping
                // two arguments of the same type, such as the two Colors.TextPrimary slots, still
                // compiles and only shows up on screen, so keep this order aligned with the
                // record's parameter list.
                return new Styles.PlaceholderEntryStyle(SecondaryBodyText,
                                                        TinyLabel,
                                                        Colors.TextDark,
                                                        Styles.SecondarySmallBodyEntry,
                                                        Colors.TextPrimary,
                                                        Colors.TextMedium,
                                                        SecondarySmallBody,
                                                        Colors.TextPrimary);
            }
        }
        public static Styles.SimpleEntryStyle SimpleEntry => _current!.SimpleEntryInner;
        /// <summary>
        /// Takes just two border colours, BorderPrimary first and BorderLight second. PasswordEntry
        /// and MainEntry pass the same pair in the opposite order, so match each against its own
        /// parameter list before editing.
        /// </summary>
        protected virtual Styles.SimpleEntryStyle SimpleEntryInner
        {
            get
            {
                return new Styles.SimpleEntryStyle(Colors.BorderPrimary,
                                                   Colors.BorderLight);
            }
        }
        public static Styles.PasswordEntryStyle PasswordEntry => _current!.PasswordEntryInner;
        /// <summary>
        /// Each read builds a new PasswordEntryStyle, so an override only has to return a different
        /// instance for callers that read it afterwards to see the change.
        /// </summary>
        protected virtual Styles.PasswordEntryStyle PasswordEntryInner
        {
            get
            {
                // Three border colours (light, primary, error) come first, then the error text
                // colour and the TinyLabel style. All Color arguments share one type, so a wrong
                // order here still compiles.
                return new Styles.PasswordEntryStyle(Colors.BorderLight,
                                                     Colors.BorderPrimary,
                                                     Colors.BorderError,
                                                     Colors.TextError,
                                                     TinyLabel);
            }
        }
        public static Styles.MainEntryStyle MainEntry => _current!.MainEntryInner;
        /// <summary>
        /// MainEntry extends PasswordEntry's border set with a success border, a surface and a
        /// medium text colour. TinyLabel is passed twice, once after TextMedium and once after
        /// TextError.
        /// </summary>
        protected virtual Styles.MainEntryStyle MainEntryInner
        {
            get
            {
                // Of the nine positional arguments, seven are colours and two are TinyLabel, so
                // the compiler cannot catch a misplaced colour. Keep the order in step with
                // MainEntryStyle's constructor.
                return new Styles.MainEntryStyle(Colors.BorderLight,
                                                 Colors.BorderPrimary,
                                                 Colors.BorderError,
                                                 Colors.BorderSuccess,
                                                 Colors.SurfacePrimary,
                                                 Colors.TextMedium,
                                                 TinyLabel,
                                                 Colors.TextError,
                                                 TinyLabel);
            }
        }
        public static Styles.CheckBoxStyle CheckBox => _current!.CheckBoxInner;
        /// <summary>
        /// Each read returns a new CheckBoxStyle, so changes made by overriding CheckBoxInner show
        /// up at the next read without any cache to reset.
        /// </summary>
        protected virtual Styles.CheckBoxStyle CheckBoxInner
        {
            get
            {
                // Thickness.Zero passes an all-zero margin or padding (left, top, right and bottom
                // all 0) as the last argument, and TinyLabel appears twice among the text styles.
                return new Styles.CheckBoxStyle(Colors.TextPrimary,
                                                SecondarySmallBodyBold,
                                                Colors.TextDark,
                                                TinyLabel,
                                                Colors.TextError,
                                                TinyLabel,
                                                Microsoft.Maui.Thickness.Zero);
            }
        }
        public static Styles.MobileNumberEntryStyle MobileNumberEntry => _current!.MobileNumberEntryInner;
        /// <summary>
        /// With sixteen positional arguments, this is the longest constructor call in the catalogue
        /// apart from OrderSummaryHeader, MenuFlowPageContainer, OrderDetailsComponent and
        /// OrderSummaryCartPriceDetails.
        /// </summary>
        protected virtual Styles.MobileNumberEntryStyle MobileNumberEntryInner
        {
            get
            {
                // GridLength(32d) is an absolute grid length of 32 device-independent units, not a
                // star or auto size, so that column or row stays 32 units wide whatever the
                // content. TextDark and TextMedium each appear in more than one slot, and
                // TinyLabel in three.
                return new Styles.MobileNumberEntryStyle(Colors.TextDark,
                                                         Colors.TextDark,
                                                         SecondaryBodyText,
                                                         TinyLabel,
                                                         Colors.TextMedium,
                                                         Colors.TextMedium,
                                                         SecondarySmallBodyPicker,
                                                         new Microsoft.Maui.GridLength(32d),
                                                         Colors.TextMedium,
                                                         TinyLabel,
                                                         Colors.TextError,
                                                         TinyLabel,
                                                         Colors.TextPrimary,
                                                         Colors.TextMedium,
                                                         SecondarySmallBodyEntry,
                                                         Colors.SurfacePrimary);
            }
        }
        public static Styles.SolbeLioDatePickerStyle SolbeLioDatePicker => _current!.SolbeLioDatePickerInner;
        /// <summary>
        /// A new SolbeLioDatePickerStyle is built on every read, so it picks up the colour and text
        /// members of whatever record is _current at that moment.
        /// </summary>
        protected virtual Styles.SolbeLioDatePickerStyle SolbeLioDatePickerInner
        {
            get
            {
                // "d" is the standard .NET short-date format specifier, so the displayed date
                // follows the current culture's short-date pattern. It sits in the first slot,
                // ahead of seventeen colour and style arguments that include the same four border
                // states MainEntry uses.
                return new Styles.SolbeLioDatePickerStyle("d",
                                                            Colors.TextDark,
                                                            Colors.TextPrimary,
                                                            Colors.TextMedium,
                                                            Colors.TextDark,
                                                            Colors.BorderLight,
                                                            Colors.BorderPrimary,
                                                            Colors.BorderError,
                                                            Colors.BorderSuccess,
                                                            Colors.TextMedium,
                                                            SecondarySmallBodyDatePicker,
                                                            SecondarySmallBody,
                                                            TinyLabel,
                                                            TinyLabel,
                                                            TinyLabel,
                                                            Colors.TextError,
                                                            TinyLabel);
            }
        }
        public static Styles.SolbeLioPickerStyle SolbeLioPicker => _current!.SolbeLioPickerInner;
        /// <summary>
        /// Shares the BorderLight and BorderPrimary pair and the SecondarySmallBodyPicker text
        /// style with MobileNumberEntry, so changing any of them through an override restyles both
        /// pickers.
        /// </summary>
        protected virtual Styles.SolbeLioPickerStyle SolbeLioPickerInner
        {
            get
            {
                // Seven positional arguments: a colour, TinyLabel, two text colours, the picker
                // text style and then two border colours.
                return new Styles.SolbeLioPickerStyle(Colors.TextDark,
                                                        TinyLabel,
                                                        Colors.TextPrimary,
                                                        Colors.TextMedium,
                                                        SecondarySmallBodyPicker,
                                                        Colors.BorderLight,
                                                        Colors.BorderPrimary);
            }
        }
        public static Styles.SolbeLioSimpleEditorStyle SolbeLioSimpleEditor => _current!.SolbeLioSimpleEditorInner;
        /// <summary>
        /// Each read builds a new SolbeLioSimpleEditorStyle from _current's shared colours and text
        /// styles.
        /// </summary>
        protected virtual Styles.SolbeLioSimpleEditorStyle SolbeLioSimpleEditorInner
        {
            get
            {
                // Uses two body styles, SecondarySmallBody and SecondarySmallBodyEditor, with
                // TinyLabel between them, and ends with the same light and primary border pair the
                // picker uses.
                return new Styles.SolbeLioSimpleEditorStyle(Colors.TextDark,
                                                              SecondarySmallBody,
                                                              TinyLabel,
                                                              SecondarySmallBodyEditor,
                                                              Colors.TextPrimary,
                                                              Colors.BorderLight,
                                                              Colors.BorderPrimary);
            }
        }
        public static Styles.ProfilePageMemberHeaderComponentStyle ProfilePageMemberHeaderComponent => _current!.ProfilePageMemberHeaderComponentInner;
        protected virtual Styles.ProfilePageMemberHeaderComponentStyle ProfilePageMemberHeaderComponentInner
        {
            get
            {
                // Pairs SurfaceBrandSecondary as the background with TextInvert for both text
                // styles, so the text stays readable only while those two colours keep
                // contrasting.
                return new Styles.ProfilePageMemberHeaderComponentStyle(Colors.SurfaceBrandSecondary,
                                                                        XLargeDisplayHeading,
                                                                        Colors.TextInvert,
                                                                        Styles.SecondarySmallBody,
                                                                        Colors.TextInvert);
            }
        }
        public static Styles.OrderSummaryHeaderComponentStyle OrderSummaryHeaderComponent => _current!.OrderSummaryHeaderComponentInner;
        /// <summary>
        /// Each read builds a new OrderSummaryHeaderComponentStyle from twenty-five positional
        /// values, the largest constructor call in this catalogue.
        /// </summary>
        protected virtual Styles.OrderSummaryHeaderComponentStyle OrderSummaryHeaderComponentInner
        {
            get
            {
                // TextInvert fills ten of the colour slots, so overriding that one colour in the
                // current record recolours most of this header. Thickness(14, 0) is 14 units left
                // and right and 0 top and bottom.
                return new Styles.OrderSummaryHeaderComponentStyle(Colors.SurfaceBrandSecondary,
                                                                    Colors.SurfaceBrandSecondaryLight,
                                                                    Styles.SecondarySmallBody,
                                                                    Colors.TextPrimary,
                                                                    Colors.IconBrandSecondary,
                                                                    Colors.IconDisabled,
                                                                    TinyLabelBold,
                                                                    Colors.TextInvert,
                                                                    Colors.TextInvert,
                                                                    Colors.TextInvert,
                                                                    XLargeDisplayHeading,
                                                                    Colors.TextInvert,
                                                                    SubHeading,
                                                                    Colors.TextInvert,
                                                                    SecondaryBodyText,
                                                                    Colors.TextInvert,
                                                                    Colors.TextInvert,
                                                                    XLargeDisplayHeading,
                                                                    Colors.TextInvert,
                                                                    Colors.TextInvert,
                                                                    new Microsoft.Maui.Thickness(14, 0),
                                                                    Colors.TextInvert,
                                                                    Colors.BrandSecondary,
                                                                    Colors.BrandSecondary,
                                                                    SecondarySmallBody);
            }
        }
        /// <summary>
        /// Adds each style with ResourceDictionary.Add(Style), which registers it as an implicit
        /// style keyed by its target type, so MAUI applies it to every matching control that sets
        /// no explicit Style. The values come from this instance's Inner members, not through
        /// _current, so the overrides of the record this method runs on are the ones that get
        /// registered.
        /// </summary>
        private void InitializeImplicitStyles()
        {
            // Application.Current must already exist, or the null-forgiving access throws. Because
            // each style is keyed by its target type, two styles here for the same type, or a
            // second run of this method on the same dictionary, would add a key that is already
            // present.
            Microsoft.Maui.Controls.Application.Current!.Resources.Add(StackLayoutStyleInner);
            Microsoft.Maui.Controls.Application.Current!.Resources.Add(GridStyleInner);
            Microsoft.Maui.Controls.Application.Current!.Resources.Add(ScrollViewStyleInner);
            Microsoft.Maui.Controls.Application.Current!.Resources.Add(CollectionViewStyleInner);
            Microsoft.Maui.Controls.Application.Current!.Resources.Add(CarouselViewStyleInner);
            Microsoft.Maui.Controls.Application.Current!.Resources.Add(ButtonStyleInner);
            Microsoft.Maui.Controls.Application.Current!.Resources.Add(SliderStyleInner);
            Microsoft.Maui.Controls.Application.Current!.Resources.Add(SolbeLioShellStyleInner);
            Microsoft.Maui.Controls.Application.Current!.Resources.Add(ExtendedTimePickerStyleInner);
        }
        /// <summary>
        /// These nine field-backed members have no public static forwarder next to them and reach
        /// the app through the registration in InitializeImplicitStyles. An override therefore only
        /// takes effect if it is in place on the record before that method runs.
        /// </summary>
        protected virtual Microsoft.Maui.Controls.Style StackLayoutStyleInner => _stackLayoutStyle;
        protected virtual Microsoft.Maui.Controls.Style GridStyleInner => _gridStyle;
        protected virtual Microsoft.Maui.Controls.Style ScrollViewStyleInner => _scrollViewStyle;
        protected virtual Microsoft.Maui.Controls.Style CollectionViewStyleInner => _collectionViewStyle;
        protected virtual Microsoft.Maui.Controls.Style CarouselViewStyleInner => _carouselViewStyle;
        protected virtual Microsoft.Maui.Controls.Style ButtonStyleInner => _buttonStyle;
        protected virtual Microsoft.Maui.Controls.Style SliderStyleInner => _sliderStyle;
        protected virtual Microsoft.Maui.Controls.Style SolbeLioShellStyleInner => _solbeLioShellStyle;
        protected virtual Microsoft.Maui.Controls.Style ExtendedTimePickerStyleInner => _extendedTimePickerStyle;
        public static Styles.MenuFlowProductTileStyle MenuFlowProductTile => _current!.MenuFlowProductTileInner;
        /// <summary>
        /// Each read builds a new MenuFlowProductTileStyle. Shadow1 and TinyLabel come through the
        /// static members, so they resolve against _current.
        /// </summary>
        protected virtual Styles.MenuFlowProductTileStyle MenuFlowProductTileInner
        {
            get
            {
                // BorderLight is passed twice in a row, in the third and fourth slots. A derived
                // record that wants two different borders has to change the matching argument
                // position, not the shared colour.
                return new Styles.MenuFlowProductTileStyle(Colors.SurfaceMinimal,
                                                           Styles.Shadow1,
                                                           Colors.BorderLight,
                                                           Colors.BorderLight,
                                                           Colors.ComponentSurfacePrimary,
                                                           Colors.TextPrimary,
                                                           Styles.SecondarySmallBody,
                                                           Colors.TextDark,
                                                           Styles.TinyLabel,
                                                           Colors.TextMedium,
                                                           Styles.TinyLabel);
            }
        }
        public static Styles.MenuFlowProductTileStyle MenuFlowProductGridTile => _current!.MenuFlowProductGridTileInner;
        /// <summary>
        /// Builds a MenuFlowProductTileStyle from exactly the same eleven arguments as
        /// MenuFlowProductTileInner, but as a separate virtual member. A derived record can
        /// therefore restyle the grid tile without changing the list tile.
        /// </summary>
        protected virtual Styles.MenuFlowProductTileStyle MenuFlowProductGridTileInner
        {
            get
            {
                return new Styles.MenuFlowProductTileStyle(Colors.SurfaceMinimal, Styles.Shadow1, Colors.BorderLight,
                                                           Colors.BorderLight,
                                                           Colors.ComponentSurfacePrimary,
                                                           Colors.TextPrimary,
                                                           Styles.SecondarySmallBody,
                                                           Colors.TextDark,
                                                           Styles.TinyLabel,
                                                           Colors.TextMedium,
                                                           Styles.TinyLabel);
            }
        }
        public static Styles.MenuFlowProductListNoPicComponentStyle MenuFlowProductListNoPicComponent => _current!.MenuFlowProductListNoPicComponentInner;
        /// <summary>
        /// A new MenuFlowProductListNoPicComponentStyle is built on each read. Shadow1 reaches it
        /// through the static member, so it follows _current.
        /// </summary>
        protected virtual Styles.MenuFlowProductListNoPicComponentStyle MenuFlowProductListNoPicComponentInner
        {
            get
            {
                // SecondarySmallBody with TextDark appears twice as the opening pairs, followed by
                // two icon colours around Shadow1, then TinyLabel, TextPrimary and the extra-light
                // border.
                return new Styles.MenuFlowProductListNoPicComponentStyle(Styles.SecondarySmallBody,
                                                                         Colors.TextDark,
                                                                         Styles.SecondarySmallBody,
                                                                         Colors.TextDark,
                                                                         Colors.IconPrimary,
                                                                         Styles.Shadow1,
                                                                         Colors.IconInvert,
                                                                         Styles.TinyLabel,
                                                                         Colors.TextPrimary,
                                                                         Colors.BorderXLight);
            }
        }
        public static Styles.MenuFlowPageContainerStyle MenuFlowPageContainer => _current!.MenuFlowPageContainerInner;
        /// <summary>
        /// Each read builds a new MenuFlowPageContainerStyle from twenty-eight positional values,
        /// drawn from _current through the static colour, text and shadow members.
        /// </summary>
        protected virtual Styles.MenuFlowPageContainerStyle MenuFlowPageContainerInner
        {
            get
            {
                // SubHeading appears three times and ComponentPrimaryBackground,
                // ComponentPrimaryText and IconSuccess each recur, so positions rather than values
                // tell the slots apart. Keep the order exactly aligned with the constructor when
                // adding or removing a parameter.
                return new Styles.MenuFlowPageContainerStyle(Colors.ComponentPrimaryBackground,
                                                             Colors.IconSuccess,
                                                             Styles.MenuHeader,
                                                             Colors.ComponentPrimaryText,
                                                             Styles.SubHeading,
                                                             Colors.TextPrimary,
                                                             Styles.SubHeading,
                                                             Colors.TextPrimary,
                                                             Styles.SecondarySmallBody,
                                                             Colors.TextPrimary,
                                                             Colors.ComponentPrimaryBackground,
                                                             Styles.TinyLabelBold,
                                                             Colors.ComponentPrimaryText,
                                                             Colors.ComponentPrimaryText,
                                                             Colors.ComponentPrimaryBackground,
                                                             Colors.IconSuccess,
                                                             Styles.SubHeading,
                                                             Colors.TextPrimary,
                                                             Styles.TinyLabel,
                                                             Colors.TextDark,
                                                             Colors.IconBrandPrimary,
                                                             Colors.IconSuccess,
                                                             Styles.NavSelected,
                                                             Colors.SurfacePrimary,
                                                             Colors.SurfacePrimary,
                                                             Colors.IconDark,
                                                             Styles.Shadow1,
                                                             Colors.BorderXLight);
            }
        }
        public static Styles.ProductMenuFlowHeaderComponentStyle ProductMenuFlowHeaderComponent => _current!.ProductMenuFlowHeaderComponentInner;
        /// <summary>
        /// Each read returns a new ProductMenuFlowHeaderComponentStyle. LargeHeading,
        /// SecondarySmallBody and TinyLabel each pair with TextDark, and BorderXLight comes last.
        /// </summary>
        protected virtual Styles.ProductMenuFlowHeaderComponentStyle ProductMenuFlowHeaderComponentInner
        {
            get
            {
                return new Styles.ProductMenuFlowHeaderComponentStyle(Styles.LargeHeading,
                                                                      Colors.TextDark,
                                                                      Styles.SecondarySmallBody,
                                                                      Colors.TextDark,
                                                                      Styles.TinyLabel,
                                                                      Colors.TextDark,
                                                                      Colors.BorderXLight);
            }
        }
        /// <summary>
        /// The public name is TabBarBadge, but it forwards to TabBarBadgeTextStyleInner, which
        /// returns the stored _tabBarBadgeTextStyle field. An override must target
        /// TabBarBadgeTextStyleInner.
        /// </summary>
        public static Styles.TabBarBadgeStyle TabBarBadge => _current!.TabBarBadgeTextStyleInner;
        protected virtual Styles.TabBarBadgeStyle TabBarBadgeTextStyleInner => _tabBarBadgeTextStyle;
        /// <summary>
        /// The selected and unselected tab bar text styles are stored TextStyle fields, so each
        /// read returns the same stored value rather than a new one.
        /// </summary>
        public static Styles.TextStyle TabBarSelectedTextStyle => _current!.TabBarSelectedTextStyleInner;
        protected virtual Styles.TextStyle TabBarSelectedTextStyleInner => _tabBarSelectedTextStyle;
        public static Styles.TextStyle TabBarUnselectedTextStyle => _current!.TabBarUnselectedTextStyleInner;
        protected virtual Styles.TextStyle TabBarUnselectedTextStyleInner => _tabBarUnselectedTextStyle;
        public static Styles.OnlineMenuItemComponentStyle OnlineMenuItemComponent => _current!.OnlineMenuItemComponentInner;
        /// <summary>
        /// Each read builds a new OnlineMenuItemComponentStyle. IconError is its last argument,
        /// after the MenuHeader style and the ComponentSecondaryText colour.
        /// </summary>
        protected virtual Styles.OnlineMenuItemComponentStyle OnlineMenuItemComponentInner
        {
            get
            {
                return new Styles.OnlineMenuItemComponentStyle(Colors.SurfaceMinimal, Styles.Shadow1, Styles.TinyLabel,
                                                               Colors.TextPrimary, Styles.SecondarySmallBody,
                                                               Colors.TextPrimary, Styles.MenuHeader,
                                                               Colors.ComponentSecondaryText, Colors.IconError);
            }
        }
        public static Styles.SmallRewardTileStyle SmallRewardTile => _current!.SmallRewardTileInner;
        /// <summary>
        /// Each read builds a new SmallRewardTileStyle with Shadow1, and pairs the NavText style
        /// with TextMedium.
        /// </summary>
        protected virtual Styles.SmallRewardTileStyle SmallRewardTileInner
        {
            get
            {
                return new Styles.SmallRewardTileStyle(Colors.SurfaceMinimal,
                                                       Styles.Shadow1,
                                                       Styles.NavText,
                                                       Colors.TextMedium,
                                                       Styles.SecondarySmallBody,
                                                       Colors.TextPrimary);
            }
        }
        public static Styles.MasterPageOnlineMenuCategoryTileStyle MasterPageOnlineMenuCategoryTile => _current!.MasterPageOnlineMenuCategoryTileInner;
        /// <summary>
        /// Four arguments only: surface colour, Shadow1, text colour and the MenuHeader text style.
        /// Note that the colour comes before the text style it applies to.
        /// </summary>
        protected virtual Styles.MasterPageOnlineMenuCategoryTileStyle MasterPageOnlineMenuCategoryTileInner
        {
            get
            {
                return new Styles.MasterPageOnlineMenuCategoryTileStyle(Colors.SurfaceMinimal, Styles.Shadow1, Colors.TextPrimary, Styles.MenuHeader);
            }
        }
        public static Styles.OfferTileStyle OfferTile => _current!.OfferTileInner;
        /// <summary>
        /// Each read builds a new OfferTileStyle. TinyLabelBold is passed twice, once after
        /// TextPrimary and once last, after ComponentPrimaryText.
        /// </summary>
        protected virtual Styles.OfferTileStyle OfferTileInner
        {
            get
            {
                return new Styles.OfferTileStyle(Colors.SurfaceMinimal,
                                                 Styles.Shadow1,
                                                 Colors.ComponentSurfacePrimary,
                                                 Colors.TextPrimary,
                                                 Styles.TinyLabelBold,
                                                 Colors.TextDark,
                                                 Styles.TinyLabel,
                                                 Colors.ComponentPrimaryBackground,
                                                 Colors.ComponentPrimaryText,
                                                 Styles.TinyLabelBold);
            }
        }
        public static Styles.PastOrderComponentStyle PastOrderComponent => _current!.PastOrderComponentInner;
        /// <summary>
        /// Each read builds a new PastOrderComponentStyle from twelve values. LargeHeading with
        /// TextPrimary appears twice before the surface colour.
        /// </summary>
        protected virtual Styles.PastOrderComponentStyle PastOrderComponentInner
        {
            get
            {
                return new Styles.PastOrderComponentStyle(Colors.TextPrimary, Styles.LargeHeading, Colors.TextPrimary,
                                                          Styles.LargeHeading, Colors.SurfaceMinimal, Colors.TextDark,
                                                          Styles.TinyLabel, Colors.TextPrimary, Styles.MenuHeader,
                                                          Colors.TextPrimary, Styles.TinyLabel, Colors.BorderMedium);
            }
        }
        public static Styles.CheckoutOrderConfigTileStyle CheckoutOrderConfigTile => _current!.CheckoutOrderConfigTileInner;
        /// <summary>
        /// Each read builds a new CheckoutOrderConfigTileStyle. TinyLabel fills four text-style
        /// slots and TinyLabelBold the last one.
        /// </summary>
        protected virtual Styles.CheckoutOrderConfigTileStyle CheckoutOrderConfigTileInner
        {
            get
            {
                return new Styles.CheckoutOrderConfigTileStyle(Colors.SurfaceMinimal, Styles.Shadow1, Styles.TinyLabel,
                                                               Colors.TextDark, Styles.MenuHeader, Colors.TextPrimary,
                                                               Styles.TinyLabel, Colors.TextPrimary, Colors.BorderMedium, Styles.TinyLabel,
                                                               Colors.TextPrimary, Styles.TinyLabel, Styles.TinyLabelBold);
            }
        }
        public static Styles.LoyaltyPointsCountTileStyle LoyaltyPointsCountTile => _current!.LoyaltyPointsCountTileInner;
        /// <summary>
        /// An expression-bodied getter still runs on every read, so it returns a new
        /// LoyaltyPointsCountTileStyle each time rather than a stored value.
        /// </summary>
        protected virtual Styles.LoyaltyPointsCountTileStyle LoyaltyPointsCountTileInner => new Styles.LoyaltyPointsCountTileStyle(XLargeDisplayHeading, Colors.TextPrimary);
        public static Styles.SmallRewardsStatusComponentStyle SmallRewardsStatusComponent => _current!.SmallRewardsStatusComponentInner;
        /// <summary>
        /// Each read builds a new SmallRewardsStatusComponentStyle from values read through
        /// _current.
        /// </summary>
        protected virtual Styles.SmallRewardsStatusComponentStyle SmallRewardsStatusComponentInner
        {
            get
            {
                // Thickness(12d) sets 12 units on all four sides. The trailing 0d is passed as
                // given, and BrandRewards sits just before TinyLabelBold and TextInvert.
                return new Styles.SmallRewardsStatusComponentStyle(Colors.SurfacePrimary, Styles.Shadow1, new Microsoft.Maui.Thickness(12d),
                                                                   Styles.MenuHeader, Colors.TextPrimary,
                                                                   Styles.NavSelected, Colors.TextDark,
                                                                   Colors.BrandRewards, Styles.TinyLabelBold, Colors.TextInvert,
                                                                   0d);
            }
        }
        public static Styles.MemberPointsTileStyle MemberPointsTile => _current!.MemberPointsTileInner;
        /// <summary>
        /// Each read builds a new MemberPointsTileStyle. Thickness(16d, 12d) gives 16 units left
        /// and right and 12 top and bottom.
        /// </summary>
        protected virtual Styles.MemberPointsTileStyle MemberPointsTileInner
        {
            get
            {
                // TextBrandRewards colours both the XLargeDisplayHeading value and the MenuHeader
                // label after it, so overriding that colour changes both lines of this tile
                // together.
                return new Styles.MemberPointsTileStyle(Colors.SurfacePrimary, Styles.Shadow1,
                                                        new Microsoft.Maui.Thickness(16d, 12d), Styles.MenuHeader,
                                                        Colors.TextPrimary, Styles.XLargeDisplayHeading,
                                                        Colors.TextBrandRewards, Styles.MenuHeader,
                                                        Colors.TextBrandRewards,
                                                        Styles.TinyLabel, Colors.TextMedium);
            }
        }
        public static Styles.LocationTileStyle LocationTile => _current!.LocationTileInner;
        /// <summary>
        /// Takes only the brand-primary light surface, and builds a new LocationTileStyle on every
        /// read.
        /// </summary>
        protected virtual Styles.LocationTileStyle LocationTileInner => new Styles.LocationTileStyle(Colors.SurfaceBrandPrimaryLight);
        public static Styles.ValidationPendingComponentStyle ValidationPendingComponent => _current!.ValidationPendingComponentInner;
        /// <summary>
        /// Each read builds a new ValidationPendingComponentStyle. After TinyLabelBold, TinyLabel
        /// and TextDark repeat as four identical pairs, so rows differ only by position.
        /// </summary>
        protected virtual Styles.ValidationPendingComponentStyle ValidationPendingComponentInner
        {
            get
            {
                return new Styles.ValidationPendingComponentStyle(Colors.SurfaceMinimal, Styles.Shadow1, Styles.TinyLabelBold,
                                                                  Colors.TextDark, Styles.TinyLabel,
                                                                  Colors.TextDark, Styles.TinyLabel, Colors.TextDark,
                                                                  Styles.TinyLabel, Colors.TextDark, Styles.TinyLabel,
                                                                  Colors.TextDark);
            }
        }
        public static Styles.CheckoutPaymentsComponentStyle CheckoutPaymentsComponent => _current!.CheckoutPaymentsComponentInner;
        /// <summary>
        /// Four arguments: SurfacePrimary, Shadow1, the SubHeading style and TextPrimary. A new
        /// instance is built on each read.
        /// </summary>
        protected virtual Styles.CheckoutPaymentsComponentStyle CheckoutPaymentsComponentInner
        {
            get
            {
                return new Styles.CheckoutPaymentsComponentStyle(Colors.SurfacePrimary, Styles.Shadow1, Styles.SubHeading,
                                                                 Colors.TextPrimary);
            }
        }
        public static Styles.OrderSummaryCartPriceDetailsComponentStyle OrderSummaryCartPriceDetailsComponent => _current!.OrderSummaryCartPriceDetailsComponentInner;
        /// <summary>
        /// The return type is written without the Styles. prefix here, which names the same nested
        /// type because this code is inside Styles. Each read builds a new instance from seventeen
        /// values.
        /// </summary>
        protected virtual OrderSummaryCartPriceDetailsComponentStyle OrderSummaryCartPriceDetailsComponentInner
        {
            get
            {
                // TextPrimary fills most colour slots and TextSuccess appears once, before
                // SecondaryBodyText. SecondaryBodyTextBold sits between two SecondaryBodyText
                // uses, so watch positions when editing.
                return new Styles.OrderSummaryCartPriceDetailsComponentStyle(Colors.SurfaceBrandSecondaryLight, Colors.TextPrimary, Styles.SecondarySmallBodyBold,
                                                                             Colors.TextPrimary, Styles.SecondarySmallBody, Colors.TextPrimary,
                                                                             Colors.TextPrimary, Colors.TextPrimary, Colors.TextPrimary,
                                                                             Colors.TextSuccess, Styles.SecondaryBodyText,
                                                                             Colors.TextPrimary, Styles.SecondaryBodyText,
                                                                             Colors.TextPrimary, Styles.SecondaryBodyTextBold,
                                                                             Styles.SecondaryBodyText, Colors.TextPrimary);
            }
        }
        public static Styles.ProfileTabListElementComponentStyle ProfileTabListElementComponent => _current!.ProfileTabListElementComponentInner;
        /// <summary>
        /// Two arguments, TextPrimary then MenuHeader, built afresh on every read.
        /// </summary>
        protected virtual Styles.ProfileTabListElementComponentStyle ProfileTabListElementComponentInner
        {
            get
            {
                return new Styles.ProfileTabListElementComponentStyle(Colors.TextPrimary, Styles.MenuHeader);
            }
        }
        public static Styles.OrderSummaryCartEmptyViewStyle OrderSummaryCartEmptyView => _current!.OrderSummaryCartEmptyViewInner;
        /// <summary>
        /// Thickness(62d, 0d) is 62 units left and right and 0 top and bottom. Heading is read
        /// through the static member on _current, like the other text styles.
        /// </summary>
        protected virtual Styles.OrderSummaryCartEmptyViewStyle OrderSummaryCartEmptyViewInner
        {
            get
            {
                return new Styles.OrderSummaryCartEmptyViewStyle(new Microsoft.Maui.Thickness(62d, 0d), Colors.TextDark, Heading,
                                                                 Colors.TextDark, Styles.SecondarySmallBody);
            }
        }
        public static Styles.SignInSignUpTypeComponentStyle SignUpTypeComponentStyle => _current!.SignUpTypeComponentInner;
        /// <summary>
        /// The public name is SignUpTypeComponentStyle, while the Inner member is
        /// SignUpTypeComponentInner and the type is SignInSignUpTypeComponentStyle. Overrides
        /// target SignUpTypeComponentInner.
        /// </summary>
        protected virtual Styles.SignInSignUpTypeComponentStyle SignUpTypeComponentInner
        {
            get
            {
                // Thickness(0d, 21.75) is 0 units left and right and 21.75 top and bottom. It is
                // the last argument, after SurfacePrimary, BorderLight, MenuHeader and
                // TextPrimary.
                return new Styles.SignInSignUpTypeComponentStyle(Colors.SurfacePrimary, Colors.BorderLight,
                                                                 Styles.MenuHeader, Colors.TextPrimary, new Microsoft.Maui.Thickness(0d, 21.75));
            }
        }
        public static Styles.LogInSignUpTabComponentStyle LogInSignUpTabComponent => _current!.LogInSignUpTabComponentInner;
        /// <summary>
        /// Each read builds a new LogInSignUpTabComponentStyle. The trailing -1d is passed as given
        /// after the brand-primary border colour.
        /// </summary>
        protected virtual Styles.LogInSignUpTabComponentStyle LogInSignUpTabComponentInner
        {
            get
            {
                return new Styles.LogInSignUpTabComponentStyle(Colors.SurfacePrimary, Styles.Shadow1, Styles.SecondaryBodyText,
                                                               Colors.TextDark, Styles.SubHeading, Colors.TextBrandPrimary,
                                                               Colors.BorderBrandPrimary, -1d);
            }
        }
        public static Styles.SearchBarComponentStyle SearchBarComponent => _current!.SearchBarComponentInner;
        /// <summary>
        /// ModHeaderEntry is passed without the Styles. prefix. Inside Styles it names the same
        /// member, so it resolves the same way as the prefixed references.
        /// </summary>
        protected virtual Styles.SearchBarComponentStyle SearchBarComponentInner
        {
            get
            {
                // Two text colours follow LargeHeading, TextPrimary first and TextLight second,
                // then IconPrimary and the entry style.
                return new Styles.SearchBarComponentStyle(Styles.LargeHeading, Colors.TextPrimary, Colors.TextLight,
                                                          Colors.IconPrimary, ModHeaderEntry);
            }
        }
        public static Styles.AddressSearchBarComponentStyle AddressSearchBarComponent => _current!.AddressSearchBarComponentInner;
        /// <summary>
        /// SecondaryBodyText appears both first and last, with TextPrimary and TextLight between
        /// them. A new AddressSearchBarComponentStyle is built on each read.
        /// </summary>
        protected virtual AddressSearchBarComponentStyle AddressSearchBarComponentInner
        {
            get
            {
                return new Styles.AddressSearchBarComponentStyle(Styles.SecondaryBodyText, Colors.TextPrimary, Colors.TextLight,
                                                                 Styles.SecondaryBodyText);
            }
        }
        public static Styles.CartItemTileStyle CartItemTile => _current!.CartItemTileInner;
        /// <summary>
        /// Each read builds a new CartItemTileStyle from seventeen values.
        /// </summary>
        protected virtual Styles.CartItemTileStyle CartItemTileInner
        {
            get
            {
                // Transparent is written with its full MAUI graphics path because the bare Colors
                // used everywhere else names a different type, one with members such as
                // TextPrimary. Keep the full name, or this first argument would resolve against
                // that other Colors.
                return new Styles.CartItemTileStyle(Microsoft.Maui.Graphics.Colors.Transparent,
                                                    Styles.SecondaryBodyTextBold, Colors.TextPrimary,
                                                    Styles.SecondaryBodyTextBold, Colors.TextBrandRewards,
                                                    Colors.TextPrimary, Styles.SecondarySmallBody,
                                                    Colors.TextDark, Colors.SurfaceBrandSecondaryLight,
                                                    Colors.IconDark, Styles.SecondarySmallBodyBold,
                                                    Colors.TextPrimary, Styles.SecondarySmallBody, Colors.TextPrimary,
                                                    Styles.TinyLabel, Colors.TextPrimary,
                                                    Colors.BorderXLight);
            }
        }
        public static Styles.CardRewardItemTile CartRewardItemTile => _current!.CartRewardItemTileInner;
        /// <summary>
        /// The public name is CartRewardItemTile, but its type is CardRewardItemTile. Overrides
        /// target CartRewardItemTileInner and must return that type.
        /// </summary>
        protected virtual Styles.CardRewardItemTile CartRewardItemTileInner
        {
            get
            {
                // Unlike CartItemTile, this call takes no leading background colour. It starts
                // directly with the two SecondaryBodyTextBold styles and uses SurfaceBrandRewards
                // as its surface.
                return new Styles.CardRewardItemTile(Styles.SecondaryBodyTextBold,
                                                     Colors.TextPrimary, Styles.SecondaryBodyTextBold,
                                                     Colors.TextPrimary, Colors.TextBrandRewards,
                                                     Styles.SecondarySmallBody, Colors.TextDark,
                                                     Colors.SurfaceBrandRewards, Styles.SecondarySmallBodyBold,
                                                     Colors.TextDark,
                                                     Styles.SecondarySmallBody, Colors.TextDark,
                                                     Styles.TinyLabel, Colors.TextPrimary,
                                                     Colors.BorderXLight);
            }
        }
        public static Styles.OrderDetailsComponentStyle OrderDetailsComponent => _current!.OrderDetailsComponentInner;
        /// <summary>
        /// Each read builds a new OrderDetailsComponentStyle from twenty-four values, read through
        /// _current.
        /// </summary>
        protected virtual Styles.OrderDetailsComponentStyle OrderDetailsComponentInner
        {
            get
            {
                // SecondarySmallBody recurs with TextSuccess, TextMedium and TextBrandSecondary,
                // and TextError stands alone before the last two pairs. Positions, not values,
                // tell these rows apart, so keep them in step with the constructor.
                return new Styles.OrderDetailsComponentStyle(Colors.ComponentSurfacePrimary, Styles.Shadow1, Styles.SubHeading,
                                                             Colors.TextPrimary, Colors.BorderXLight, Styles.SecondarySmallBody,
                                                             Colors.TextSuccess, Styles.SecondarySmallBody,
                                                             Colors.TextMedium, Styles.SecondarySmallBody,
                                                             Colors.TextMedium, Styles.SecondarySmallBody,
                                                             Colors.TextBrandSecondary, Styles.SecondarySmallBody,
                                                             Colors.TextMedium, Styles.SecondarySmallBodyBold,
                                                             Colors.TextPrimary, Styles.SecondarySmallBodyBold,
                                                             Colors.TextPrimary,
                                                             Colors.TextError, Styles.SecondarySmallBody,
                                                             Colors.TextMedium, Styles.SecondarySmallBody,
                                                             Colors.TextMedium);
            }
        }
        public static Styles.OrderDetailsMenuFlowActivationTileStyle OrderDetailsMenuFlowActivationTile => _current!.OrderDetailsMenuFlowActivationTileInner;
        /// <summary>
        /// Each read builds a new OrderDetailsMenuFlowActivationTileStyle. Its first nine arguments
        /// match OrderDetailsItemTile's, and the two differ only at the end.
        /// </summary>
        protected virtual Styles.OrderDetailsMenuFlowActivationTileStyle OrderDetailsMenuFlowActivationTileInner
        {
            get
            {
                // This call ends with SecondarySmallBody and TextMedium, ten arguments in all.
                return new Styles.OrderDetailsMenuFlowActivationTileStyle(Colors.BorderXLight, Styles.SecondarySmallBodyBold,
                                                                          Colors.TextPrimary, Colors.TextError, Styles.SecondarySmallBodyBold,
                                                                          Colors.TextDark, Colors.TextBrandRewards,
                                                                          Colors.TextError, Styles.SecondarySmallBody,
                                                                          Colors.TextMedium);
            }
        }
        public static Styles.OrderDetailsItemTileStyle OrderDetailsItemTile => _current!.OrderDetailsItemTileInner;
        /// <summary>
        /// Same opening nine arguments as the activation tile, but it ends with TextPrimary and
        /// then TextMedium, eleven arguments in all. Editing one of these two getters does not
        /// change the other.
        /// </summary>
        protected virtual Styles.OrderDetailsItemTileStyle OrderDetailsItemTileInner
        {
            get
            {
                return new Styles.OrderDetailsItemTileStyle(Colors.BorderXLight, Styles.SecondarySmallBodyBold,
                                                            Colors.TextPrimary, Colors.TextError, Styles.SecondarySmallBodyBold,
                                                            Colors.TextDark, Colors.TextBrandRewards,
                                                            Colors.TextError, Styles.SecondarySmallBody,
                                                            Colors.TextPrimary,
                                                            Colors.TextMedium);
            }
        }
        public static Styles.PaymentMethodTileStyle PaymentMethodTile => _current!.PaymentMethodTileInner;
        /// <summary>
        /// Each read builds a new PaymentMethodTileStyle. It is the one composite here that takes
        /// Shadow3, and its last three values carry the error state: TextError, BorderError and
        /// SurfaceErrorLight.
        /// </summary>
        protected virtual Styles.PaymentMethodTileStyle PaymentMethodTileInner
        {
            get
            {
                // TinyLabel is paired first with TextMedium and then with TextError, so the second
                // pair styles the error text.
                return new Styles.PaymentMethodTileStyle(Styles.SecondaryBodyTextBold, Colors.TextPrimary,
                                                         Colors.BorderLight, Colors.SurfacePrimary,
                                                         Styles.Shadow3, Styles.TinyLabel,
                                                         Colors.TextMedium, Styles.TinyLabel,
                                                         Colors.TextError, Colors.BorderError, Colors.SurfaceErrorLight);
            }
        }
        public static Styles.PaymentMethodsStyle PaymentMethods => _current!.PaymentMethodsInner;
        /// <summary>
        /// Two arguments, SecondaryBodyTextBold and TextPrimary, built afresh on every read.
        /// </summary>
        protected virtual Styles.PaymentMethodsStyle PaymentMethodsInner
        {
            get
            {
                return new Styles.PaymentMethodsStyle(Styles.SecondaryBodyTextBold, Colors.TextPrimary);
            }
        }
        public static Styles.OpeningHoursTileComponentStyle OpeningHoursTileComponent => _current!.OpeningHoursTileComponentInner;
        /// <summary>
        /// Three arguments: TinyLabel, TextPrimary and TinyLabelBold. The bold style comes through
        /// _current like the rest.
        /// </summary>
        protected virtual Styles.OpeningHoursTileComponentStyle OpeningHoursTileComponentInner
        {
            get
            {
                return new Styles.OpeningHoursTileComponentStyle(Styles.TinyLabel, Colors.TextPrimary, Styles.TinyLabelBold);
            }
        }
        public static Styles.LastOrderCardComponentStyle LastOrderCardComponent => _current!.LastOrderCardComponentInner;
        /// <summary>
        /// Each read builds a new LastOrderCardComponentStyle from eleven values, read through
        /// _current.
        /// </summary>
        protected virtual Styles.LastOrderCardComponentStyle LastOrderCardComponentInner
        {
            get
            {
                // TinyLabel with TextDark appears twice before the MenuHeader and TextPrimary
                // pair, and a final TinyLabel with TextPrimary closes the list.
                return new Styles.LastOrderCardComponentStyle(Colors.ComponentSurfacePrimary, Styles.Shadow1, Colors.BorderLight,
                                                              Styles.TinyLabel, Colors.TextDark, Styles.TinyLabel,
                                                              Colors.TextDark, Styles.MenuHeader, Colors.TextPrimary,
                                                              Styles.TinyLabel, Colors.TextPrimary);
            }
        }
        /// <summary>
        /// Forwards to PastOrderCardComponentInner on _current in the same way as the accessors
        /// above, so a derived record restyles it by overriding that member.
        /// </summary>
        public static Styles.PastOrderCardComponentStyle PastOrderCardComponent => _current!.PastOrderCardComponentInner;
    }
}
