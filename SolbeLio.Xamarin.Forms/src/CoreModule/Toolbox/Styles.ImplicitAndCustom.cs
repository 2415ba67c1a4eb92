/*
 * Supplies the app's theme values in two ways. A private routine registers a fixed set of Style
 * objects in the running application's resource dictionary, where Xamarin.Forms applies them
 * implicitly by target type. The rest pairs each public static accessor with a protected virtual
 * Inner property on the shared `_current` instance. Callers write `Styles.OfferTile`, and a
 * derived theme record overrides only the Inner members it wants to change. Most component styles
 * are built from `Colors` tokens and from text and shadow members of this record, such as
 * SecondarySmallBody and Shadow1.
 */
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;

namespace SolbeLio.Xamarin.Forms.CoreModule.Toolbox;

public abstract partial record Styles
{
    /// <summary>
    /// Registers the ten implicit styles in Application.Current.Resources, so Application.Current
    /// must already be set or the Resources access throws a NullReferenceException.
    /// ResourceDictionary.Add(Style) keys a style that has no Class by the full name of its target
    /// type. A second call, or two of these styles sharing one TargetType, therefore fails on a
    /// duplicate key, so this must run once per dictionary.
    /// </summary>
    private void InitializeImplicitStyles()
    {
        // Each Add reads the virtual getter, so the Style registered is whatever the active
        // derived record's override returns at the moment this runs.
        Application.Current.Resources.Add(FrameStyleInner);
        Application.Current.Resources.Add(StackLayoutStyleInner);
        Application.Current.Resources.Add(GridStyleInner);
        Application.Current.Resources.Add(ScrollViewStyleInner);
        Application.Current.Resources.Add(CollectionViewStyleInner);
        Application.Current.Resources.Add(CarouselViewStyleInner);
        Application.Current.Resources.Add(ButtonStyleInner);
        Application.Current.Resources.Add(SliderStyleInner);
        Application.Current.Resources.Add(SolbeLioShellStyleInner);
        Application.Current.Resources.Add(ExtendedTimePickerStyleInner);
    }

    #region Implicit Styles

    /// <summary>
    /// These getter-only auto-properties have no initializer, so in this record they hold null
    /// unless a constructor of this record assigns them or a derived record overrides them.
    /// </summary>
    protected virtual Style FrameStyleInner { get; }
    protected virtual Style StackLayoutStyleInner { get; }
    protected virtual Style GridStyleInner { get; }
    protected virtual Style ScrollViewStyleInner { get; }
    protected virtual Style CollectionViewStyleInner { get; }
    protected virtual Style CarouselViewStyleInner { get; }
    protected virtual Style ButtonStyleInner { get; }
    protected virtual Style SliderStyleInner { get; }
    protected virtual Style SolbeLioShellStyleInner { get; }
    protected virtual Style ExtendedTimePickerStyleInner { get; }

    #endregion

    #region Custom Styles

    /// <summary>
    /// Each public static accessor forwards to a protected virtual Inner property on `_current`, so
    /// the active theme instance decides the value; `_current` must be assigned before any accessor
    /// is read or the member access throws.
    /// </summary>
    public static MenuFlowProductTileStyle MenuFlowProductTile => _current.MenuFlowProductTileInner;

    /// <summary>
    /// Expression-bodied, so every read of MenuFlowProductTile constructs a new
    /// MenuFlowProductTileStyle from the token values at that moment instead of caching one.
    /// </summary>
    protected virtual MenuFlowProductTileStyle MenuFlowProductTileInner => new MenuFlowProductTileStyle(Colors.SurfaceMinimal, Shadow1, Colors.BorderLight, Colors.BorderLight, Colors.ComponentSurfacePrimary, Colors.TextPrimary, SecondarySmallBody, Colors.TextDark, TinyLabel, Colors.TextMedium, TinyLabel);

    public static MenuFlowProductTileStyle MenuFlowProductGridTile => _current.MenuFlowProductGridTileInner;

