/*
 * Chooses between two payment tile templates: the add-new tile for the AddNew entry and the
 * regular tile for every other payment method design model.
 */
using Microsoft.Maui.Controls;
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.OrderingModule.Enums;

namespace SolbeLio.Maui.OrderingModule.Selectors;

public class PaymentTileTemplateSelector : DataTemplateSelector
{
    public DataTemplate PaymentTileTemplate { get; set; } = null!;
    public DataTemplate AddNewPaymentTileTemplate { get; set; } = null!;
    
    protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
    {
        SolbeLioPaymentMethodDesignModel paymentMethodDesignModel = (SolbeLioPaymentMethodDesignModel)item;
        
        // Every other type, including ones PaymentMethodTemplateSelector rejects, gets the regular
        // tile.
        if (paymentMethodDesignModel.PaymentMethod.Type == PaymentMethodType.AddNew)
        {
            return AddNewPaymentTileTemplate;
        }
        
        return PaymentTileTemplate;
    }
}
