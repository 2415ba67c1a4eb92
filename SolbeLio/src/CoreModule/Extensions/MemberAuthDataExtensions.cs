/*
 * Copies member auth data into a profile update request field by field, so the request starts from
 * the member's current values. Several fields change name on the way: Gender becomes SexId and
 * FavoriteLocationNo becomes FavoriteLocationId.
 */
using ApiService.DTO.Member;

namespace SolbeLio.CoreModule.Extensions;

public static class MemberAuthDataExtensions
{
    public static MemberProfileUpdateRequestModel ToMemberProfileUpdateRequestModel(this MemberAuthData authData)
    {
        var memberModel = new MemberProfileUpdateRequestModel()
        {
            MemberName = authData.MemberName,
            MemberSurname = authData.MemberSurname,
            Email = authData.Email,
            MobilePhone = authData.MobilePhone,
            MobilePhoneCountryId = (int?)authData.MobilePhoneCountryId,
            Birthday = authData.Birthday,
            SexId = authData.Gender,
            FavoriteLocationId = authData.FavoriteLocationNo,
            HomeLocationNo = authData.HomeLocationNo,
            HomeVenueNo = authData.HomeVenueNo,
            ReceivePromoAllowed = authData.ReceivePromoAllowed,
            MobilePushNotificationsAllowed = authData.MobilePushNotificationsAllowed == true,
            IsSMSMarketingAllowed = authData.SMSMarketingAllowed,
            IsEmailValidated = authData.IsEmailValidated,
            IsMobileValidated = authData.IsMobileValidated,
            City =  authData.City,
            PostCode = authData.Postcode,
            HasAccount = authData.HasAccount
        };
        return memberModel;
    }
}
