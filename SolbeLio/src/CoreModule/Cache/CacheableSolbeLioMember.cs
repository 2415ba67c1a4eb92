/*
 * Cached member: stores the member's auth data, user type and redemption rate, each taken from the
 * SolbeLioMember through its getters at construction.
 */
using ApiService.Core.Authentication.Enums;
using ApiService.DTO.Member;
using JetBrains.Annotations;
using System;
using SolbeLio.CoreModule.Enums;
using SolbeLio.CoreModule.Models;

namespace SolbeLio.CoreModule.Cache
{
    public class CacheableSolbeLioMember : CacheableItem
    {
        public MemberAuthData AuthData { get; set; }

        public UserType UserType { get; set; }

        /// <summary>
        /// Null when GetRedemptionRate gives no rate; [CanBeNull] restates what the nullable type
        /// already allows.
        /// </summary>
        [CanBeNull]
        public decimal? RedemptionRate { get; set; }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableSolbeLioMember()
        {
        }

        public CacheableSolbeLioMember(SolbeLioMember solbeLioMember)
        {
            AuthData = solbeLioMember.GetAuthData();
            UserType = solbeLioMember.UserType;
            RedemptionRate = solbeLioMember.GetRedemptionRate();
        }
    }
}
