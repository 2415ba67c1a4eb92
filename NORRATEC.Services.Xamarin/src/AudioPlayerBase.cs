/*
 * Plays audio by fetching a stream for the given path and handing it to a platform-specific
 * subclass, logging any exception instead of throwing.
 */
using System;
using System.IO;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Tools;

namespace NORRATEC.Services.Xamarin
{
	public abstract class AudioPlayerBase : IAudioPlayer
	{
		private readonly ILogger _logger;

		protected AudioPlayerBase()
		{
			_logger = ServiceProvider.ResolveService<ILogger>();
		}

		public void Play(string audioPath)
		{
			// An empty path or a null stream ends the call silently, so PlatformPlay only ever
			// receives a non-null stream.
			if (string.IsNullOrEmpty(audioPath))
			{
				return;
			}

			try
			{
				var audioStream = AudioTools.GetAudioStreamFromEmbeddedResource(audioPath);

				if (audioStream == null)
				{
					return;
				}

				PlatformPlay(audioStream);
			}
			catch (Exception e)
			{
				_logger.Log(e);
			}
		}

		protected abstract void PlatformPlay(Stream audioStream);
	}
}
