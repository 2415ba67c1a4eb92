/*
 * Size variant of a menu item carrying its product id, PLU and energy data, built from either an
 * API size option or a NorratecProductSizingOption.
 */
using ApiService.DTO.Energy;
using ApiService.DTO.Product;
using BusinessLogic.Core.Models.Product;

namespace BusinessLogic.Core.Models
{
    public class NorratecOnlineMenuSizeOption
    {
        public long ProductId { get; }
        public long Plu { get; }
        public EnergyModel EnergyModel { get; }


        public NorratecOnlineMenuSizeOption(ProductSizeOption productSizeOption)
        {
            ProductId = productSizeOption.ProductId;
            Plu = productSizeOption.Plu;
            // A missing energy model is replaced by one whose MinEnergy is Kilojoules, in
            // kilojoule units.
            EnergyModel = productSizeOption.EnergyModel ?? new EnergyModel { MinEnergy = productSizeOption.Kilojoules, Unit = EnergyConversionTypeEnum.Kilojoules};
        }
        /// <summary>
        /// EnergyModel is not assigned in this constructor and stays null.
        /// </summary>
        public NorratecOnlineMenuSizeOption(NorratecProductSizingOption productSizeOption)
        {
            ProductId = productSizeOption.ProductId;
            Plu = productSizeOption.Plu;
        }
    }
}
