/*
 * Mirrors an API MemberModel as a CacheableItem so a member's profile, contact details, account
 * figures and marketing flags can be held in local storage. The converting constructor copies the
 * model field by field with no conversion. PercentageDiscount and VerificationCode are the
 * properties it does not set, so on a freshly converted instance they read 0 and null. The
 * parameterless constructor leaves everything at defaults for LiteDB to fill through the setters.
 */
using System;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using MITAREL.PersistentStorage.Abstractions;

namespace LocalStorageService.DTO.Member
{
    public class CacheableLocalMemberModel : CacheableItem
    {
        public long MemberId { get; set; }

        public string MemberName { get; set; }

        public string MemberSurname { get; set; }

        public string MemberCardNumber { get; set; }

        public int MemberGroupId { get; set; }

        public string MemberGroup { get; set; }

        /// <summary>
        /// Money values use decimal, so AccountBalance and AccountLimit keep exact cents.
        /// MemberPoints and PercentageDiscount are double and can carry binary rounding; for
        /// example, 0.1 + 0.2 stored as a double reads 0.30000000000000004.
        /// </summary>
        public decimal AccountBalance { get; set; }

        public string CompanyName { get; set; }

        public string StreetAddress { get; set; }

        public string StreetAddress2 { get; set; }

        public string PostCode { get; set; }

        public string EmailAddress { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string HomePhone { get; set; }

        public string MobilePhone { get; set; }

        public string ABN { get; set; }

        public string BankName { get; set; }

        public string BankAccountName { get; set; }

        /// <summary>
        /// Nullable, so a member with no bank account number stores null rather than 0. Being a
        /// decimal, a number written with leading zeros such as 012345 is held as 12345.
        /// </summary>
        public decimal? BankAccountNumber { get; set; }

        public bool ShowCompanyName { get; set; }

        public bool HasAccount { get; set; }

        public double MemberPoints { get; set; }

        public decimal AccountLimit { get; set; }

        /// <summary>
        /// Not assigned by the converting constructor, so it stays 0 unless set afterwards or read
        /// back from storage.
        /// </summary>
        public double PercentageDiscount { get; set; }

        public bool IsActive { get; set; }

        public bool IsFinancial { get; set; }

        public int TierId { get; set; }

        /// <summary>
        /// Birthday, CreatedDate and LastChangedDate are nullable and copied as-is, so null stays
        /// null. No DateTime kind or time-zone conversion happens in this class.
        /// </summary>
        public DateTime? Birthday { get; set; }

        public string Sex { get; set; }

        public string Nationality { get; set; }

        public DateTime? CreatedDate { get; set; }

        public int? HomeVenueNo { get; set; }

        public long? ClerkId { get; set; }

        public string EventSystemCardNumber { get; set; }

        public int? EventOrgCode { get; set; }

        public bool IsOnlineRegistered { get; set; }

        public DateTime? LastChangedDate { get; set; }

        public int? FavoriteLocationId { get; set; }

        /// <summary>
        /// The MemberSex enum here and the Sex string are copied independently by the constructor,
        /// so nothing in this class keeps the two consistent.
        /// </summary>
        public MemberSex? SexId { get; set; }

        public bool ReceivePromo { get; set; }

        public bool IsSMSMarketingAllowed { get; set; }

        /// <summary>
        /// Not assigned by the converting constructor, so it stays null on converted instances.
        /// </summary>
        public string VerificationCode { get; set; }

        public bool IsEmailValidated { get; set; }

        public bool IsMobileValidated { get; set; }

        public int? MobilePhoneCountryId { get; set; }

        public string AppleUserId { get; set; }

        /// <summary>
        ///     For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMemberModel()
        {
        }

        /// <summary>
        ///     Convert a value to a cacheable object
        /// </summary>
        /// <param name="model">Menus model</param>
        public CacheableLocalMemberModel(MemberModel model)
        {
            // A null model throws NullReferenceException here, before any property is assigned.
            // Otherwise each line copies one value, and their order has no effect.
            ABN = model.ABN;
            AccountBalance = model.AccountBalance;
            AccountLimit = model.AccountLimit;
            BankAccountName = model.BankAccountName;
            BankAccountNumber = model.BankAccountNumber;
            BankName = model.BankName;
            Birthday = model.Birthday;
            City = model.City;
            ClerkId = model.ClerkId;
            CompanyName = model.CompanyName;
            CreatedDate = model.CreatedDate;
            EmailAddress = model.EmailAddress;
            EventOrgCode = model.EventOrgCode;
            EventSystemCardNumber = model.EventSystemCardNumber;
            HasAccount = model.HasAccount;
            HomePhone = model.HomePhone;
            HomeVenueNo = model.HomeVenueNo;
            IsActive = model.IsActive;
            IsFinancial = model.IsFinancial;
            IsOnlineRegistered = model.IsOnlineRegistered;
            LastChangedDate = model.LastChangedDate;
            MemberCardNumber = model.MemberCardNumber;
            MemberGroup = model.MemberGroup;
            MemberGroupId = model.MemberGroupId;
            MemberId = model.MemberId;
            MemberName = model.MemberName;
            MemberPoints = model.MemberPoints;
            MemberSurname = model.MemberSurname;
            MobilePhone = model.MobilePhone;
            Nationality = model.Nationality;
            Sex = model.Sex;
            SexId = model.SexId;
            ShowCompanyName = model.ShowCompanyName;
            State = model.State;
            StreetAddress = model.StreetAddress;
            StreetAddress2 = model.StreetAddress2;
            TierId = model.TierId;
            FavoriteLocationId = model.FavoriteLocationId;
            PostCode = model.PostCode;
            IsSMSMarketingAllowed = model.IsSMSMarketingAllowed;
            IsEmailValidated = model.IsEmailValidated;
            IsMobileValidated = model.IsMobileValidated;
            ReceivePromo = model.ReceivePromo;
            AppleUserId = model.AppleUserId;
            MobilePhoneCountryId = model.MobilePhoneCountryId;
        }
    }
}
