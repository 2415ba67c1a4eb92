namespace ApiService.DTO.OnlineOrder;

/// <summary>
/// How a discount dollars amount changed one value and its tax base.
/// </summary>
public class AppliedDiscountDollars
{

    /// <summary>
    /// A value to which discount value will be applied.
    /// </summary>
    public decimal ValueBefore { get; set; }

    /// <summary>
    ///  A value after the discount was applied to a ValueBefore.
    /// </summary>
    public decimal ValueAfter { get; set; }

    /// <summary>
    ///  A value which was applied to a ValueBefore.
    /// </summary>
    public decimal AppliedDiscount { get; set; }

    /// <summary>
    /// A tax base value to which discount value will be applied.
    /// </summary>
    public decimal TaxBaseBefore { get; set; }

    /// <summary>
    /// A tax base value after the discount was applied to a ValueBefore.
    /// </summary>
    public decimal TaxBaseAfter { get; set; }
}
