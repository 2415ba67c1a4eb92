/*
 * Posts a Stripe token, or builds the PostRequestInfo describing that post.
 */
using System.Threading.Tasks;
using ApiService.Core.Models;
using ApiService.Common.DTO;

namespace BusinessLogic.Interfaces.PaymentProviders
{
    public interface IStripeTokenService
    {
        PostRequestInfo<string> PostTokenRequestInfo(string token);

        Task<ServiceResult<string>> PostTokenAsync(string token);
    }
}
