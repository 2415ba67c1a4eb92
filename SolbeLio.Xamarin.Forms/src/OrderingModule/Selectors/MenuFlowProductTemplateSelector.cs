using BusinessLogic.Core.Models.MenuFlow;
using SolbeLio.OrderingModule.Models.MenuFlow;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Selectors
{
    /// <summary>
    /// Picks the customizable template only when the product can be customized.
    /// </summary>
    public class MenuFlowProductTemplateSelector : DataTemplateSelector
    {
        public DataTemplate SimpleProductTemplate { get; set; }
        public DataTemplate CustomizableProductTemplate { get; set; }
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The item is cast to SolbeLioMenuFlowProduct, then to NorratecMenuFlowProduct to
            // reach CanCustomize; either cast failing throws.
            var product = (NorratecMenuFlowProduct) (SolbeLioMenuFlowProduct) item;

            return product.CanCustomize ? CustomizableProductTemplate : SimpleProductTemplate;
        }
    }
}
