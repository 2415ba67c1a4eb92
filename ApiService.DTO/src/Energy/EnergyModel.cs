/*
 * Gives an optional minimum and maximum energy value with an optional unit.
 */
namespace ApiService.DTO.Energy
{
    public class EnergyModel
    {
        public decimal? MinEnergy { get; set; }
        public decimal? MaxEnergy { get; set; }
        public EnergyConversionTypeEnum? Unit { get; set; }
    }
}
