/*
 * Adapts the Facebook login result listener from the Java binding to .NET delegates. Each cancel,
 * error and success callback invokes the matching action passed to the constructor, and a null
 * action turns that outcome into a no-op. It derives from Java.Lang.Object so that it can be
 * handed to Java code.
 */
using Com.Tonestro.Facebookslim;
using Java.Lang;
using Exception = Java.Lang.Exception;
using Object = Java.Lang.Object;

namespace NORRATEC.Services.Maui.Platforms.Android.Callbacks;

public class FacebookCallback : Object, ILoginResultListener
{
    private readonly Action? _handleCancel;
    private readonly Action<Exception>? _handleError;
    private readonly Action<ILoginResultSlim>? _handleSuccess;

    public FacebookCallback(Action? handleCancel, Action<Exception>? handleError, Action<ILoginResultSlim>? handleSuccess)
    {
        _handleCancel = handleCancel;
        _handleError = handleError;
        _handleSuccess = handleSuccess;
    }

    public void OnCanceled()
    {
        _handleCancel?.Invoke();
    }

    public void OnError(Exception ex)
    {
        _handleError?.Invoke(ex);
    }

    public void OnSuccess(ILoginResultSlim slimResult)
    {
        _handleSuccess?.Invoke(slimResult);
    }
}
