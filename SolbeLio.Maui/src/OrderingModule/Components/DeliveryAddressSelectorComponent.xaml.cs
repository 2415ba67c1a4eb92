namespace SolbeLio.Maui.OrderingModule.Components;

/// <summary>
/// The delivery address picker; everything it shows and does comes from its binding context, a
/// DeliveryAddressSelectorComponentViewModel.
/// </summary>
public partial class DeliveryAddressSelectorComponent : ContentView
{
    public DeliveryAddressSelectorComponent()
    {
        InitializeComponent();
    }
}
