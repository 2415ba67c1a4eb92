/*
 * Holds tip limits and a no-tip wait time that are fixed once built; the constructor rejects bad
 * limits before setting any property, and accepts any wait time.
 */
using System;

namespace SolbeLio.CoreModule.Models;

public record TipToSkipConfig
{
    public decimal MinimumGratuity { get; }
    public decimal MaximumTip { get; }
    public TimeSpan NoTipWaitTime { get; }

    public TipToSkipConfig(decimal minimumGratuity, decimal maximumTip, TimeSpan noTipWaitTime)
    {
        // Zero and negative minimums throw, so 0 fails and 0.01 passes.
        if (minimumGratuity <= 0)
            throw new ArgumentException("MinimumGratuity value must be greater than 0", nameof(minimumGratuity));

        // Equal limits also throw, so 5 and 5 fail while 5 and 5.01 pass.
        if (maximumTip <= minimumGratuity)
            throw new ArgumentException("MaximumTip value must be greater than or equal to minimumGratuity", nameof(maximumTip));

        MinimumGratuity = minimumGratuity;
        MaximumTip = maximumTip;
        NoTipWaitTime = noTipWaitTime;
    }
}
