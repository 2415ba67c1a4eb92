/*
 * Run calls the subclass's OnRun once per instance; a later Run returns at once, unless OnRun
 * threw before the flag was set.
 */
using NORRATEC.Interfaces;

namespace NORRATEC.Services.Abstractions
{
	public abstract class BackgroundWorkerBase : IBackgroundWorker
	{
		private bool _isInitialized;

		protected abstract void OnRun();

		public void Run()
		{
			if (_isInitialized)
				return;

			OnRun();

			_isInitialized = true;
		}
	}
}
