using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.BaseObjects
{
    /// <summary>
    /// Class <see cref="NotifyContentView"/>.
    /// </summary>
    public class NotifyContentView : ContentView
    {
        /// <summary>
        /// Sets the property.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="storage">The storage.</param>
        /// <param name="value">The value.</param>
        /// <param name="afterPropertyChanged">Action to be performend after property is changed.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>True if setter should be called</returns>
        protected virtual bool SetProperty<T>(ref T storage, T value, Action afterPropertyChanged = null,
            [CallerMemberName] string propertyName = null)
        {
            // An equal value returns false without raising the change notification or running the
            // callback.
            if (EqualityComparer<T>.Default.Equals(storage, value))
            {
                return false;
            }

            storage = value;

            OnPropertyChanged(propertyName);
            // The callback runs after the notification, so it sees the stored new value.
            afterPropertyChanged?.Invoke();

            return true;
        }
    }
}