    /// <summary>
    /// Takes exactly the same arguments as MenuFlowProductTileInner but is a separate virtual, so a
    /// theme can restyle the grid variant without changing MenuFlowProductTile, and the reverse.
    /// </summary>
    protected virtual MenuFlowProductTileStyle MenuFlowProductGridTileInner => new MenuFlowProductTileStyle(Colors.SurfaceMinimal, Shadow1, Colors.BorderLight, Colors.BorderLight, Colors.ComponentSurfacePrimary, Colors.TextPrimary, SecondarySmallBody, Colors.TextDark, TinyLabel, Colors.TextMedium, TinyLabel);

    /// <summary>
    /// Colors.IconPrimary and Colors.IconInvert appear as separate arguments, so the two can be
    /// themed independently.
    /// </summary>
    public static MenuFlowProductListNoPicComponentStyle MenuFlowProductListNoPicComponent => _current.MenuFlowProductListNoPicComponentInner;

    protected virtual MenuFlowProductListNoPicComponentStyle MenuFlowProductListNoPicComponentInner
        => new MenuFlowProductListNoPicComponentStyle(SecondarySmallBody, Colors.TextDark, SecondarySmallBody, Colors.TextDark, Colors.IconPrimary, Shadow1, Colors.IconInvert, TinyLabel,
        Colors.TextPrimary, Colors.BorderXLight);

    public static MenuFlowPageContainerStyle MenuFlowPageContainer => _current.MenuFlowPageContainerInner;

    /// <summary>
    /// Twenty-eight arguments are matched purely by position, and many neighbours repeat the same
    /// tokens, such as ComponentPrimaryBackground at positions 1, 11 and 15. When editing, count
    /// positions against the constructor rather than relying on the pattern.
    /// </summary>
    protected virtual MenuFlowPageContainerStyle MenuFlowPageContainerInner
       => new MenuFlowPageContainerStyle(Colors.ComponentPrimaryBackground, Colors.IconSuccess, MenuHeader, Colors.ComponentPrimaryText, SubHeading, Colors.TextPrimary, SubHeading, Colors.TextPrimary, SecondarySmallBody, Colors.TextPrimary, Colors.ComponentPrimaryBackground, TinyLabelBold, Colors.ComponentPrimaryText, Colors.ComponentPrimaryText, Colors.ComponentPrimaryBackground, Colors.IconSuccess, SubHeading, Colors.TextPrimary, TinyLabel, Colors.TextDark, Colors.IconBrandPrimary,
       Colors.IconSuccess, NavSelected, Colors.SurfacePrimary, Colors.SurfacePrimary, Colors.IconDark, Shadow1, Colors.BorderXLight);

    public static ProductMenuFlowHeaderComponentStyle ProductMenuFlowHeaderComponent => _current.ProductMenuFlowHeaderComponentInner;

    /// <summary>
    /// LargeHeading is used only for the first text argument here, while the other two text slots
    /// use smaller styles.
    /// </summary>
    protected virtual ProductMenuFlowHeaderComponentStyle ProductMenuFlowHeaderComponentInner
       => new ProductMenuFlowHeaderComponentStyle(LargeHeading, Colors.TextDark, SecondarySmallBody, Colors.TextDark, TinyLabel, Colors.TextDark,
                                                    Colors.BorderXLight);

    /// <summary>
    /// The public name TabBarBadge reads TabBarBadgeTextStyleInner, so a theme changes the badge by
    /// overriding that member.
    /// </summary>
    public static Styles.TabBarBadgeStyle TabBarBadge => _current.TabBarBadgeTextStyleInner;

    /// <summary>
    /// An auto-property initializer cannot refer to `this`, so TabBadge here is a static member. It
    /// is read once when the Styles instance is constructed, and every later read returns that
    /// stored object, unlike the expression-bodied Inner properties.
    /// </summary>
    protected virtual Styles.TabBarBadgeStyle TabBarBadgeTextStyleInner { get; } = TabBadge;

