/*
 * Adds an event to the first editable device calendar after a calendar-write permission check that
 * differs by platform. It reports the outcome to the user with alerts on the main thread, using
 * the supplied messages.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using NORRATEC.Interfaces;
using Xamarin.Essentials;
using Permissions = Xamarin.Essentials.Permissions;
using NORRATEC.Interfaces.Xamarin;

namespace NORRATEC.Services.Xamarin
{
	public class CalendarService : ICalendarService
	{
		public async Task AddToCalendarAsync(CalendarEvent calendarEvent, ICalendarMessages calendarMessages)
		{
			try
			{
				var hasCalendarAccess = false;

				var calendarWriterStatus = await Permissions.CheckStatusAsync<Permissions.CalendarWrite>();

				switch (global::Xamarin.Forms.Device.RuntimePlatform)
				{
					case global::Xamarin.Forms.Device.Android:
						// On Android a missing grant triggers a permission request, and access
						// follows the user's answer.
						if (calendarWriterStatus != PermissionStatus.Granted)
						{
							var calendarPermissionResult =
								await Permissions.RequestAsync<Permissions.CalendarWrite>();

							hasCalendarAccess = calendarPermissionResult == PermissionStatus.Granted;

							break;
						}

						hasCalendarAccess = true;
						break;
					case global::Xamarin.Forms.Device.iOS:
						// On iOS only an explicit Denied status blocks access and shows the
						// permission message. Any other status proceeds without a request.
						if (calendarWriterStatus == PermissionStatus.Denied)
						{
							global::Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
							{
								global::Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Calendar permission",
									calendarMessages.PermissionMessage, "OK");
							});

							break;
						}

						hasCalendarAccess = true;
						break;
					default:
						hasCalendarAccess = true;
						break;
				}

				if (hasCalendarAccess)
				{
					// If no calendar allows editing events, nothing is added and no alert appears.
					var calendar = (await CrossCalendars.Current.GetCalendarsAsync()).FirstOrDefault(x => x.CanEditEvents);

					if (calendar != null)
					{
						await CrossCalendars.Current.AddOrUpdateEventAsync(calendar, calendarEvent);
						global::Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
						{
							global::Xamarin.Forms.Application.Current.MainPage.DisplayAlert(string.Empty,
								calendarMessages.AddedToCalendarMessage, "OK");
						});
					}
				}
			}
			catch
			{
				// Any exception, from the permission check, the calendar lookup or the add, is
				// swallowed and shown as the error alert.
				global::Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
				{
					global::Xamarin.Forms.Application.Current.MainPage.DisplayAlert("Error",
						calendarMessages.ErrorMessage, "OK");
				});
			}
		}
	}
}
