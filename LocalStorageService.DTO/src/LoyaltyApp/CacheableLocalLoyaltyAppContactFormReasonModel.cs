/*
 * Holds a loyalty app's contact-form reason as a CacheableItem for local storage; the converting
 * constructor copies Id, LoyaltyAppId and Reason from the API model, and nothing else is set.
 */
using System;
using ApiService.DTO.LoyaltyApp;
using MITAREL.PersistentStorage.Abstractions;
using ApiService.DTO.Product;

namespace LocalStorageService.DTO.LoyaltyApp
{
    public class CacheableLocalLoyaltyAppContactFormReasonModel : CacheableItem
    {
        public int Id { get; set; }

        public int LoyaltyAppId { get; set; }

        public string Reason { get; set; }

        /// <summary>
        ///     For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalLoyaltyAppContactFormReasonModel()
        {
        }

        /// <summary>
        /// A null model throws NullReferenceException on the first read, before any property is
        /// set.
        /// </summary>
        public CacheableLocalLoyaltyAppContactFormReasonModel(LoyaltyAppContactFormReasonModel model)
        {
            Id = model.Id;
            LoyaltyAppId = model.LoyaltyAppId;
            Reason = model.Reason;
        }
    }
}
