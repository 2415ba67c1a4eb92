/*
 * Holds tip-skip limits and a wait time, throwing ArgumentException unless 0 < MinimumGratuity <
 * MaximumTip; NoTipWaitTime is not checked.
 */
namespace SolbeLio.CoreModule.Models.Tipping;

public record TipToSkipConfig
{
    public decimal MinimumGratuity { get; }
    public decimal MaximumTip { get; }
    public TimeSpan NoTipWaitTime { get; }

    public TipToSkipConfig(decimal minimumGratuity, decimal maximumTip, TimeSpan noTipWaitTime)
    {
        if (minimumGratuity <= 0)
            throw new ArgumentException("MinimumGratuity value must be greater than 0", nameof(minimumGratuity));

        // Equal limits fail too: a minimum of 5 with a maximum of 5 throws.
        if (maximumTip <= minimumGratuity)
            throw new ArgumentException("MaximumTip value must be greater than or equal to minimumGratuity", nameof(maximumTip));

        MinimumGratuity = minimumGratuity;
        MaximumTip = maximumTip;
        NoTipWaitTime = noTipWaitTime;
    }
}
