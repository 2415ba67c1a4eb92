/*
 * User identified by an Apple user id and an email, optionally carrying payment card data, with
 * its user type fixed to AppleUser.
 */
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;

namespace ApiService.Core.Authentication.Users
{
    public sealed class AppleUser : IUser
    {
        public string AppleUserId { get; }
        public string Email { get; }
        public PaymentData? PaymentData { get; }
        public UserType Type { get; } = UserType.AppleUser;

        /// <summary>
        /// Omitting paymentData leaves PaymentData without a value rather than holding a default
        /// card.
        /// </summary>
        public AppleUser(string appleUserId, string email, PaymentData? paymentData = default)
        {
            AppleUserId = appleUserId;
            Email = email;
            PaymentData = paymentData;
        }
    }
}
