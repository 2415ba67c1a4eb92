/*
 * Code-behind for a tile exposing a current count, a purchase quantity and an image address as
 * bindable properties stored through GetValue and SetValue.
 */
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.RewardsModule.Components;

public partial class LoyaltyPointsCountTile
{
	/// <summary>
	/// Defaults to 0 and binds one-way, so changes flow from the binding source into the tile only.
	/// </summary>
	public static readonly BindableProperty CurrentCountProperty = BindablePropertyExtensions.CreateBindableProperty<LoyaltyPointsCountTile, int>(view => view.CurrentCount, 0, BindingMode.OneWay);
	public int CurrentCount
	{
		get => (int)GetValue(CurrentCountProperty);
		set => SetValue(CurrentCountProperty, value);
	}

	public static readonly BindableProperty PurchaseQuantityProperty = BindablePropertyExtensions.CreateBindableProperty<LoyaltyPointsCountTile, int>(view => view.PurchaseQuantity, 0, BindingMode.OneWay);
	public int PurchaseQuantity
	{
		get => (int)GetValue(PurchaseQuantityProperty);
		set => SetValue(PurchaseQuantityProperty, value);
	}

	/// <summary>
	/// Null by default, so the tile starts with no image address.
	/// </summary>
	public static readonly BindableProperty ImageUrlProperty = BindablePropertyExtensions.CreateBindableProperty<LoyaltyPointsCountTile, Uri?>(view => view.ImageUrl, null, BindingMode.OneWay);
	public Uri? ImageUrl
	{
		get => (Uri?)GetValue(ImageUrlProperty);
		set => SetValue(ImageUrlProperty, value);
	}

	public LoyaltyPointsCountTile()
	{
		// Builds the visual tree declared in the paired XAML; named elements are unavailable
		// before this runs.
		InitializeComponent();
	}
}