    public static TextStyle TabBarSelectedTextStyle => _current.TabBarSelectedTextStyleInner;

    /// <summary>
    /// Stored at construction in the same way, so TabBarSelectedTextStyle returns the same object
    /// on every read for a given `_current`.
    /// </summary>
    protected virtual TextStyle TabBarSelectedTextStyleInner { get; } = TabBarSelected;

    public static TextStyle TabBarUnselectedTextStyle => _current.TabBarUnselectedTextStyleInner;

    /// <summary>
    /// The base getter has no setter, so a derived record can only change the unselected tab text
    /// by overriding this property.
    /// </summary>
    protected virtual TextStyle TabBarUnselectedTextStyleInner { get; } = TabBarUnselected;

    public static OnlineMenuItemComponentStyle OnlineMenuItemComponent => _current.OnlineMenuItemComponentInner;

    protected virtual OnlineMenuItemComponentStyle OnlineMenuItemComponentInner => new OnlineMenuItemComponentStyle(Colors.SurfaceMinimal, Shadow1,
        TinyLabel, Colors.TextPrimary, SecondarySmallBody, Colors.TextPrimary, TinyLabelBold, Colors.ComponentSecondaryText, Colors.ComponentSecondaryBackground);

    public static MasterPageOnlineMenuCategoryTileStyle MasterPageOnlineMenuCategoryTile => _current.MasterPageOnlineMenuCategoryTileInner;

    /// <summary>
    /// Only four arguments; MenuHeader sets the tile's title text.
    /// </summary>
    protected virtual MasterPageOnlineMenuCategoryTileStyle MasterPageOnlineMenuCategoryTileInner => new MasterPageOnlineMenuCategoryTileStyle(Colors.SurfaceMinimal, Shadow1, Colors.TextPrimary, MenuHeader);

    public static OfferTileStyle OfferTile => _current.OfferTileInner;

    protected virtual OfferTileStyle OfferTileInner => new OfferTileStyle(Colors.SurfaceMinimal, Shadow1,
        Colors.ComponentSurfacePrimary, Colors.TextPrimary, TinyLabelBold, Colors.TextDark, TinyLabel, Colors.ComponentPrimaryBackground, Colors.ComponentPrimaryText, TinyLabelBold);

    public static PastOrderComponentStyle PastOrderComponent => _current.PastOrderComponentInner;

    protected virtual PastOrderComponentStyle PastOrderComponentInner => new PastOrderComponentStyle(Colors.TextPrimary, LargeHeading, Colors.TextPrimary, LargeHeading, Colors.SurfaceMinimal, Colors.TextDark, TinyLabel, Colors.TextPrimary,
        MenuHeader, Colors.TextPrimary, TinyLabel, Colors.BorderMedium);

    public static CheckoutOrderConfigTileStyle CheckoutOrderConfigTile => _current.CheckoutOrderConfigTileInner;

    protected virtual CheckoutOrderConfigTileStyle CheckoutOrderConfigTileInner => new CheckoutOrderConfigTileStyle(Colors.SurfaceMinimal, Shadow1, TinyLabel, Colors.TextDark,
        MenuHeader, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, Colors.BorderMedium, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextPrimary);

    public static LoyaltyPointsCountTileStyle LoyaltyPointsCountTile => _current.LoyaltyPointsCountTileInner;

    /// <summary>
    /// Uses the largest display heading with the primary text color, and takes no surface or shadow
    /// arguments.
    /// </summary>
    protected virtual LoyaltyPointsCountTileStyle LoyaltyPointsCountTileInner => new LoyaltyPointsCountTileStyle(XLargeDisplayHeading, Colors.TextPrimary);

    public static SmallRewardsStatusComponentStyle SmallRewardsStatusComponent => _current.SmallRewardsStatusComponentInner;

