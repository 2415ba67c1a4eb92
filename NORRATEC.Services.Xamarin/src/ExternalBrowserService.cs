/*
 * Opens a URL in the system-preferred browser on the main thread, optionally tinting its controls,
 * and logs failures instead of throwing.
 */
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using System;
using System.Drawing;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace NORRATEC.Services.Xamarin
{
	public class ExternalBrowserService : IExternalBrowserService
	{
		private readonly INorratecDispatcher _dispatcher;
		private readonly ILogger _logger;

		public ExternalBrowserService(INorratecDispatcher dispatcher, ILogger logger)
		{
			_dispatcher = dispatcher;
			_logger = logger;
		}

		public virtual async Task OpenAsync(string url, Color? controlColor = null)
		{
			try
			{
				// Strings that are not absolute URIs, null included, are ignored without logging.
				if (Uri.TryCreate(url, UriKind.Absolute, out var uri))
				{
					await _dispatcher.InvokeOnMainThreadAsync(async () =>
					{
						await Browser.OpenAsync(uri, new BrowserLaunchOptions
						{
							LaunchMode = BrowserLaunchMode.SystemPreferred,
							PreferredControlColor = controlColor
						});
					});
				}
			}
			catch (Exception e)
			{
				_logger.Log(e);
			}
		}
	}
}
