/*
 * Positional record bundling preset top-up amounts with minimum and maximum top-up and maximum
 * wallet values.
 */
using System.Collections.Generic;

namespace SolbeLio.CoreModule.Models
{
    public record AccountTopUpConfig(
        IEnumerable<decimal> PredefinedTopUpValues,
        decimal MinimumTopUpAmount,
        decimal MaximumTopUpAmount,
        decimal MaximumWalletAmount
    );
}
