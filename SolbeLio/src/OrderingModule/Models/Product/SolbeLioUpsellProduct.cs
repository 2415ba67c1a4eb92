/*
 * Pairs a shared upsell product with an empty image, a customisation flag and a settable
 * FriendlyText that raises change notifications.
 */
using BusinessLogic.Core.Models.Upsells;
using NORRATEC.Mvvm.Models;
using MITAREL.Agnostics.BaseObjects;
using ApiService.DTO.OnlineOrder;

namespace SolbeLio.OrderingModule.Models.Product
{
    public class SolbeLioUpsellProduct : NotifyPropertyChanged
    {
        private string _friendlyText;

        public NorratecUpsellProduct NorratecUpsellProduct { get; }
        public NorratecImageSource Image { get; }
        public bool CanCustomize { get; }
        public string FriendlyText
        {
            get => _friendlyText;
            set => SetProperty(ref _friendlyText, value);
        }

        public SolbeLioUpsellProduct(int upsellMenuFlowId, MenuFlowUpsellProductModel upsellModel)
        {
            // The product id, prompt text and price come from the API entry, but the flow id is
            // the one passed to this constructor, not read from the entry.
            NorratecUpsellProduct = new NorratecUpsellProduct(upsellModel.ProductId, upsellMenuFlowId, upsellModel.PromptText, upsellModel.Price);

            Image = new NorratecImageSource();
            CanCustomize = upsellModel.CanCustomise;
        }
    }
}
