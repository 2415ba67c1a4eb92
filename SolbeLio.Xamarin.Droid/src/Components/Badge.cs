/*
 * Draws a tab bar count badge whose colors and font come from the shared TabBarBadge style.
 * UpdateText checks the incoming text and decides whether the view is shown, then OnDraw paints
 * either a circle or, for the capped "99+" text, a wider rounded shape, with the stored text
 * centered on it.
 */
namespace SolbeLio.Xamarin.Droid.Components
{
	using Android.Content;
	using Android.Graphics;
	using Android.Views;
	using Java.Lang;
	using static SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles;
	using SolbeLio.Xamarin.Droid.Extensions;
	using global::Xamarin.Forms.Platform.Android;

	public sealed class Badge : View
	{
		private const string LotsOfItemsText = "99+";

		private Paint? _circlePaint;

		private Paint? _textPaint;

		private string? _text;

		public Badge(Context context) : base(context)
		{
			Visibility = ViewStates.Gone;

			Initialize();
		}

		private void Initialize()
		{
			_circlePaint = new Paint
			{
				Color = TabBarBadge.BackgroundColor.ToAndroid(),
				AntiAlias = true
			};

			_circlePaint.SetStyle(Paint.Style.Fill);

			_textPaint = new Paint
			{
				Color = TabBarBadge.FontColor.ToAndroid(),
				AntiAlias = true,
				TextAlign = Paint.Align.Center
			};

			_textPaint.SetTypeface(global::Xamarin.Forms.Font.OfSize(TabBarBadge.FontFamily, TabBarBadge.FontSize).ToTypeface());
			_textPaint.TextSize = TabBarBadge.FontSize.DpToPx();
		}

		public void UpdateText(string text)
		{
			// Text that is not an integer, or is zero or negative (for example "abc" or "0"),
			// clears the text and hides the badge.
			if (!int.TryParse(text, out var number) || number <= 0)
			{
				_text = string.Empty;
				Visibility = ViewStates.Gone;

				return;
			}

			// "150" becomes "99+", while "7" is kept as the caller's own text.
			_text = number > 99
				? LotsOfItemsText
				: text;

			Visibility = ViewStates.Visible;
			
			Invalidate();
		}

		protected override void OnDraw(Canvas? canvas)
		{
			base.OnDraw(canvas);

			if (canvas is null)
			{
				return;
			}

			// Integer division, so a 27 by 17 pixel view gives a radius of 8.
			var radius = Math.Min(Width, Height) / 2;

			if (!string.IsNullOrEmpty(_text) && _text.Equals(LotsOfItemsText))
			{
				canvas.DrawRoundRect(0f, 0f, Width, Height, Height / 2f, Width / 3f, _circlePaint);
			}
			else
			{
				canvas.DrawCircle(Width / 2f, Height / 2f, radius, _circlePaint);
			}

			// Ascent is negative, so with ascent -20 and descent 5 this gives 12.5 - 5 = 7.5, and
			// the baseline drops that far below center to center the glyphs.
			var textVerticalCenter = (_textPaint.Descent() - _textPaint.Ascent()) / 2 - _textPaint.Descent();

			if (!string.IsNullOrEmpty(_text))
			{
				canvas.DrawText(_text, Width / 2f, Height / 2f + textVerticalCenter, _textPaint);
			}
		}
	}
}
