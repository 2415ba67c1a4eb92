/*
 * Base activity for the app's Forms screens that wires up global exception handling, library
 * initialization and result forwarding. The constructor subscribes to three process-wide exception
 * sources, and OnDestroy removes them and releases the service provider; all three sources go to
 * the overridable HandleException, which logs by default. OnCreate initializes the framework and
 * plugins against this activity, and permission and activity results are passed on to subscribers,
 * Xamarin.Essentials and the Facebook client. The Initialize methods guard one-time setup with
 * flags kept in IAppInstanceSettings, so repeat calls do nothing.
 */
using Android.Content;
using Android.OS;
using AndroidX.Activity;
using NORRATEC.Android.Shared.EventArguments;
using NORRATEC.Extensions;
using static NORRATEC.Extensions.Fundamentals;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using Plugin.FacebookClient;
using Plugin.CurrentActivity;
using Rg.Plugins.Popup;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using AndroidApp = Android.App;
using AndroidX.Activity.Result;
using AndroidX.Activity.Result.Contract;
using AndroidContent = Android.Content;
using AndroidContentPM = Android.Content.PM;
using AndroidRuntime = Android.Runtime;
using XamarinForms = Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Plugin.Fingerprint;
using CrossGeeks.Facebook;

namespace NORRATEC.Android.Shared
{
    public abstract class NorratecFormsAppCompatActivity : FormsAppCompatActivity
    {
        public event EventHandler<PermissionRequestResultArgs> PermissionRequestResultReceived;

        /// <summary>
        /// Resolved again on every access, not cached.
        /// </summary>
        private static IAppInstanceSettings AppInstanceSettings => ServiceProvider.ResolveService<IAppInstanceSettings>();
        protected static ILogger Logger => Fundamentals.Logger;

        protected NorratecFormsAppCompatActivity()
        {
            // These events are static, so the handlers outlive the activity until OnDestroy
            // removes them.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
            global::Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentOnUnhandledException;
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            // The fingerprint plugin gets the activity through this lambda each time it needs one,
            // rather than through a reference fixed here.
            CrossFingerprint.SetCurrentActivityResolver(() => Xamarin.Essentials.Platform.CurrentActivity);
            base.OnCreate(savedInstanceState);

            // Hands this activity to the Forms-level framework setup before Xamarin.Forms itself
            // is initialized.
            NorratecFramework.Init(this);

            Forms.Init(this, savedInstanceState);
            Popup.Init(this);
            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            Xamarin.Essentials.Platform.Init(this, savedInstanceState);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions,
                                                        [AndroidRuntime.GeneratedEnum] AndroidContentPM.Permission[] grantResults)
        {
            if (PermissionRequestResultReceived != null)
            {
                // Raises one event per permission, pairing permissions[i] with grantResults[i] by
                // index; with no subscribers the loop is skipped.
                for (int i = 0; i < permissions.Length; i++)
                {
                    PermissionRequestResultReceived(this, new PermissionRequestResultArgs(permissions[i], grantResults[i]));
                }
            }

            // Results go to Xamarin.Essentials whether or not anyone subscribed, so its pending
            // permission requests still complete.
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, AndroidApp.Result resultCode, AndroidContent.Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Facebook only sees results after InitializeFacebookClient has set this flag.
            if (AppInstanceSettings.IsFacebookClientInitialized)
            {
                FacebookClientManager.OnActivityResult(requestCode, resultCode, data);
            }
        }

        protected override void OnDestroy()
        {
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomainOnUnhandledException;
            TaskScheduler.UnobservedTaskException -= TaskSchedulerOnUnobservedTaskException;
            global::Android.Runtime.AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironmentOnUnhandledException;
            // Releases the shared service provider after the handlers are unhooked and before the
            // base teardown.
            ServiceProvider.Release();
            base.OnDestroy();
        }
        /// <summary>
        /// The default handling only logs; subclasses can override it to add behaviour.
        /// </summary>
        protected virtual void HandleException(Exception ex)
        {
            Logger.Log(ex);
        }

        protected void InitializeFacebookClient()
        {
            if (AppInstanceSettings.IsFacebookClientInitialized)
                return;

            FacebookClientManager.Initialize(this);
            AppInstanceSettings.IsFacebookClientInitialized = true;

        }

        protected void InitializeFacebookAnalytics(bool startScreenTracking = true)
        {
            if (AppInstanceSettings.IsFacebookAnalyticsInitialized)
                return;

            // Turns on SDK auto-initialization and forces full initialization now, before the flag
            // is recorded.
            FacebookSdk.AutoInitEnabled = true;
            FacebookSdk.FullyInitialize();

            AppInstanceSettings.IsFacebookAnalyticsInitialized = true;

            if (startScreenTracking)
            {
                ServiceProvider.ResolveService<INorratecAnalyticsService>().StartScreenTracking();
            }
        }

        protected void InitializeFirebaseAnalytics(bool startScreenTracking = true)
        {
            if (AppInstanceSettings.IsFirebaseAnalyticsInitialized)
                return;

            // Only records the flag; this method makes no Firebase SDK call.
            AppInstanceSettings.IsFirebaseAnalyticsInitialized = true;

            if (startScreenTracking)
            {
                ServiceProvider.ResolveService<INorratecAnalyticsService>().StartScreenTracking();
            }
        }

        private void AndroidEnvironmentOnUnhandledException(object sender, AndroidRuntime.RaiseThrowableEventArgs e)
        {
            HandleException(e.Exception);
        }

        private void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            HandleException(e.Exception);
        }

        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // A thrown object that is not an Exception reaches HandleException as null.
            HandleException(e.ExceptionObject as Exception);
        }
    }
}
