/*
 * Links a product PLU to its decimal accrual rate.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class ProductAccrualRateModel
    {
        public long PLU { get; set; }
        public decimal Rate { get; set; }
    }
}
