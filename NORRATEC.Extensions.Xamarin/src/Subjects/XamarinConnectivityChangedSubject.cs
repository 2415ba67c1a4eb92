/*
 * Extends ConnectivityChangedSubject with a held subscription and releases it during disposal.
 */
namespace NORRATEC.Extensions.Xamarin.Subjects
{
    using System;
    using System.Reactive;
    using System.Reactive.Linq;
    using NORRATEC.Extensions.Enums;
    using NORRATEC.Extensions.Subjects;
    using global::Xamarin.Essentials;

    public sealed class XamarinConnectivityChangedSubject : ConnectivityChangedSubject
    {
        private readonly IDisposable _connectivityChangedSubscription;

        private bool _isDisposed;

        protected override void Dispose(bool disposing)
        {
            // The flag makes sure repeated Dispose calls release the subscription at most once,
            // while base.Dispose still runs on every call.
            if (!this._isDisposed)
            {
                // Only the explicit Dispose path touches the subscription, because the finalizer
                // path must not use other managed objects.
                if (disposing)
                {
                    this._connectivityChangedSubscription.Dispose();
                }

                this._isDisposed = true;
            }

            base.Dispose(disposing);
        }
    }
}
