/*
 * Holds the one-slot semaphore and current popup page for one popup key. TryReleasePageLock frees
 * the slot only when it is taken, since releasing a free SemaphoreSlim(1, 1) throws, and drops the
 * page reference.
 */
using NORRATEC.Mvvm.Interfaces.Xamarin.Abstractions;
using System.Threading;

namespace NORRATEC.Services.Xamarin.Helpers
{
    public class PopupInfo
    {
        public PopupInfo(string key)
        {
            Key = key;
            Semaphore = new SemaphoreSlim(1, 1);
        }

        public SemaphoreSlim Semaphore { get; }
        public string Key { get; }
        public NorratecPopupPageBase? PopupPage { get; private set; }

        public void SetPopupPage<TPopup>(TPopup popupPage) where TPopup : NorratecPopupPageBase
        {
            PopupPage = popupPage;
        }

        public void TryReleasePageLock()
        {
            if (Semaphore.CurrentCount == 0)
            {
                Semaphore.Release();
            }

            PopupPage = null;
        }
    }
}
