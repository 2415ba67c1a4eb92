/*
 * The twelve member form field kinds, numbered 0 (FirstName) to 11 (FavoriteLocation) in
 * declaration order, each tagged with a Description equal to its name; inserting a member shifts
 * every later number.
 */
using System.ComponentModel;

namespace ApiService.DTO.Enums
{
    public enum MemberFormTemplateFieldType
    {
        [Description("FirstName")]
        FirstName,
        [Description("Email")]
        Email,
        [Description("MobilePhone")]
        MobilePhone,
        [Description("MobilePhoneCountryId")]
        MobilePhoneCountryId,
        [Description("Password")]
        Password,
        [Description("LastName")]
        LastName,
        [Description("Birthdate")]
        Birthdate,
        [Description("Gender")]
        Gender,
        [Description("PostCode")]
        PostCode,
        [Description("City")]
        City,
        [Description("HomeLocation")]
        HomeLocation,
        [Description("FavoriteLocation")]
        FavoriteLocation
    }
}
