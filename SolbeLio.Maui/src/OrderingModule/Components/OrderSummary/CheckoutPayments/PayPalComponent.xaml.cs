using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary.CheckoutPayments;

/// <summary>
/// A component that displays PayPal payment option.
/// </summary>
public partial class PayPalComponent : ContentView
{
	/// <summary>
	/// Initializes a new instance of the <see cref="PayPalComponent"/> class.
	/// </summary>
	public PayPalComponent()
	{
		// Builds the XAML tree; the logo, label style and text are fixed in markup, so there is
		// nothing to bind or set afterwards.
		InitializeComponent();
	}
}
