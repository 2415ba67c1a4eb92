/*
 * Assigns a backing field only when the value changes and reports the change through an optional
 * callback.
 */
using System.ComponentModel;

namespace SolbeLio.Maui.CoreModule.Extensions;

public static class PropertyExtensions
{
    public static bool SetProperty<TSender, TRet>(
        this TSender sender,
        ref TRet backingField,
        TRet newValue,
        Action<TRet>? onPropertyChanged = null) where TSender : INotifyPropertyChanged
    {
        // Uses default equality. Equal values return false and skip the callback. No event is
        // raised here.
        if (EqualityComparer<TRet>.Default.Equals(backingField, newValue))
        {
            return false;
        }

        backingField = newValue;
        onPropertyChanged?.Invoke(newValue);

        return true;
    }
}
