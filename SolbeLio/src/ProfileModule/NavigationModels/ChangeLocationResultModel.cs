/*
 * Carries back whether a location change ended with the location changed.
 */
namespace SolbeLio.ProfileModule.NavigationModels;

public struct ChangeLocationResultModel
{
    public bool IsLocationChanged { get; }

    public ChangeLocationResultModel(bool isLocationChanged)
    {
        IsLocationChanged = isLocationChanged;
    }
}
