using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MITAREL.Agnostics.BaseObjects;

/// <summary>
/// Base for bindable objects: SetProperty stores a new value and raises PropertyChanged only
/// when the value differs from the stored one.
/// </summary>
public abstract class NotifyPropertyChanged : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    protected bool SetProperty<T>(ref T field, T value, Action? onChanged = null,
        [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
        {
            return false;
        }

        field = value;
        OnPropertyChanged(propertyName);
        onChanged?.Invoke();
        return true;
    }

    /// <summary>
    /// The callback receives the value that was replaced.
    /// </summary>
    protected bool SetProperty<T>(ref T field, T value, Action<T> onChanged,
        [CallerMemberName] string? propertyName = null)
    {
        var oldValue = field;
        if (!SetProperty(ref field, value, (Action?)null, propertyName))
        {
            return false;
        }

        onChanged(oldValue);
        return true;
    }

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
}
