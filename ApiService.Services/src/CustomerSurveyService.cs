/*
 * Builds and sends the two customer survey requests: listing surveys and submitting a survey
 * response. BaseUrl is overridden to add customerSurveys, so both routes sit under it. Each async
 * method awaits the request handler on the descriptor from its matching builder, and only the
 * listing accepts a cancellation token.
 */
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.CustomerSurvey;
using ApiService.Interfaces;
using ApiService.Services.Base;
using Flurl;
using ApiService.Core.DTO;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services
{
    public class CustomerSurveyService : TaskApiServiceBase, ICustomerSurveyService
    {
        private const string CustomerSurveys = "customerSurveys";

        /// <summary>
        /// All routes in this class start from base/customerSurveys.
        /// </summary>
        protected override Url BaseUrl => base.BaseUrl.AppendPathSegment(CustomerSurveys);

        public CustomerSurveyService(IRequestHandler requestHandler, IAppAuthModel appAuthModel) : base(requestHandler, appAuthModel)
        {
        }

        public GetRequestInfo<PaginatedList<CustomerSurveyModel>> GetCustomerSurveysRequestInfo()
        {
            // The list uses BaseUrl as it is, with no extra segment or query, and expects a
            // paginated list of surveys.
            return new GetRequestInfo<PaginatedList<CustomerSurveyModel>>(BaseUrl);
        }

        public PostRequestInfo<CustomerSurveyResponseModel> GetSendCustomerSurveyResponseRequestInfo(CustomerSurveyResponseInputModel customerSurveyResponseInputModel)
        {
            // The response is posted to base/customerSurveys/surveyResponse, and the server's
            // reply is read as a CustomerSurveyResponseModel.
            return new PostRequestInfo<CustomerSurveyResponseModel>(BaseUrl.AppendPathSegment("surveyResponse"), customerSurveyResponseInputModel);
        }

        public async Task<ServiceResult<PaginatedList<CustomerSurveyModel>>> GetCustomerSurveysAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetCustomerSurveysRequestInfo(), cancellationToken);
        }

        public async Task<ServiceResult<CustomerSurveyResponseModel>> SendCustomerSurveyResponseAsync(CustomerSurveyResponseInputModel customerSurveyResponseInputModel)
        {
            return await _requestHandler.ExecuteAsync(GetSendCustomerSurveyResponseRequestInfo(customerSurveyResponseInputModel));
        }
    }
}
