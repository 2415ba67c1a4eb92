/*
 * Each style here comes as a pair of properties: a public static one that forwards to the Styles
 * instance held in _current, and a virtual one that builds the style record from shared tokens
 * such as Colors entries, text styles like TinyLabel, and Shadow1. Because the static side reads
 * _current on every access, a derived Styles record changes what callers get by overriding only
 * the virtual side. The base implementations construct a new record on every read. Nothing is
 * cached, so a different _current shows on the next access.
 */
using Microsoft.Maui.Controls.Shapes;

namespace SolbeLio.Maui.CoreModule.Toolbox;

/// <summary>
/// Native UI style wrappers.
/// </summary>
public abstract partial record Styles
{

	#region Components

	/// <summary>
	/// The fifteen arguments are positional: surface, shadow and border come first, then six pairs
	/// of a text style followed by its color. An override must keep that order, because swapping
	/// two same-typed colors compiles silently.
	/// </summary>
	protected virtual PastOrderCardComponentStyle PastOrderCardComponentInner =>
		new(Colors.SurfacePrimary, Shadow1, Colors.BorderLight, TinyLabel, Colors.TextDark, TinyLabel, Colors.TextDark, MenuHeader, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextPrimary);

	/// <summary>
	/// Resolved through _current on each read, so callers never hold a reference to a particular
	/// Styles subclass.
	/// </summary>
	public static CurrentlyPlacedOrderCard CurrentlyPlacedOrderCardComponent => _current.CurrentlyPlacedOrderCardComponentInner;
	/// <summary>
	/// Unlike the past-order card, there is no leading border argument here. BorderMedium comes
	/// last, after the surface, the shadow and five text style and color pairs.
	/// </summary>
	protected virtual CurrentlyPlacedOrderCard CurrentlyPlacedOrderCardComponentInner =>
		new(Colors.SurfacePrimary, Shadow1, TinyLabel, Colors.TextDark, TinyLabel, Colors.TextDark, MenuHeader, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextDark, Colors.BorderMedium);

	public static OrderConfigComponentStyle OrderConfigComponent => _current.OrderConfigComponentInner;
	/// <summary>
	/// Three pairs of a text style followed by its color, from the smaller body text to the
	/// extra-large heading.
	/// </summary>
	protected virtual OrderConfigComponentStyle OrderConfigComponentInner =>
		new(SecondarySmallBody, Colors.TextMedium, XLargeDisplayHeading, Colors.TextDark, SecondaryBodyText, Colors.TextPrimary);

	public static PromotionTileStyle PromotionTile => _current.PromotionTileStyleInner;
	/// <summary>
	/// Two text style and color pairs only, with no surface or shadow.
	/// </summary>
	protected virtual PromotionTileStyle PromotionTileStyleInner =>
		new (MenuHeader, Colors.TextPrimary, TinyLabel, Colors.TextDark);

	public static CurrentlyPlacedOrderStepProgressCardStyle CurrentlyPlacedOrderStepProgressCard => _current.CurrentlyPlacedOrderStepProgressCardInner;
	/// <summary>
	/// Surface and shadow, then two TinyLabel pairs that differ only in color: TextPrimary first,
	/// then TextMedium.
	/// </summary>
	protected virtual CurrentlyPlacedOrderStepProgressCardStyle CurrentlyPlacedOrderStepProgressCardInner =>
		new (Colors.SurfacePrimary, Shadow1, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextMedium);

	public static TopUpAmountTileStyle TopUpAmountTile => _current.TopUpAmountTileInner;
	/// <summary>
	/// One background color followed by a single heading style and its color.
	/// </summary>
	protected virtual TopUpAmountTileStyle TopUpAmountTileInner =>
		new (Colors.SurfaceBrandSecondaryLight, XLargeDisplayHeading, Colors.TextPrimary);

	public static JalriLorComponentStyle JalriLorComponent => _current.JalriLorComponentInner;
	/// <summary>
	/// Uses ComponentSurfacePrimary rather than SurfacePrimary as its surface. The five text pairs
	/// are followed by three trailing colors: SurfaceBrandSecondaryLight, BorderXLight and
	/// BorderMedium.
	/// </summary>
	protected virtual JalriLorComponentStyle JalriLorComponentInner =>
		new (Colors.ComponentSurfacePrimary, Shadow1, LargeHeading, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextDark, XLargeDisplayHeading, Colors.TextPrimary, TinyLabel, Colors.TextDark, Colors.SurfaceBrandSecondaryLight, Colors.BorderXLight, Colors.BorderMedium);

