using System;
using System.Reactive.Disposables;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using SolbeLio.Maui.CoreModule.Components.BaseComponents;
using SolbeLio.CoreModule.Enums;

namespace SolbeLio.Maui.CoreModule.Components.Inputs;

public partial class MobileNumberEntry : EntryBase
{
	#region Constructors

	#endregion Constructors

	#region Methods
	/// <summary>
	/// Builds the fade-out half of a state change; the fade-in half comes from
	/// GetFadeInNewControlsAnimation. NotValidated has nothing to fade, so it yields an empty
	/// animation that child animations can still be added to.
	/// </summary>
	private Animation GetFadeOutOldControlsAnimation(ValidationState oldValidationState, ValidationState newValidationState)
	{
		Animation animation;
		switch (oldValidationState)
		{
			case ValidationState.Validating:
				animation = new Animation(
					v => { LoaderContainer.Opacity = v; },
					LoaderContainer.Opacity,
					0,
					null,
					() =>
					{
						// The hint returns when the loader finishes fading, so the row is not left
						// blank between states.
						HintLabel.IsVisible = true;
						LoaderContainer.IsVisible = false;
					});

				break;
			case ValidationState.Success:
				animation = new Animation(
					v => { GreenTickImage.Opacity = v; },
					GreenTickImage.Opacity,
					0,
					null,
					() =>
					{
						GreenTickImage.IsVisible = false;
					});

				break;

			case ValidationState.Error:
				animation = new Animation(
					v => { ErrorContent.Opacity = v; },
					ErrorContent.Opacity,
					0,
					null,
					() =>
					{
						HintLabel.IsVisible = true;
						ErrorContent.IsVisible = false;
					});

				break;

			case ValidationState.NotValidated:
				animation = new Animation();
				break;
			default:
				throw new ArgumentOutOfRangeException(nameof(oldValidationState), oldValidationState, null);
		}

		// Fade out the hint label if new validation is set to error so we can switch over to error label
		if (newValidationState == ValidationState.Error)
		{
			// Runs alongside the old control's fade over the full span; only when the hint reaches
			// zero does it swap for the error content, which still has to be faded in.
			animation.Add(
				0,
				1,
				new Animation(v => { HintLabel.Opacity = v; },
					HintLabel.Opacity,
					0,
					null,
					() =>
					{
						ErrorContent.IsVisible = true;
						HintLabel.IsVisible = false;
					}
				)
			);
		}

		return animation;
	}

	private Animation GetFadeInNewControlsAnimation(ValidationState oldValidationState,
		ValidationState newValidationState)
	{
		Animation animation;
		switch (newValidationState)
		{
			case ValidationState.Validating:
				// The control must be visible before its opacity animates, otherwise the fade-in
				// would not be seen.
				LoaderContainer.IsVisible = true;
				animation = new Animation(
					v => { LoaderContainer.Opacity = v; },
					LoaderContainer.Opacity,
					1);

				break;
			case ValidationState.Success:
				GreenTickImage.IsVisible = true;
				animation = new Animation(
					v => { GreenTickImage.Opacity = v; },
					GreenTickImage.Opacity,
					1);

				break;

			// ErrorContent is not made visible here; the hint fade-out's finish callback does that
			// when moving into Error.
			case ValidationState.Error:
				animation = new Animation(
					v => { ErrorContent.Opacity = v; },
					ErrorContent.Opacity,
					1);

				break;

			case ValidationState.NotValidated:
				// NotValidated fades out both the error and the tick, since either one may still be
				// showing.
				animation = new Animation();

				// Hide error/tick layer.
				animation.Add(0, 1,
					new Animation(v => { ErrorContent.Opacity = v; },
						ErrorContent.Opacity,
						0,
						null,
						() => { ErrorContent.IsVisible = false; }
					)
				);

				animation.Add(0, 1, new Animation(
					v => { GreenTickImage.Opacity = v; },
					GreenTickImage.Opacity,
					0,
					null,
					() => { GreenTickImage.IsVisible = false; }
				));

				break;
			default:
				throw new ArgumentOutOfRangeException(nameof(newValidationState), newValidationState, null);
		}

		// Fade in the hint label if validation state was set to Error.
		if (oldValidationState == ValidationState.Error)
		{
			animation.Add(0, 1,
				new Animation(
					v => { HintLabel.Opacity = v; },
					HintLabel.Opacity,
					1));
		}

		return animation;
	}
	#endregion Methods

	#region Events
	protected override void Dispose(bool disposing)
	{
		// Guards against a second call, so the handler is removed and the subscriptions are
		// disposed at most once.
		if (!_isDisposed)
		{
			_isDisposed = true;

			if (disposing)
			{
				_disposable.Dispose();

				ContentMainEntry.SizeChanged -= OnContentMainEntrySizeChanged;
			}
		}

		base.Dispose(disposing);
	}
	#endregion Events
}