    /// <summary>
    /// Thickness(12) is the uniform form, 12 units on all four sides. It is written inline rather
    /// than taken from a shared token, so overriding any other value here does not change it.
    /// </summary>
    protected virtual SmallRewardsStatusComponentStyle SmallRewardsStatusComponentInner =>
         new SmallRewardsStatusComponentStyle(Colors.SurfacePrimary, Shadow1, new Thickness(12), SubHeading, Colors.TextPrimary, NavSelected, Colors.TextDark, Colors.BrandRewards, TinyLabelBold, Colors.TextInvert);

    public static MemberPointsTileStyle MemberPointsTile => _current.MemberPointsTileInner;

    protected virtual MemberPointsTileStyle MemberPointsTileInner => new MemberPointsTileStyle(Colors.SurfacePrimary, Shadow1, SubHeading, Colors.TextPrimary,
        XLargeDisplayHeading, Colors.TextBrandRewards, MenuHeader, Colors.TextBrandRewards, MenuHeader, TinyLabel, Colors.TextMedium);

    public static LocationTileStyle LocationTile => _current.LocationTileInner;

    /// <summary>
    /// Takes a single color, so this tile's only themed value is its brand-light surface.
    /// </summary>
    protected virtual LocationTileStyle LocationTileInner => new LocationTileStyle(Colors.SurfaceBrandPrimaryLight);

    public static ValidationPendingComponentStyle ValidationPendingComponent => _current.ValidationPendingComponentInner;

    /// <summary>
    /// After the opening TinyLabelBold and TextDark pair, the same TinyLabel and TextDark pair
    /// repeats four times, filling arguments 5 to 12.
    /// </summary>
    protected virtual ValidationPendingComponentStyle ValidationPendingComponentInner
        => new ValidationPendingComponentStyle(Colors.SurfaceMinimal, Shadow1, TinyLabelBold, Colors.TextDark, TinyLabel, Colors.TextDark, TinyLabel, Colors.TextDark, TinyLabel, Colors.TextDark, TinyLabel, Colors.TextDark);

    public static CheckoutPaymentsComponentStyle CheckoutPaymentsComponent => _current.CheckoutPaymentsComponentInner;

    protected virtual CheckoutPaymentsComponentStyle CheckoutPaymentsComponentInner => new CheckoutPaymentsComponentStyle(Colors.SurfacePrimary, Shadow1, SubHeading,
        Colors.TextPrimary);

    public static OrderSummaryCartPriceDetailsComponentStyle OrderSummaryCartPriceDetailsComponent => _current.OrderSummaryCartPriceDetailsComponentInner;

    /// <summary>
    /// Fifteen positional arguments. TextSuccess sits at position 8, between runs of TextPrimary,
    /// so that one element can stand out in the success color.
    /// </summary>
    protected virtual OrderSummaryCartPriceDetailsComponentStyle OrderSummaryCartPriceDetailsComponentInner
        => new OrderSummaryCartPriceDetailsComponentStyle(Colors.SurfaceBrandSecondaryLight, Colors.TextPrimary, SecondarySmallBodyBold, Colors.TextPrimary, SecondarySmallBody, Colors.TextPrimary, Colors.TextPrimary,
        Colors.TextSuccess, SecondaryBodyText, Colors.TextPrimary, SecondaryBodyText, Colors.TextPrimary, SecondaryBodyTextBold, SecondaryBodyText, Colors.TextPrimary);

    public static ProfileTabListElementComponentStyle ProfileTabListElementComponent => _current.ProfileTabListElementComponentInner;

    protected virtual ProfileTabListElementComponentStyle ProfileTabListElementComponentInner
        => new ProfileTabListElementComponentStyle(Colors.TextPrimary, MenuHeader);

    public static OrderSummaryCartEmptyViewStyle OrderSummaryCartEmptyView => _current.OrderSummaryCartEmptyViewInner;

