/*
 * Plays embedded audio resources through one Android MediaPlayer by first copying each resource
 * stream into a numbered file in the documents folder. Play resolves the stream. PlatformPlay then
 * resets the player, deletes the previous cached file, writes the new one and prepares it.
 * Playback begins in the Prepared handler hooked up in the constructor. The field holding the
 * cached path is replaced on each play, so only the latest file is tracked.
 */
using Android.Media;
using NORRATEC.Interfaces;
using System;
using System.IO;
using Environment = System.Environment;
using MITAREL.Agnostics.Abstractions.Interfaces;
using NORRATEC.Mvvm.Tools;

namespace NORRATEC.Services.Maui
{
    public class AudioPlayer : IAudioPlayer
    {
        private readonly IMitarelLogger _logger;
        private readonly MediaPlayer _mediaPlayer;
        /// <summary>
        /// Suffix for the next cache file name; it grows on every play, so names run cache0.wav,
        /// cache1.wav and so on.
        /// </summary>
        private int _index = 0;
        private string? _cachedAudioFilePath;

        /// <summary>
        /// Chains to the parameterless constructor so the MediaPlayer and its Prepared hook exist
        /// before the logger is stored.
        /// </summary>
        public AudioPlayer(IMitarelLogger logger) : this()
        {
            _logger = logger;
        }

        public void Play(string audioPath)
        {
            if (string.IsNullOrEmpty(audioPath))
            {
                return;
            }
            try
            {
                Stream? audioStream = AudioTools.GetAudioStreamFromEmbeddedResource(audioPath);

                if (audioStream is null)
                {
                    return;
                }

                PlatformPlay(audioStream);
            }
            catch (Exception exception)
            {
                _logger.Error(exception);
            }
        }

        public AudioPlayer()
        {
            _mediaPlayer = new MediaPlayer();
            _mediaPlayer.Prepared += OnMediaPlayerPrepared;
        }

        private static void DeleteCachedAudioFile(string? cachedFilePath)
        {
            if (string.IsNullOrWhiteSpace(cachedFilePath))
            {
                return;
            }

            try
            {
                System.IO.File.Delete(path: cachedFilePath);
            }
            catch
            {
                // do nothing, this is an intended behaviour
            }
        }

        #region Platform specific functions
        private void PlatformPlay(Stream audioStream)
        {
            // Reset returns the player to its idle state, which Android's MediaPlayer needs before
            // a new data source can be set on a player that already played.
            _mediaPlayer.Reset();

            DeleteCachedAudioFile(_cachedAudioFilePath);

            _cachedAudioFilePath = CacheAudioToFileSystem(audioStream);

            _mediaPlayer.SetDataSource(_cachedAudioFilePath);
            _mediaPlayer.Prepare();
        }

        private string CacheAudioToFileSystem(Stream audioStream)
        {
            string appDataDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            string filePath = System.IO.Path.Combine(appDataDirectory, $"cache{_index++}.wav");
            using FileStream fileStream = System.IO.File.Create(filePath);
            audioStream.CopyTo(fileStream);
            return filePath;
        }

        private void OnMediaPlayerPrepared(object? o, EventArgs eventArgs)
        {
            _mediaPlayer.Start();
        }
        #endregion
    }
}
