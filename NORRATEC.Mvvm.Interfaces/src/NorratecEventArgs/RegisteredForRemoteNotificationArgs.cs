using System;

namespace NORRATEC.Mvvm.Interfaces.NorratecEventArgs
{
    public class RegisteredForRemoteNotificationArgs : EventArgs
    {
        /// <summary>
        /// Gets the identifier used for notification
        /// </summary>
        public object PnsIdentifer { get; }

        /// <summary>
        /// The identifier is kept as object, so a handler must cast it to the type the platform
        /// supplied.
        /// </summary>
        public RegisteredForRemoteNotificationArgs(object pnsIdentifier)
        {
            PnsIdentifer = pnsIdentifier;
        }
    }
}
