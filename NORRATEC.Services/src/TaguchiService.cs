/*
 * Sends tracking events to Taguchi for one subscriber. InitAsync stores the organisation id, the
 * domain and a SHA-256 hash of the lower-cased email, then posts to the API's
 * v3/integrations/taguchi/sync path. Only a Created response without an exception sets the
 * initialised flag, and it is set to the boolean the call returns. Until the flag is true, every
 * public Log method does nothing. Each event is serialised to JSON, escaped, and sent with its
 * short event code in a GET request built from the stored values. Request errors are logged, not
 * thrown.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using Flurl;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models.TaguchiModels;
using Newtonsoft.Json;
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace NORRATEC.Services
{
	/// <summary>
	/// Taguchi service.
	/// <para>Also see Scripted events: https://app10.taguchimail.com/send/scripted_events.</para>
	/// </summary>
	public class TaguchiService : ITaguchiService
	{
		protected const string ConversionEvent = "p";
		protected const string UsageEvent = "wa";
		private const string CartAbandonmentEvent = "ab";
		private const string ViewEvent = "v";
		private const string OpenEvent = "o";

		private readonly IMitarelLogger _logger;
		private readonly IRequestHandler _requestHandler;
		private readonly IAppAuthModel _appAuthModel;
		private bool _isInitialized;
		private int _organizationId;
		private string _domain;
		private string _subscribedEmailHash;

		public TaguchiService(
			IMitarelLogger logger,
			IRequestHandler requestHandler,
			IAppAuthModel appAuthModel)
		{
			_logger = logger;
			_requestHandler = requestHandler;
			_appAuthModel = appAuthModel;
		}

		public async Task<bool> InitAsync(int organizationId, string domain, string subscribedEmail)
		{
			_organizationId = organizationId;
			_domain = domain;
			// A null email throws out of InitAsync, since nothing here catches it. The fields are
			// set before the request, even if it then fails.
			_subscribedEmailHash = ComputeSha256Hash(subscribedEmail.ToLower());

			var initTaguchiRequestInfo = new ApiService.Core.Models.PostRequestInfo<bool>(
				_appAuthModel.ApiUrl.AppendPathSegments("v3", "integrations", "taguchi", "sync"));
			var initTaguchiResult = await _requestHandler.ExecuteAsync<bool>(initTaguchiRequestInfo);

			// Any other outcome returns false and leaves _isInitialized as it was before this
			// call.
			if (initTaguchiResult.Exception is null && initTaguchiResult.ResponseCode == ApiService.Common.Enums.HttpResponseStatusCode.Created)
			{
				// A Created response can still carry false, which leaves events disabled.
				_isInitialized = initTaguchiResult.Response;
				return _isInitialized;
			}

			return false;
		}

		public async Task LogAppOpenedEventAsync()
		{
			if (_isInitialized)
				await LogOpenEventAsync("Application");
		}

		public async Task LogPushNotificationOpenedEventAsync()
		{
			if (_isInitialized)
				await LogOpenEventAsync("Push Notification");
		}

		public async Task LogEventAsync(TaguchiOpenedViewEventModel eventModel)
		{
			if (_isInitialized)
			{
				// Opened views and location views both use the view code.
				var eventName = ViewEvent;
				var data = JsonConvert.SerializeObject(eventModel);
				var eventQuerySuffix = $"&event=" + eventName + "&data=" + Uri.EscapeDataString(data);

				await SendEventAsync(eventQuerySuffix);
			}
		}

		public async Task LogEventAsync(TaguchiAbandonmentCartEventModel eventModel)
		{
			if (_isInitialized)
			{
				var eventName = CartAbandonmentEvent;
				var data = JsonConvert.SerializeObject(eventModel);
				var eventQuerySuffix = $"&event=" + eventName + "&data=" + Uri.EscapeDataString(data);

				await SendEventAsync(eventQuerySuffix);
			}
		}

		public async Task LogEventAsync(TaguchiLocationViewOpenedEventModel eventModel)
		{
			if (_isInitialized)
			{
				var eventName = ViewEvent;
				var data = JsonConvert.SerializeObject(eventModel);
				var eventQuerySuffix = $"&event=" + eventName + "&data=" + Uri.EscapeDataString(data);

				await SendEventAsync(eventQuerySuffix);
			}
		}

		/// <summary>
		/// Gives 64 lowercase hex characters, two per byte via "x2"; byte 10 becomes "0a".
		/// </summary>
		private static string ComputeSha256Hash(string input)
		{
			using (var sha256 = SHA256.Create())
			{
				var bytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(input));
				var sb = new StringBuilder();
				for (var i = 0; i < bytes.Length; i++)
					sb.Append(bytes[i].ToString("x2"));
				return sb.ToString();
			}
		}

		private async Task LogOpenEventAsync(string openedElement)
		{
			// Serialises to {"c":"Application"}, which EscapeDataString turns into
			// %7B%22c%22%3A%22Application%22%7D. The space in "Push Notification" becomes %20.
			var eventModel = new { c = openedElement };
			var eventName = OpenEvent;
			var data = JsonConvert.SerializeObject(eventModel);
			var eventQuerySuffix = $"&event=" + eventName + "&data=" + Uri.EscapeDataString(data);

			await SendEventAsync(eventQuerySuffix);
		}

		private async Task SendEventAsync(string querySuffix)
		{
			// The domain is placed before the host suffix without escaping. The hash and
			// organisation id come from the last InitAsync call.
			var organizationId = _organizationId;
			var subscribedEmailHash = _subscribedEmailHash;
			// Every caller passes a suffix of the form &event=<code>&data=<escaped json>, which is
			// appended after email_hash.
			var getRqStr = $"https://{_domain}.taguchimail.com/t/?organization_id={organizationId}&email_hash={subscribedEmailHash}" + querySuffix;

			var taguchiRequestInfo = new ApiService.Core.Models.GetRequestInfo<object>(getRqStr);
			// Not cancellable from here. Only a returned exception is logged.
			var taguchiResult = await _requestHandler.ExecuteAsync<object>(taguchiRequestInfo, CancellationToken.None);
			if (taguchiResult.Exception != null)
				_logger.Error(taguchiResult.Exception);
		}
	}
}
