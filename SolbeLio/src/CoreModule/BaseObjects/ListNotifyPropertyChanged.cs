/*
 * A generic list, filled from a given sequence at construction, that raises PropertyChanged for
 * properties subclasses store through SetProperty.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SolbeLio.CoreModule.BaseObjects;

public abstract class ListNotifyPropertyChanged<T> : List<T>, INotifyPropertyChanged
{
    protected ListNotifyPropertyChanged(IEnumerable<T> list) : base(list)
    {
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null) =>
        PropertyChanged?.Invoke(this, new(propertyName));

    protected virtual bool SetProperty<TProperty>(
        ref TProperty storage, TProperty value, Action? afterPropertyChanged = null,
        [CallerMemberName] string? propertyName = null)
    {
        // An equal value, by the type's default comparer, leaves storage unchanged and fires no
        // event; returning false tells callers nothing changed.
        if (EqualityComparer<TProperty>.Default.Equals(storage, value))
        {
            return false;
        }

        storage = value;

        // The field is assigned before listeners are notified, and afterPropertyChanged runs only
        // after them.
        OnPropertyChanged(propertyName);

        if (afterPropertyChanged != null)
        {
            afterPropertyChanged();
        }
        return true;
    }
}
