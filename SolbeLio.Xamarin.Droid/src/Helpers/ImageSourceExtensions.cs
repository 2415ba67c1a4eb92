/*
 * Loads a Xamarin.Forms image source into an Android drawable. It picks the platform handler that
 * matches the source's type (URI, file or stream), then wraps the resulting bitmap in a
 * BitmapDrawable.
 */
namespace SolbeLio.Xamarin.Droid.Helpers
{
	using System;
	using System.Threading;
	using System.Threading.Tasks;
	using Android.Content;
	using Android.Graphics;
	using Android.Graphics.Drawables;
	using global::Xamarin.Forms;
	using global::Xamarin.Forms.Platform.Android;

	public static class ImageSourceExtensions
	{
		internal static async Task<Drawable> ToDrawableAsync(
			this ImageSource source,
			Context context,
			CancellationToken cancellationToken)
		{
			// Any other image source type throws ArgumentOutOfRangeException naming that type.
			var bitmap = source switch
			{
				UriImageSource _ => await new ImageLoaderSourceHandler().LoadImageAsync(source, context, cancellationToken),
				FileImageSource _ => await new FileImageSourceHandler().LoadImageAsync(source, context, cancellationToken),
				StreamImageSource _ => await new StreamImagesourceHandler().LoadImageAsync(source, context, cancellationToken),
				
				var _ => throw new ArgumentOutOfRangeException($"{source.GetType().Name} image source is not supported")
			};

			// The drawable is created before the finally block disposes this bitmap reference.
			try
			{
				return new BitmapDrawable(context.Resources, bitmap);
			}
			finally
			{
				bitmap?.Dispose();
			}
		}
	}
}
