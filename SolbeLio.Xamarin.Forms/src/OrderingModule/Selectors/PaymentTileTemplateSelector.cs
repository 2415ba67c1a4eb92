/*
 * Separates the add-new-payment tile from ordinary payment tiles by checking whether
 * PaymentMethod.Type equals AddCreditCard.
 */
using SolbeLio.CoreModule.DesignModels;
using SolbeLio.OrderingModule.Enums;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Selectors
{
    public class PaymentTileTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PaymentTileTemplate { get; set; }
        public DataTemplate AddNewPaymentTileTemplate { get; set; }
        
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            // The item must be a SolbeLioPaymentMethodDesignModel with a non-null PaymentMethod,
            // or the cast or the Type read throws.
            var paymentDesign = (SolbeLioPaymentMethodDesignModel) item;

            return paymentDesign.PaymentMethod.Type == PaymentMethodType.AddCreditCard
                ? AddNewPaymentTileTemplate
                : PaymentTileTemplate;
        }
    }
}
