using SolbeLio.OrderingModule.Models.MenuFlow;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.OrderingModule.Selectors;

public class MenuFlowProductTemplateSelector : DataTemplateSelector
{
    public DataTemplate SimpleProductTemplate { get; set; } = null!;
    public DataTemplate CustomizableProductTemplate { get; set; } = null!;    
    
    /// <summary>
    /// Items must be SolbeLioMenuFlowProduct; customizable products get their own template so they
    /// can show customization options.
    /// </summary>
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        SolbeLioMenuFlowProduct product = (SolbeLioMenuFlowProduct)item;

        DataTemplate selectedTemplate = product.CanCustomize
            ? CustomizableProductTemplate
            : SimpleProductTemplate;
        
        return selectedTemplate;
    }    
}
