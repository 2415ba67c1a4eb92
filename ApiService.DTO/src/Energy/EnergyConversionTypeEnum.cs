/*
 * Energy units, each tagged with a Description equal to its name.
 */
using System.ComponentModel;

namespace ApiService.DTO.Energy
{
    public enum EnergyConversionTypeEnum
    {
        [Description("Kilojoules")]
        Kilojoules,
        [Description("Calories")]
        Calories
    }
}
