/*
 * Event data that carries only the chosen tipping option type.
 */
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.OrderingModule.Interfaces
{
    public interface ITippingOptionChangedArgs
    {
        TippingOptionType TippingOptionType { get; }
    }
}
