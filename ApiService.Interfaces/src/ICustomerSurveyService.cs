/*
 * Lists customer surveys as a paginated GET and posts a survey response, each available as a
 * request-info builder or an async ServiceResult call. Only the list accepts a CancellationToken.
 */
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.CustomerSurvey;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Interfaces
{
    public interface ICustomerSurveyService
    {
        GetRequestInfo<Core.DTO.PaginatedList<CustomerSurveyModel>> GetCustomerSurveysRequestInfo();
        PostRequestInfo<CustomerSurveyResponseModel> GetSendCustomerSurveyResponseRequestInfo(CustomerSurveyResponseInputModel customerSurveyResponseInputModel);

        Task<ServiceResult<Core.DTO.PaginatedList<CustomerSurveyModel>>> GetCustomerSurveysAsync(CancellationToken cancellationToken);
        Task<ServiceResult<CustomerSurveyResponseModel>> SendCustomerSurveyResponseAsync(CustomerSurveyResponseInputModel customerSurveyResponseInputModel);
    }
}