    /// <summary>
    /// Thickness(62, 0) is the horizontal and vertical form: 62 on the left and right, 0 on the top
    /// and bottom.
    /// </summary>
    protected virtual OrderSummaryCartEmptyViewStyle OrderSummaryCartEmptyViewInner
        => new OrderSummaryCartEmptyViewStyle(new Thickness(62, 0), Colors.TextDark, Heading, Colors.TextDark, SecondarySmallBody);

    /// <summary>
    /// The public accessor is SignUpTypeComponentStyle while its Inner member is
    /// SignUpTypeComponentInner, so overrides go on the latter.
    /// </summary>
    public static SignInSignUpTypeComponentStyle SignUpTypeComponentStyle => _current.SignUpTypeComponentInner;

    /// <summary>
    /// Thickness(0, 21.75) gives 0 on the left and right and 21.75 on the top and bottom.
    /// </summary>
    protected virtual SignInSignUpTypeComponentStyle SignUpTypeComponentInner
        => new SignInSignUpTypeComponentStyle(Colors.SurfacePrimary, Colors.BorderLight, MenuHeader, Colors.TextPrimary, new Thickness(0, 21.75));

    public static LogInSignUpTabComponentStyle LogInSignUpTabComponent => _current.LogInSignUpTabComponentInner;

    protected virtual LogInSignUpTabComponentStyle LogInSignUpTabComponentInner =>
        new LogInSignUpTabComponentStyle(Colors.SurfacePrimary, Shadow1, SecondaryBodyText, Colors.TextDark, SubHeading, Colors.TextBrandPrimary, Colors.BorderBrandPrimary);

    public static SearchBarComponentStyle SearchBarComponent => _current.SearchBarComponentInner;

    protected virtual SearchBarComponentStyle SearchBarComponentInner =>
        new SearchBarComponentStyle(LargeHeading, Colors.TextPrimary, Colors.TextLight, Colors.IconPrimary, ModHeader);

    public static CartItemTileStyle CartItemTile => _current.CartItemTileInner;

    /// <summary>
    /// Color.Transparent is the Xamarin.Forms constant rather than a `Colors` token, so changing
    /// theme colors never alters this first argument.
    /// </summary>
    protected virtual CartItemTileStyle CartItemTileInner => new CartItemTileStyle(Color.Transparent, SecondaryBodyTextBold, Colors.TextPrimary,
        SecondaryBodyTextBold, Colors.TextBrandRewards, Colors.TextPrimary, SecondarySmallBody, Colors.TextDark, TinyLabel, Colors.TextPrimary, Colors.BorderXLight);

    public static CardRewardItemTile CartRewardItemTile => _current.CartRewardItemTileInner;

    /// <summary>
    /// Fifteen positional arguments. Changing one of them means overriding the whole property and
    /// repeating the other fourteen, because they are passed in a single constructor call.
    /// </summary>
    protected virtual CardRewardItemTile CartRewardItemTileInner => new CardRewardItemTile(SecondaryBodyTextBold, Colors.TextPrimary,
        SecondaryBodyTextBold, Colors.TextPrimary, Colors.TextBrandRewards, SecondarySmallBody, Colors.TextDark,
        Colors.SurfaceBrandRewards, SecondarySmallBodyBold, Colors.TextDark, SecondarySmallBody, Colors.TextDark, TinyLabel, Colors.TextPrimary, Colors.BorderXLight);

    public static OrderDetailsComponentStyle OrderDetailsComponent => _current.OrderDetailsComponentInner;

    /// <summary>
    /// Twenty-five positional arguments, with TextError at positions 18 and 21 and TextSuccess at
    /// position 7. A theme that needs a different value anywhere must override this property and
    /// supply the full list again.
    /// </summary>
    protected virtual OrderDetailsComponentStyle OrderDetailsComponentInner =>
        new OrderDetailsComponentStyle(Colors.ComponentSurfacePrimary, Shadow1, SubHeading, Colors.TextPrimary,
            Colors.BorderXLight, SecondarySmallBody, Colors.TextSuccess, SecondarySmallBody, Colors.TextMedium, SecondarySmallBody,
            Colors.TextMedium, SecondarySmallBody, Colors.TextBrandSecondary, SecondarySmallBodyBold, Colors.TextPrimary,
            SecondarySmallBodyBold, Colors.TextPrimary, Colors.TextError, SecondarySmallBodyBold, Colors.TextPrimary, Colors.TextError,
            SecondarySmallBody, Colors.TextMedium, SecondarySmallBody, Colors.TextMedium);

