/*
 * Immutable record that carries a single tipping option type through an arguments interface.
 */
namespace SolbeLio.OrderingModule.Args;

using SolbeLio.OrderingModule.Enums;
using SolbeLio.OrderingModule.Interfaces;

public record TippingOptionChangedArgs(TippingOptionType TippingOptionType) : ITippingOptionChangedArgs;
