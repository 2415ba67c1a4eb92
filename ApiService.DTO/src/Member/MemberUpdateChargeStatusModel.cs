/*
 * Carries a new AccountChargeStatus for the payment identified by a Guid PaymentToken.
 */
using System;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Member
{
    public class MemberUpdateChargeStatusModel
    {
        public Guid PaymentToken { get; set; }
        public AccountChargeStatus ChargeStatus { get; set; }
    }
}