	public static TopUpWithGiftCardTileStyle TopUpWithGiftCardTile => _current.TopUpWithGiftCardTileStyleInner;
	/// <summary>
	/// All three text styles are paired with TextInvert against the BrandPrimary background.
	/// </summary>
	protected virtual TopUpWithGiftCardTileStyle TopUpWithGiftCardTileStyleInner =>
		new (Colors.BrandPrimary, LargeHeading, Colors.TextInvert, TinyLabel, Colors.TextInvert, XLargeDisplayHeading, Colors.TextInvert);

	public static ProfileNotLoggedInComponentStyle ProfileNotLoggedInComponent => _current.ProfileNotLoggedInComponentInner;
	protected virtual ProfileNotLoggedInComponentStyle ProfileNotLoggedInComponentInner =>
		new(
			new RoundRectangle() { CornerRadius = new CornerRadius(60) },
			SecondarySmallBody,
			Colors.TextMedium
		);

	public static SplashScreenPageStyle SplashScreenPage => _current.SplashScreenPageStyleInner;
    /// <summary>
    /// The first two slots both take SurfacePrimary. Aspect.Fill stretches the image to both
    /// dimensions without keeping its aspect ratio.
    /// </summary>
    protected virtual SplashScreenPageStyle SplashScreenPageStyleInner =>
		new (
			Colors.SurfacePrimary,
			Colors.SurfacePrimary,
			XxLargeDisplayHeading,
			Colors.TextBrandPrimary,
			SecondaryBodyText,
			Colors.TextDark,
			Colors.SurfaceMinimal,
			Colors.IconBrandPrimary,
			Aspect.Fill
		);

	public static AddressSuggestionTileStyle AddressSuggestionTile => _current.AddressSuggestionTileInner;
	/// <summary>
	/// Three text pairs after the SurfaceBrandPrimaryLight background, led by the NavSelected
	/// style.
	/// </summary>
	protected virtual AddressSuggestionTileStyle AddressSuggestionTileInner =>
        new(Colors.SurfaceBrandPrimaryLight, NavSelected, Colors.TextDark, SecondarySmallBodyBold, Colors.TextDark, TinyLabel, Colors.TextMedium);

	public static NearbyAddressComponentStyle NearbyAddressComponent => _current.NearbyAddressComponentInner;
	/// <summary>
	/// After two text pairs, TextLight stands alone before the TinyLabel pair, and TextDark comes
	/// last, so the arguments do not strictly alternate style and color.
	/// </summary>
	protected virtual NearbyAddressComponentStyle NearbyAddressComponentInner =>
		new(Heading, Colors.TextPrimary, SecondarySmallBodyBold, Colors.TextDark, Colors.TextLight, TinyLabel, Colors.TextMedium, Colors.TextDark);

	public static NoPastOrdersComponentStyle NoPastOrdersComponent => _current.NoPastOrdersComponentInner;
	/// <summary>
	/// The corner radius of 65 is half of the 130 values passed after it. If those values are the
	/// shape's width and height, the clip becomes a full circle.
	/// </summary>
	protected virtual NoPastOrdersComponentStyle NoPastOrdersComponentInner =>
		new(SecondarySmallBody, Colors.TextDark, SecondarySmallBody, Colors.TextDark, new RoundRectangle() { CornerRadius = new CornerRadius(65) }, 130d, 130d);
	#endregion

	#region Tiles

	public static CurrentlyPlacedOrderSummaryGuestTileStyle CurrentlyPlacedOrderSummaryGuestTile => _current.CurrentlyPlacedOrderSummaryGuestTileInner;
	/// <summary>
	/// Thirteen arguments: the TextDark color comes before its TinyLabel style, and BorderMedium
	/// sits between the last text color and the final TinyLabel.
	/// </summary>
	protected virtual CurrentlyPlacedOrderSummaryGuestTileStyle CurrentlyPlacedOrderSummaryGuestTileInner =>
        new(Colors.SurfaceMinimal, Shadow1, Colors.TextDark, TinyLabel, Colors.TextPrimary, MenuHeader, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.BorderMedium, Colors.TextPrimary, TinyLabel);

