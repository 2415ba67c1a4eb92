/*
 * Adds an extra top offset to the header's content layout through a bindable double. Each change
 * of AdditionalTopPadding calls OnAdditionalTopPaddingChanged, which sets the layout's top padding
 * from a base padding cached on the first change.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls.Shapes;

namespace SolbeLio.Maui.ProfileModule.Pages.ProfilePageComponents;

public partial class ProfilePageMemberHeaderComponent : ContentView
{
    private Thickness? _defaultMainContentPadding;

    public static readonly BindableProperty AdditionalTopPaddingProperty = BindablePropertyExtensions.CreateBindableProperty<ProfilePageMemberHeaderComponent, double>(_ => _.AdditionalTopPadding, 0.0, BindingMode.OneWay, null, (tuple) =>
    {
        tuple.Item1.OnAdditionalTopPaddingChanged(tuple.Item3);
    });
	public double AdditionalTopPadding
	{
		get => (double)GetValue(AdditionalTopPaddingProperty);
		set => SetValue(AdditionalTopPaddingProperty,value);
	}

	public ProfilePageMemberHeaderComponent()
	{
		InitializeComponent();
	}

    private void OnAdditionalTopPaddingChanged(double additionalTopPadding)
    { 
        // Captured only on the first change, so later values offset that base instead of stacking
        // on each other.
        _defaultMainContentPadding ??= ContentStackLayout.Padding;
        if (additionalTopPadding == 0.0)
        {
            ContentStackLayout.Padding = _defaultMainContentPadding.Value;
        }
        else
        {
            // With a cached top of 10 and 20 extra, the top becomes 30; a later value of 5 gives
            // 15, not 35.
            ContentStackLayout.Padding = new Thickness(_defaultMainContentPadding.Value.Left, _defaultMainContentPadding.Value.Top + additionalTopPadding , _defaultMainContentPadding.Value.Right  ,_defaultMainContentPadding.Value.Bottom );
        }
    }
}
