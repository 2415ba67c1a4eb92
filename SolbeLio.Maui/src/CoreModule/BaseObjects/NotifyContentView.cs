/*
 * Gives content views a SetProperty helper that writes a backing field only when the value
 * differs. It then raises PropertyChanged, runs an optional callback and reports whether anything
 * changed.
 */
using System.Runtime.CompilerServices;

namespace SolbeLio.Maui.CoreModule.BaseObjects;

public class NotifyContentView : ContentView
{
    protected virtual bool SetProperty<T>(ref T storage, T value, Action? afterPropertyChanged = null,
        [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(storage, value)) return false;

        storage = value;
        OnPropertyChanged(propertyName);
        afterPropertyChanged?.Invoke();
        return true;
    }
}