	public static CurrentlyPlacedOrderSummaryOrderConfigTileStyle CurrentlyPlacedOrderSummaryOrderConfigTile => _current.CurrentlyPlacedOrderSummaryOrderConfigTileInner;
	/// <summary>
	/// Nineteen arguments that extend the guest tile's layout. SurfaceMinimal appears twice, once
	/// as the background and again near the end, before the TinyLabel pairs.
	/// </summary>
	protected virtual CurrentlyPlacedOrderSummaryOrderConfigTileStyle CurrentlyPlacedOrderSummaryOrderConfigTileInner =>
        new(Colors.SurfaceMinimal, Shadow1, Colors.TextDark, TinyLabel, Colors.TextPrimary, MenuHeader, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.SurfaceMinimal, Colors.TextPrimary, TinyLabel, Colors.TextMedium, SecondarySmallBody);

    public static ActivateVoucherComponentStyle ActivateVoucherComponent => _current.ActivateVoucherComponentInner;
    /// <summary>
    /// BrandSecondary and IconInvert close the list, after a background and one text pair.
    /// </summary>
    protected virtual ActivateVoucherComponentStyle ActivateVoucherComponentInner =>
		new(Colors.SurfaceBrandSecondaryLight, SecondaryBodyText, Colors.TextDark, Colors.BrandSecondary, Colors.IconInvert);

	public static LocationListComponentStyle LocationListComponent => _current.LocationListComponentInner;
	/// <summary>
	/// Thickness(20, 0) is the horizontal-and-vertical overload, giving 20 on the left and right
	/// and 0 on the top and bottom, for both values.
	/// </summary>
	protected virtual LocationListComponentStyle LocationListComponentInner =>
		new(new Thickness(20, 0), new Thickness(20, 0));

	public static OrderConfigLocationSelectionComponentStyle OrderConfigLocationSelectionComponent => _current.OrderConfigLocationSelectionComponentInner;
	protected virtual OrderConfigLocationSelectionComponentStyle OrderConfigLocationSelectionComponentInner =>
		new(SecondaryBodyText, Colors.TextDark, XLargeDisplayHeading, Colors.TextDark, SecondarySmallBody, Colors.TextMedium, SecondarySmallBody, Colors.TextMedium);

	public static OrderConfigOrderTypeSelectionComponentStyle OrderConfigOrderTypeSelectionComponent => _current.OrderConfigOrderTypeSelectionComponentInner;
	/// <summary>
	/// Colors.Transparent is fully qualified because the unqualified Colors here holds design
	/// tokens such as TextDark rather than the built-in MAUI colors. The DoubleCollection holding 2
	/// and 3 is created new on every read.
	/// </summary>
	protected virtual OrderConfigOrderTypeSelectionComponentStyle OrderConfigOrderTypeSelectionComponentInner => new (
		XLargeDisplayHeading,
		Colors.TextDark,
		SecondaryBodyText,
		Colors.TextDark,
		XLargeDisplayHeading,
		Colors.TextDark,
		Heading,
		Colors.TextPrimary,
		SecondarySmallBody,
		Colors.TextInvert,
		Colors.TextDark,
		Colors.ComponentPrimaryBackground,
		Microsoft.Maui.Graphics.Colors.Transparent,
		Colors.BorderLight,
		new DoubleCollection { 2, 3 }
	);

	public static OrderConfigOrderTimeSelectionComponentStyle OrderConfigOrderTimeSelectionComponent => _current.OrderConfigOrderTimeSelectionComponentInner;
	/// <summary>
	/// Fourteen arguments ending with the same fully qualified Transparent, BorderLight and a fresh
	/// DoubleCollection of 2 and 3 as the order-type component.
	/// </summary>
	protected virtual OrderConfigOrderTimeSelectionComponentStyle OrderConfigOrderTimeSelectionComponentInner =>
        new(Heading, Colors.TextPrimary, SecondarySmallBody, Colors.TextDark, Colors.TextInvert, SecondarySmallBody, SecondarySmallBodyBold, Colors.TextDark, SecondarySmallBody, Colors.TextInvert, Microsoft.Maui.Graphics.Colors.Transparent, Colors.IconBrandPrimary, Colors.BorderLight, new DoubleCollection { 2, 3 });

