/*
 * A shell view model announces its own creation once by publishing itself on the shared
 * ShellViewModelCreatedSubject. CallViewModelCreated may be called repeatedly, but only the first
 * successful call reaches subscribers.
 */
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Subjects;

namespace NORRATEC.Mvvm.BaseObjects
{
	public abstract class ShellViewModelBase : ViewModelCommonBase, IShellViewModelBase
	{
		private readonly ShellViewModelCreatedSubject _shellViewModelCreatedSubject;

		public bool ViewModelCreatedCalled { get; private set; }

		protected ShellViewModelBase(IAppNavigationService navigationService, IPopupService popupService, ShellViewModelCreatedSubject shellViewModelCreatedSubject) : base(navigationService, popupService)
		{
			_shellViewModelCreatedSubject = shellViewModelCreatedSubject;
		}

		public void CallViewModelCreated()
		{
			// The flag is set only after OnNext returns. If a subscriber throws, the flag stays
			// false and a later call publishes again.
			if (!ViewModelCreatedCalled)
			{
				_shellViewModelCreatedSubject.OnNext(this);

				ViewModelCreatedCalled = true;
			}
		}
	}
}
