/*
 * Reads and writes the brightness override of the current activity's window, which affects only
 * this app's window and not the system setting. With no current activity or window, reads return
 * null and writes do nothing; exceptions are logged and swallowed.
 */
using System;
using Android.App;
using Android.Views;
using NORRATEC.Interfaces;
using Microsoft.Maui.ApplicationModel;
using MITAREL.Agnostics.Abstractions.Interfaces;
using Application = Android.App.Application;

namespace NORRATEC.Services.Maui;

/// <summary>
/// Provides methods for managing screen brightness on Android devices.
/// </summary>
public class ScreenService : IScreenService
{
	private readonly IMitarelLogger _logger;
	
	private float? PlatformGetBrightness()
	{
		try
		{
			// The value is a fraction from 0 to 1, or negative when the window follows the system
			// setting.
			return Platform.CurrentActivity?.Window?.Attributes?.ScreenBrightness;
		}
		catch (Exception exception)
		{
			_logger.Error(exception);
			return null;
		}
	}

	private void PlatformSetBrightness(float brightness)
	{
		try
		{
			var pWindow = Platform.CurrentActivity?.Window;
			if (pWindow?.Attributes == null)
				return;
			
			using var pParams = new WindowManagerLayoutParams();
			pParams.CopyFrom(pWindow.Attributes);
			pParams.ScreenBrightness = brightness;

			// The copied attributes are assigned back to the window, because Android applies
			// window attribute changes only when they are set on the window.
			pWindow.Attributes = pParams;
		}
		catch (Exception exception)
		{
			_logger.Error(exception);
		}
	}

	public ScreenService(IMitarelLogger logger)
	{
		_logger = logger;
	}
	
	/// <inheritdoc />
	public float? GetBrightness()
	{
		return PlatformGetBrightness();
	}

	/// <inheritdoc />
	public void SetBrightness(float brightness)
	{
		PlatformSetBrightness(brightness);
	}
}
