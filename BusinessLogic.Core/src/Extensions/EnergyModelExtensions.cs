/*
 * Reports whether an energy model exists and carries a minimum, a maximum and a unit; a null model
 * yields false.
 */
using ApiService.DTO.Energy;

namespace BusinessLogic.Core.Extensions
{
    public static class EnergyModelExtensions
    {
        public static bool HasValues(this EnergyModel energyModel)
        {
            return energyModel != null
                && energyModel.MinEnergy != null
                && energyModel.MaxEnergy != null
                && energyModel.Unit != null;
        }
    }
}
