/*
 * Reads and updates the current member's nutritional preferences. Overriding BaseUrl with
 * members/my routes both calls through that prefix, so each request targets
 * base/members/my/nutritionalPreferences. The read is a GET that yields a collection. The update
 * is a POST of the caller's model.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.NutritionalPreferences;
using ApiService.Common.DTO;
using ApiService.Interfaces;
using Flurl;
using ApiService.Services.Base;

namespace ApiService.Services
{
    public class NutritionalPreferencesService : TaskApiServiceBase, INutritionalPreferencesService
    {
        private const string Members = "members";
        private const string My = "my";

        /// <summary>
        /// Every URL in this class starts from this property, so both request builders share the
        /// members/my prefix.
        /// </summary>
        protected override Url BaseUrl => base.BaseUrl.AppendPathSegments(Members, My);


        public NutritionalPreferencesService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel)
        {
        }
        
        public GetRequestInfo<IEnumerable<MemberNutritionalPreference>> GetNutritionalPreferencesRequestInfo()
        {
            return new GetRequestInfo<IEnumerable<MemberNutritionalPreference>>(BaseUrl.AppendPathSegments("nutritionalPreferences"));
        }

        /// <summary>
        /// The update model is sent as the POST body exactly as received, and no check is made
        /// here. The request expects a bool result.
        /// </summary>
        public PostRequestInfo<bool> GetUpdateNutritionalPreferencesRequestInfo(MemberNutritionalPreferencesUpdateModel memberNutritionalPreferencesUpdateModel)
        {
            return new PostRequestInfo<bool>(BaseUrl.AppendPathSegments("nutritionalPreferences"), memberNutritionalPreferencesUpdateModel);
        }

        /// <summary>
        /// Only the read accepts a cancellation token. The update method below calls ExecuteAsync
        /// without one.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<MemberNutritionalPreference>>> GetNutritionalPreferencesAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetNutritionalPreferencesRequestInfo(), cancellationToken);
        }

        public async Task<ServiceResult<bool>> UpdateNutritionalPreferencesAsync(MemberNutritionalPreferencesUpdateModel memberNutritionalPreferencesUpdateModel)
        {
            return await _requestHandler.ExecuteAsync(GetUpdateNutritionalPreferencesRequestInfo(memberNutritionalPreferencesUpdateModel));
        }  
    }
}
