/*
 * Code-behind for a content view whose layout comes entirely from its paired XAML markup.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using SolbeLio.CoreModule.Resources;

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary.CheckoutPayments;

public partial class CheckoutPaymentPlatformPayComponent : ContentView
{
	public CheckoutPaymentPlatformPayComponent()
	{
		// Builds the XAML-declared elements; named elements stay null until this runs.
		InitializeComponent();
	}
}