	public static ProductExtrasExpanderContainerStyle ProductExtrasExpanderContainer => _current.ProductExtrasExpanderContainerInner;
	/// <summary>
	/// Its arguments are the same as those of the ingredient container that follows, so changing
	/// one does not change the other.
	/// </summary>
	protected virtual ProductExtrasExpanderContainerStyle ProductExtrasExpanderContainerInner =>
		new(SubHeading, Colors.TextPrimary, TinyLabel, Colors.TextMedium, TinyLabel, Colors.TextPrimary, Colors.BorderXLight);

	public static ProductIngredientExpanderContainerStyle ProductIngredientExpanderContainer => _current.ProductIngredientExpanderContainerInner;
	protected virtual ProductIngredientExpanderContainerStyle ProductIngredientExpanderContainerInner =>
		new(SubHeading, Colors.TextPrimary, TinyLabel, Colors.TextMedium, TinyLabel, Colors.TextPrimary, Colors.BorderXLight);

	public static ProductSizingOptionsContainerStyle ProductSizingOptionsContainer => _current.ProductSizingOptionsContainerInner;
	/// <summary>
	/// Like the expander containers but with one text pair fewer, going straight to BorderXLight.
	/// </summary>
	protected virtual ProductSizingOptionsContainerStyle ProductSizingOptionsContainerInner =>
		new(SubHeading, Colors.TextPrimary, TinyLabel, Colors.TextMedium, Colors.BorderXLight);

	public static ArrivalAreaTileStyle ArrivalAreaTile => _current.ArrivalAreaTileInnet;
	/// <summary>
	/// An override must use the exact name ArrivalAreaTileInnet, or it declares a new property that
	/// the static accessor never reads.
	/// </summary>
	protected virtual ArrivalAreaTileStyle ArrivalAreaTileInnet =>
		new(Colors.BrandPrimary, Colors.BorderLight, Colors.TextDark, SecondarySmallBody, Colors.ComponentPrimaryText, SecondarySmallBodyBold);

	public static SpecialInstructionsComponentStyle SpecialInstructionsComponent => _current.SpecialInstructionsComponentInner;
	/// <summary>
	/// IconDark comes second, before Shadow1, so this record does not follow the
	/// surface-then-shadow order used by the cards.
	/// </summary>
	protected virtual SpecialInstructionsComponentStyle SpecialInstructionsComponentInner =>
		new (Colors.SurfacePrimary, Colors.IconDark, Shadow1, SubHeading, Colors.TextPrimary, TinyLabel, Colors.TextDark, Colors.BorderXLight);

	public static MemberCardStyle MemberCard => _current.MemberCardInner;
	/// <summary>
	/// Five text pairs and two closing border colors, with no surface or shadow.
	/// </summary>
	protected virtual MemberCardStyle MemberCardInner =>
		new(LargeHeading, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, TinyLabel, Colors.TextPrimary, XLargeDisplayHeading, Colors.TextPrimary, Colors.BorderLight, Colors.BorderXLight);

	#endregion

	#region Layouts

	public static MenuFlowPageContentStyle MenuFlowPageContent => _current.MenuFlowPageContentStyleInner;
	/// <summary>
	/// A single numeric argument and no tokens, so this value does not change with the color or
	/// text styles.
	/// </summary>
	protected virtual MenuFlowPageContentStyle MenuFlowPageContentStyleInner =>
		new(175);

	#endregion

	#region Polishing Controls

	public static RegionSearchSuggestionTileStyle RegionSearchSuggestionTile => _current.RegionSearchSuggestionTileInner;
	/// <summary>
	/// Declared public rather than protected, so it can be read on an instance directly. An
	/// override must also be public, because C# requires overrides to keep the same access.
	/// </summary>
	public virtual RegionSearchSuggestionTileStyle RegionSearchSuggestionTileInner =>
        new (SecondaryBodyTextBold, Colors.TextDark, SecondarySmallBody, Colors.TextMedium);

    public static StoresRegionSearchBarComponentStyle StoresRegionSearchBarComponent => _current.StoresRegionSearchBarComponentInner;
	/// <summary>
	/// Also public virtual, holding one heading pair and an icon color.
	/// </summary>
	public virtual StoresRegionSearchBarComponentStyle StoresRegionSearchBarComponentInner =>
        new (XLargeDisplayHeading, Colors.TextDark, Colors.IconDark);

	#endregion
}
