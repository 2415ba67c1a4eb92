/*
 * Holds an image address as a Uri, set through the base SetProperty. It can be built empty, from a
 * Uri, or from an absolute URL string.
 */
using System;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Extensions;

namespace NORRATEC.Mvvm.Models
{
	public class NorratecImageSource : NotifyPropertyChanged
	{
		private Uri _url;

		public Uri Url
		{
			get => _url;
			set => SetProperty(ref _url, value);
		}

		public NorratecImageSource()
		{
		}

		public NorratecImageSource(Uri url)
		{
			Url = url;
		}

		/// <summary>
		/// A null string skips ToUri through ?. and leaves Url null.
		/// </summary>
		public NorratecImageSource(string url) : this(url?.ToUri(UriKind.Absolute))
		{
		}
	}
}
