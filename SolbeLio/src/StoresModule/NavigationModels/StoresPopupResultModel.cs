/*
 * Result returned by the stores popup, carrying the location the user picked; as a readonly
 * struct, it cannot change after construction.
 */
using SolbeLio.CoreModule.Models;
using SolbeLio.StoresModule.Models;
using NORRATEC.Mvvm.BaseObjects;

namespace SolbeLio.StoresModule.NavigationModels
{
    public readonly struct StoresPopupResultModel
    {
        public SolbeLioLocationModel SelectedLocation { get; }

        public StoresPopupResultModel(SolbeLioLocationModel selectedLocation)
        {
            SelectedLocation = selectedLocation;
        }
    }
}
