/*
 * Forwards member-data saves and removals to the iOS widget service when one was injected, and
 * does nothing when it is null. Save errors are logged and swallowed. RemoveMemberData has no
 * catch, so its exceptions reach the caller.
 */
using System;
using System.Threading.Tasks;
using NORRATEC.Mvvm.Interfaces;
using MITAREL.Agnostics.Abstractions.Interfaces;

namespace NORRATEC.Services
{
	public class WidgetService : IWidgetService
	{
		private readonly IMitarelLogger _logger;
		private readonly IiOSWidgetService _widgetService;

		public WidgetService(
			IMitarelLogger logger,
			IiOSWidgetService widgetService)
		{
			_logger = logger;
			_widgetService = widgetService;
		}

		public async Task SaveMemberDataAsync(string qrCodeUrl)
		{
			try
			{
				if (_widgetService is not null)
					await _widgetService.SaveMemberDataAsync(qrCodeUrl);
			}
			catch (Exception e)
			{
				_logger.Error(e);
			}
		}

		public void RemoveMemberData()
		{
			_widgetService?.RemoveMemberData();
		}
	}
}
