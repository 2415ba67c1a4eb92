/*
 * Holds one top-up amount, fixed at construction and read-only afterwards.
 */
namespace SolbeLio.CoreModule.DesignModels
{
    public class TopUpAmountDesignModel
    {
        public TopUpAmountDesignModel(decimal topUpAmount)
        {
            Amount = topUpAmount;
        }

        public decimal Amount { get; }
    }
}
