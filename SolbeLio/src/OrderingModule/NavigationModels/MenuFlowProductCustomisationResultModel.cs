/*
 * Immutable result returned from product customisation, carrying the customised menu flow product
 * back to the caller.
 */
using SolbeLio.OrderingModule.Models.MenuFlow;

namespace SolbeLio.OrderingModule.NavigationModels
{
    public readonly struct MenuFlowProductCustomisationResultModel
    {
        public SolbeLioMenuFlowProduct Product { get; }

        public MenuFlowProductCustomisationResultModel(SolbeLioMenuFlowProduct product)
        {
            Product = product;
        }
    }
}
