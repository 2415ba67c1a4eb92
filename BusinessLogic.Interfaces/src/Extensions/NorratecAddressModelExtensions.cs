/*
 * Maps a NORRATEC address model onto the API request used to update a member's delivery address,
 * copying fields one to one and flattening Position into separate Latitude and Longitude values.
 */
using ApiService.DTO.Member;
using BusinessLogic.Interfaces.Models;

namespace BusinessLogic.Interfaces.Extensions
{
    public static class NorratecAddressModelExtensions
    {
        public static UpdateMemberDeliveryAddressRequestModel ToAddAddressRequestModel(this NorratecAddressModel addressModel)
        {
            return new UpdateMemberDeliveryAddressRequestModel
            {
                BuildingNumber = addressModel.Building,
                City = addressModel.City,
                ExtraDropOffInstructions = addressModel.ExtraDropOffInstructions,
                IsDefault = addressModel.IsDefault,
                Latitude = addressModel.Position.Latitude,
                Longitude = addressModel.Position.Longitude,
                Name = addressModel.AddressName,
                Postcode = addressModel.Postcode,
                Street = addressModel.Street,
                Unit = addressModel.Unit,
                Country = addressModel.Country,
                State = addressModel.State
            };
        }
    }
}
