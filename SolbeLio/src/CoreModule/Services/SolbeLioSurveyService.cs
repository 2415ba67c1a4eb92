/*
 * Reads customer surveys from the API, maps them into SolbeLioSurvey objects, and posts a survey's
 * answers back either filled in or empty. Every public method routes its work through
 * SecureRunAsync from BaseService. Both send methods share one private sender and differ only in
 * which extension method converts the survey, and each passes along the optional transaction id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Abstractions;
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using SolbeLio.CoreModule.Extensions;
using SolbeLio.CoreModule.Interfaces.Services;
using SolbeLio.CoreModule.Models.Survey;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Agnostics.Abstractions.Interfaces;
using MITAREL.Common.Abstractions.Interfaces;
using ApiService.DTO.Enums;
using MITAREL.Agnostics.Extensions;

namespace SolbeLio.CoreModule.Services
{
	public class SolbeLioSurveyService : BaseService, ISolbeLioSurveyService
	{
		private readonly ICustomerSurveyService _customerSurveyService;
		
		public SolbeLioSurveyService(IMitarelLogger logger, IMitarelInternetConnectionHelper internetConnectionHelper, IRequestHandler requestHandler, ICustomerSurveyService customerSurveyService) : base(logger, internetConnectionHelper, requestHandler)
		{
			_customerSurveyService = customerSurveyService;
		}

		public async Task<IReadOnlyList<SolbeLioSurvey>> GetCustomerSurveysAsync(CancellationToken cancellationToken)
		{
			// Passes null as the second argument to SecureRunAsync, while the private worker
			// itself never returns null.
			return await SecureRunAsync(() => InternalGetCustomerSurveysAsync(cancellationToken), null);
		}

		public async Task SendSurveyAnswersAsync(SolbeLioSurvey survey, long? transactionId = null)
		{
			// The conversion runs inside the lambda, so it executes within SecureRunAsync rather
			// than before SecureRunAsync is called.
			await SecureRunAsync(() => InternalSendSurveyAnswersAsync(survey.ToCustomerSurveyResponseInputModel(transactionId)));
		}
		
		public async Task SendEmptySurveyAnswersAsync(SolbeLioSurvey survey, long? transactionId = null)
		{
			await SecureRunAsync(() => InternalSendSurveyAnswersAsync(survey.ToEmptyCustomerSurveyResponseInputModel(transactionId)));
		}

		private async Task<IReadOnlyList<SolbeLioSurvey>> InternalGetCustomerSurveysAsync(CancellationToken cancellationToken)
		{
			var audienceSurveys = await _customerSurveyService.GetCustomerSurveysAsync(cancellationToken);
			// A failed call and a successful one with no items both give an empty list, so callers
			// cannot tell them apart from this result.
			if(!audienceSurveys.IsSuccess || audienceSurveys.Response.Items.IsNullOrEmpty())
				return Enumerable.Empty<SolbeLioSurvey>().ToReadOnlyList();

			// Only published surveys are kept, and surveys whose mapped SolbeLioSurvey has no
			// questions are dropped after mapping.
			return audienceSurveys.Response.Items
				.Where(survey => survey.Status == CustomerSurveyStatusType.Published)
				.Select(survey => new SolbeLioSurvey(survey))
				.Where(survey => survey.Questions.Any())
				.ToReadOnlyList();
		}

		private async Task InternalSendSurveyAnswersAsync(ApiService.DTO.CustomerSurvey.CustomerSurveyResponseInputModel surveyResponse)
		{
			await _customerSurveyService.SendCustomerSurveyResponseAsync(surveyResponse);
		}
	}
}