    public static OrderDetailsMenuFlowActivationTileStyle OrderDetailsMenuFlowActivationTile => _current.OrderDetailsMenuFlowActivationTileInner;

    /// <summary>
    /// Its argument pattern closely follows OrderDetailsItemTileInner, but it is a different type
    /// and a separate virtual, so a change to one does not carry over to the other.
    /// </summary>
    protected virtual OrderDetailsMenuFlowActivationTileStyle OrderDetailsMenuFlowActivationTileInner =>
        new OrderDetailsMenuFlowActivationTileStyle(Colors.BorderXLight, SecondarySmallBodyBold, Colors.TextPrimary, Colors.TextError, SecondarySmallBodyBold, Colors.TextDark,
            Colors.TextBrandRewards, Colors.TextError, SecondarySmallBody, Colors.TextMedium);

    public static OrderDetailsItemTileStyle OrderDetailsItemTile => _current.OrderDetailsItemTileInner;

    protected virtual OrderDetailsItemTileStyle OrderDetailsItemTileInner =>
        new OrderDetailsItemTileStyle(Colors.BorderXLight, SecondarySmallBodyBold, Colors.TextPrimary, Colors.TextError,
            SecondarySmallBodyBold, Colors.TextDark, Colors.TextBrandRewards, Colors.TextError, SecondarySmallBody, Colors.TextPrimary, Colors.TextMedium);

    public static PaymentMethodTileStyle PaymentMethodTile => _current.PaymentMethodTileInner;

    /// <summary>
    /// Uses Shadow3 rather than the Shadow1 most tiles use. It passes PayByPointsImageStyle, the
    /// same stored Style object that PaymentMethodsInner receives, so overriding that property
    /// changes both.
    /// </summary>
    protected virtual PaymentMethodTileStyle PaymentMethodTileInner =>
        new PaymentMethodTileStyle(SecondaryBodyTextBold, Colors.TextPrimary,
            TinyLabel, Colors.TextError, Colors.BorderLight, Colors.SurfacePrimary, Shadow3, PayByPointsImageStyle);

    /// <summary>
    /// Created once per Styles instance by the initializer. It targets Image with a single setter
    /// that sets HorizontalOptions to LayoutOptions.End, which places the image at the end edge of
    /// its layout slot.
    /// </summary>
    protected virtual Style PayByPointsImageStyle { get; } = new Style(typeof(Image))
    {
        Setters =
        {
            new Setter { Property = View.HorizontalOptionsProperty, Value = LayoutOptions.End }
        }
    };

    public static PaymentMethodsStyle PaymentMethods => _current.PaymentMethodsInner;

    /// <summary>
    /// Shares PayByPointsImageStyle with PaymentMethodTileInner, so both components see the same
    /// Style instance for a given `_current`.
    /// </summary>
    protected virtual PaymentMethodsStyle PaymentMethodsInner => new PaymentMethodsStyle(SecondaryBodyTextBold, Colors.TextPrimary, PayByPointsImageStyle);

    public static OpeningHoursTileComponentStyle OpeningHoursTileComponent => _current.OpeningHoursTileComponentInner;

    protected virtual OpeningHoursTileComponentStyle OpeningHoursTileComponentInner => new OpeningHoursTileComponentStyle(TinyLabel, Colors.TextPrimary, TinyLabelBold);

    public static LastOrderCardComponentStyle LastOrderCardComponent => _current.LastOrderCardComponentInner;

