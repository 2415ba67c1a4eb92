/*
 * Fetches a single loyalty product program by id through the shared request handler. Its URL comes
 * from a BaseUrl that appends LoyaltyProductProgram to the base address.
 */
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Services.Base;
using ApiService.Interfaces;
using ApiService.Common.DTO;
using ApiService.DTO.LoyaltyProductProgram;
using System.Threading.Tasks;
using System.Threading;

namespace ApiService.Services
{

    public class LoyaltyProductProgramService : TaskApiServiceBase, ILoyaltyProductProgramService
    {
        private const string LoyaltyProductProgram = "LoyaltyProductProgram";

        /// <summary>
        /// Evaluated on each access, so every request in this class sits under the
        /// LoyaltyProductProgram segment.
        /// </summary>
        protected override Flurl.Url BaseUrl =>
            base.BaseUrl.AppendPathSegment(LoyaltyProductProgram);

        public LoyaltyProductProgramService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler,
            appAuthModel)
        {
        }

        /// <summary>
        /// The id is appended as a path segment; for example, programId 42 yields
        /// LoyaltyProductProgram/42 under the base address.
        /// </summary>
        public GetRequestInfo<LoyaltyProductProgramModel> GetLoyaltyProductProgramByIdRequestInfo(long programId)
        {
            return new GetRequestInfo<LoyaltyProductProgramModel>(
                BaseUrl.AppendPathSegment(programId));
        }

        /*  REQUESTS */

        public async Task<ServiceResult<LoyaltyProductProgramModel>> GetLoyaltyProductProgramByIdAsync(long programId, CancellationToken cancellationToken)
        {
            // Executes that request with the caller's token and returns the handler's
            // ServiceResult unchanged.
            return await _requestHandler.ExecuteAsync(GetLoyaltyProductProgramByIdRequestInfo(programId),
                cancellationToken);
        }
    }
}
