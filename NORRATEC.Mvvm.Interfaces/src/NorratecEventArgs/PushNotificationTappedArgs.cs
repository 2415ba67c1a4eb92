using System;

namespace NORRATEC.Mvvm.Interfaces.NorratecEventArgs
{
    /// <summary>
    /// Title and Message are fixed at construction. The constructor does not check for null, so
    /// handlers should allow either to be null.
    /// </summary>
    public class PushNotificationTappedArgs : EventArgs
    {
        public string Title { get; }
        public string Message { get; }

        /// <summary>
        /// Use this EventArgs when the user taps a Push Notification
        /// </summary>
        public PushNotificationTappedArgs(string title, string message)
        {
            Title = title;
            Message = message;
        }
    }
}
