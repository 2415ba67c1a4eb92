/*
 * Raises the screen to full brightness while a caller needs it, then restores the earlier level,
 * and follows the app through pause and resume. EnableManagedFullBrightness records the current
 * level, fades to 1.0 and subscribes to application lifecycle events. While managing, a pause
 * restores the recorded level at once, and a return to the active state fades back to full.
 * DisableManagedBrightness fades back to the recorded level and drops the subscription; each
 * change first cancels any fade that is running.
 */
using System;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Subjects;
using System.Reactive.Linq;
using MITAREL.Agnostics.Abstractions;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;

namespace NORRATEC.Services.Maui;

/// <summary>
/// Manages screen brightness based on a single source of truth.
/// Call either <see cref="DisableManagedBrightness"/> or <see cref="EnableManagedFullBrightness"/> to control brightness.
/// </summary>
public class ScreenBrightnessManager : IScreenBrightnessManager
{
	private readonly ApplicationLifecycleSubject _applicationLifecycleSubject;
	private readonly CompositeDisposable _lifecycleDisposable;
	private const float FullBrightnessValue = 1.0f;
	private readonly IScreenService _screenService;
	/// <summary>
	/// The level captured before the first raise; null means no level is held. It is cleared after
	/// each restore, so the next raise records a fresh value.
	/// </summary>
	private float? _defaultBrightness;
	/// <summary>
	/// True between Enable and Disable; it also filters lifecycle events so that none act after
	/// Disable.
	/// </summary>
	private bool _isManaging;
	private CancellationTokenSource? _animationCts;

	/// <summary>
	/// Initializes a new instance of <see cref="ScreenBrightnessManager"/>.
	/// </summary>
	public ScreenBrightnessManager(IScreenService screenService, ApplicationLifecycleSubject applicationLifecycleSubject)
	{
		_screenService = screenService;
		_applicationLifecycleSubject = applicationLifecycleSubject;
		_lifecycleDisposable = new CompositeDisposable();
	}

	private void PlatformStartObservingLifecycle()
	{
		_lifecycleDisposable.Add(_applicationLifecycleSubject
			.Where(_ => _isManaging)
			.Subscribe(OnAppLifecycleChanged));
	}

	private void PlatformStopObservingLifecycle()
	{
		_lifecycleDisposable.Clear();
	}

	private void OnAppLifecycleChanged(ApplicationLifecycle lifecycle)
	{
		switch (lifecycle)
		{
			case ApplicationLifecycle.Active:
				SetFullBrightness(animated: true);
				break;
			case ApplicationLifecycle.Paused:
				// A pause restores without a fade, so the earlier level is back at once.
				RestoreDefaultBrightness(animated : false);
				break;
		}
	}

	/// <summary>
	/// Enables full brightness and manages it according to the application lifecycle.
	/// </summary>
	public void EnableManagedFullBrightness()
	{
		if (_isManaging)
		{
			return;
		}

		SetFullBrightness(animated: true);
		_isManaging = true;
		StartObservingLifecycle();
	}

	/// <summary>
	/// Disables managed brightness and restores the original brightness.
	/// </summary>
	public void DisableManagedBrightness()
	{
		if (!_isManaging)
		{
			return;
		}

		// Cleared before restoring, so any lifecycle events that arrive meanwhile are ignored.
		_isManaging = false;
		RestoreDefaultBrightness(animated : true);
		StopObservingLifecycle();
	}

	private void RestoreDefaultBrightness(bool animated = false)
	{
		// With no recorded level, for example when the level could not be read at raise time,
		// there is nothing to restore.
		if (_defaultBrightness is null)
		{
			return;
		}

		_animationCts?.Cancel();

		if (animated)
		{
			// The fade starts from 1.0, the level the raise left, not from a freshly read value.
			AnimateScreenBrightness(FullBrightnessValue, _defaultBrightness.Value);
		}
		else
		{
			_screenService.SetBrightness(_defaultBrightness.Value);
		}

		_defaultBrightness = null;
	}

	private void StartObservingLifecycle()
	{
		PlatformStartObservingLifecycle();
	}

	private void StopObservingLifecycle()
	{
		PlatformStopObservingLifecycle();
	}

	private void SetFullBrightness(bool animated = false)
	{
		// The current value is captured on the first raise so that it can be restored later; if none
		// can be read, nothing changes.
		float? currentBrightness = _screenService.GetBrightness();
		if (currentBrightness is null)
		{
			return;
		}

		// ??= keeps the first captured level; a resume after a pause captures again only because
		// the pause cleared it.
		_defaultBrightness ??= currentBrightness;

		_animationCts?.Cancel();

		if (animated)
		{
			AnimateScreenBrightness(currentBrightness.Value, FullBrightnessValue);
		}
		else
		{
			_screenService.SetBrightness(FullBrightnessValue);
		}
	}

	private void AnimateScreenBrightness(float from, float to)
	{
		MitarelCoreStatics.AsyncHelper.FireAndForget(() => AnimateScreenBrightnessAsync(from, to), AsyncMode.UiConstrained);
	}

	private async Task AnimateScreenBrightnessAsync(float from, float to)
	{
		_animationCts = new CancellationTokenSource();
		CancellationToken token = _animationCts.Token;

		// 27 steps over about 300 ms: integer division gives 11 ms per step, about 297 ms in
		// total.
		int steps = Math.Max(1, 27);
		int interval = 300 / steps;

		for (int i = 0; i < steps; i++)
		{
			if (token.IsCancellationRequested)
			{
				return;
			}

			// Progress runs from 0 to 26/27. For a fade from 0.4 to 1.0, the second step sets 0.4
			// + 0.6 × 1/27 ≈ 0.422.
			float progress = (float)i / steps;
			float intermediateBrightness = from + (to - from) * progress;
			_screenService.SetBrightness(intermediateBrightness);

			await AsyncStatics.DelayAsync(interval, token);
		}

		// The loop stops one step short of the target, so the exact end value is set here; a
		// cancelled fade returns earlier and never reaches this line.
		_screenService.SetBrightness(to);
	}
}
