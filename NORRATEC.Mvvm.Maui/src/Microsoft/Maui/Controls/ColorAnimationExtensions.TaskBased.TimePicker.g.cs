using CommunityToolkit.Maui.Core.Extensions;

namespace Microsoft.Maui.Controls;

[global::System.CodeDom.Compiler.GeneratedCode("CommunityToolkit.Maui.SourceGenerators.Generators.TextColorToGenerator", "1.0.0.0")]
[global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
static class ColorAnimationExtensions_TimePicker
{
	public static global::System.Threading.Tasks.Task<bool> TextColorTo(this TimePicker element, global::Microsoft.Maui.Graphics.Color color, uint rate = 16, uint length = 250, global::Microsoft.Maui.Easing? easing = null, global::System.Threading.CancellationToken token = default)
	{
		token.ThrowIfCancellationRequested();

		global::System.ArgumentNullException.ThrowIfNull(element);
		global::System.ArgumentNullException.ThrowIfNull(color);

		if (element is not ITextStyle)
		{
			throw new global::System.ArgumentException($"Element must implement {nameof(ITextStyle)}", nameof(element));
		}

		if (element.TextColor is null)
		{
			element.TextColor = Colors.Transparent;	
		}

		var animationCompletionSource = new global::System.Threading.Tasks.TaskCompletionSource<bool>();

		try
		{
			new global::Microsoft.Maui.Controls.Animation
			{
				{ 0, 1, CreateAnimationForRedComponent(element, color.Red) },
				{ 0, 1, CreateAnimationForGreenComponent(element, color.Green) },
				{ 0, 1, CreateAnimationForBlueComponent(element, color.Blue) },
				{ 0, 1, CreateAnimationForAlphaComponent(element, color.Alpha) },
			}
				.Commit(element, nameof(TextColorTo), rate, length, easing, (d, b) =>
				{
					animationCompletionSource.SetResult(true);
				});
		}
		catch (global::System.ArgumentException ex)
		{
			global::System.Diagnostics.Trace.WriteLine($"{ex.GetType().Name} thrown in {typeof(ColorAnimationExtensions_TimePicker).FullName}: {ex.Message}");
			animationCompletionSource.SetResult(false);
		}

		return animationCompletionSource.Task.WaitAsync(token);
	}

	internal static global::Microsoft.Maui.Controls.Animation CreateAnimationForRedComponent(TimePicker element, float targetRed) => new(v => element.TextColor = element.TextColor.WithRed(v), element.TextColor.Red, targetRed);

	internal static global::Microsoft.Maui.Controls.Animation CreateAnimationForGreenComponent(TimePicker element, float targetGreen) => new(v => element.TextColor = element.TextColor.WithGreen(v), element.TextColor.Green, targetGreen);

	internal static global::Microsoft.Maui.Controls.Animation CreateAnimationForBlueComponent(TimePicker element, float targetBlue) => new(v => element.TextColor = element.TextColor.WithBlue(v), element.TextColor.Blue, targetBlue);

	internal static global::Microsoft.Maui.Controls.Animation CreateAnimationForAlphaComponent(TimePicker element, float targetAlpha) => new(v => element.TextColor = element.TextColor.WithAlpha((float)v), element.TextColor.Alpha, targetAlpha);

}
