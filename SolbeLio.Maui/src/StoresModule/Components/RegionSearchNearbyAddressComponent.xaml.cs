namespace SolbeLio.Maui.StoresModule.Components;

/// <summary>
/// The "nearby" row of the region search: whether location is on and, when it is, the area found
/// around the device. Binds to a RegionSearchNearbyAddressComponentViewModel set as BindingContext.
/// </summary>
public partial class RegionSearchNearbyAddressComponent : ContentView
{
    public RegionSearchNearbyAddressComponent()
    {
        InitializeComponent();
    }
}
