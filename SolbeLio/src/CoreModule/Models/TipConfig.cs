/*
 * Holds preset tip amounts and a flag for hiding percentages, which is off by default.
 */
using System.Collections.Generic;

namespace SolbeLio.CoreModule.Models;

public record TipConfig(IEnumerable<decimal> PredefinedTipValues, bool HidePercentValue = false);