    /// <summary>
    /// The same eleven-argument pattern as PastOrderCardComponentInner begins with
    /// ComponentSurfacePrimary where that one uses SurfacePrimary. The past-order card then adds
    /// two more TinyLabel and TextPrimary pairs.
    /// </summary>
    protected virtual LastOrderCardComponentStyle LastOrderCardComponentInner =>
        new LastOrderCardComponentStyle(Colors.ComponentSurfacePrimary, Shadow1, Colors.BorderLight, TinyLabel, Colors.TextDark,
            TinyLabel, Colors.TextDark, MenuHeader, Colors.TextPrimary, TinyLabel, Colors.TextPrimary);

    public static PastOrderCardComponentStyle PastOrderCardComponent => _current.PastOrderCardComponentInner;

    protected virtual PastOrderCardComponentStyle PastOrderCardComponentInner =>
        new PastOrderCardComponentStyle(Colors.SurfacePrimary, Shadow1, Colors.BorderLight, TinyLabel, Colors.TextDark,
            TinyLabel, Colors.TextDark, MenuHeader, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextPrimary);

    public static CurrentlyPlacedOrderCard CurrentlyPlacedOrderCardComponent => _current.CurrentlyPlacedOrderCardComponentInner;

    /// <summary>
    /// Twelve arguments. It ends with a TinyLabel and TextDark pair where the similar card styles
    /// end with TextPrimary.
    /// </summary>
    protected virtual CurrentlyPlacedOrderCard CurrentlyPlacedOrderCardComponentInner =>
        new CurrentlyPlacedOrderCard(Colors.SurfacePrimary, Shadow1, TinyLabel, Colors.TextDark, TinyLabel, Colors.TextDark,
            MenuHeader, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextDark);

    public static OrderConfigComponentStyle OrderConfigComponent => _current.OrderConfigComponentInner;

    protected virtual OrderConfigComponentStyle OrderConfigComponentInner =>
        new OrderConfigComponentStyle(SecondarySmallBody, Colors.TextMedium, XLargeDisplayHeading, Colors.TextDark,
            SecondaryBodyText, Colors.TextPrimary);

    public static PromotionTileStyle PromotionTile => _current.PromotionTileStyleInner;

    protected virtual PromotionTileStyle PromotionTileStyleInner => new PromotionTileStyle(TinyLabelBold, Colors.TextPrimary, TinyLabel, Colors.TextDark);

    public static CurrentlyPlacedOrderStepProgressCardStyle CurrentlyPlacedOrderStepProgressCard => _current.CurrentlyPlacedOrderStepProgressCardInner;

    protected virtual CurrentlyPlacedOrderStepProgressCardStyle CurrentlyPlacedOrderStepProgressCardInner =>
        new CurrentlyPlacedOrderStepProgressCardStyle(Colors.SurfacePrimary, Shadow1, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextMedium);

    public static ProfileNotLoggedInComponentStyle ProfileNotLoggedInComponent => _current.ProfileNotLoggedInComponentInner;

    /// <summary>
    /// (CornerRadius)60 converts the number to a uniform radius of 60 on every corner.
    /// </summary>
    protected virtual ProfileNotLoggedInComponentStyle ProfileNotLoggedInComponentInner =>
        new ProfileNotLoggedInComponentStyle((CornerRadius)60, SecondarySmallBody, Colors.TextMedium);

    public static SplashScreenPageStyle SplashScreenPage => _current.SplashScreenPageStyleInner;

    /// <summary>
    /// The first two arguments are both SurfacePrimary, so a theme that wants them to differ must
    /// override this property.
    /// </summary>
    protected virtual SplashScreenPageStyle SplashScreenPageStyleInner =>
        new SplashScreenPageStyle(Colors.SurfacePrimary, Colors.SurfacePrimary, XxLargeDisplayHeading, Colors.TextBrandPrimary, SecondaryBodyText, Colors.TextDark, Colors.SurfaceMinimal, Colors.IconBrandPrimary);

    #endregion Custom Styles
}
