namespace SolbeLio.Maui.CoreModule.Components.Inputs;

using SolbeLio.Maui.CoreModule.Components.BaseComponents;

public partial class MobileNumberEntry : EntryBase
{
}
