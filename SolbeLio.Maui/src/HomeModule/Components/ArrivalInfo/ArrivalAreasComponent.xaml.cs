namespace SolbeLio.Maui.HomeModule.Components.ArrivalInfo;

public partial class ArrivalAreasComponent : ContentView
{
    /// <summary>
    /// Lists ArrivalInfoViewModel's areas as tiles; a tap runs its AreaTappedCommand with the
    /// tapped area, so the BindingContext must be that view model.
    /// </summary>
    public ArrivalAreasComponent()
    {
        InitializeComponent();
    }
}
