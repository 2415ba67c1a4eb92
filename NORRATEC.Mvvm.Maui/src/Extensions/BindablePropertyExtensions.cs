/*
 * Builds MAUI BindableProperty instances whose change callbacks take typed tuples instead of
 * untyped object arguments. The expression overloads read a member name from a lambda and pass it
 * to the string overloads. The TwoWay and OneWayToSource variants only fix the default binding
 * mode. Every path ends in BindableProperty.Create or CreateAttached, with each typed callback
 * wrapped in a delegate that casts the bindable object, the old value and the new value. The
 * collection variant also subscribes a per-view handler to the CollectionChanged event of
 * whichever collection the property currently holds.
 */
using System.Collections;
using System.Collections.Specialized;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using NORRATEC.Mvvm.Interfaces.Maui.Abstractions;
using Microsoft.Maui.Controls;
using MITAREL.Agnostics.Extensions;

namespace NORRATEC.Mvvm.Maui.Extensions;

/// <summary>
/// Holds no state of its own; every factory returns a new BindableProperty, which is normally
/// stored in a static readonly field of the view type.
/// </summary>
public static class BindablePropertyExtensions
{
    /// <summary>
    /// Forwards to the expression overload of CreateBindableProperty with BindingMode.TwoWay fixed;
    /// every other argument passes through unchanged.
    /// </summary>
    public static BindableProperty CreateTwoWayBindableProperty<TView, TProperty>(Expression<Func<TView, TProperty>> propertyExpression,
        TProperty defaultValue = default,
        BindableProperty.ValidateValueDelegate validateValue = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanged = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanging = null,
        BindableProperty.CoerceValueDelegate coerceValue = null,
        BindableProperty.CreateDefaultValueDelegate defaultValueCreator = null) where TView : BindableObject
        => CreateBindableProperty(
            propertyExpression,
            defaultValue,
            BindingMode.TwoWay,
            validateValue,
            propertyChanged,
            propertyChanging,
            coerceValue,
            defaultValueCreator);
    
    /// <summary>
    /// The name is passed through as given, and nothing here checks that TView has a property of
    /// that name.
    /// </summary>
    public static BindableProperty CreateTwoWayBindableProperty<TView, TProperty>(string propertyName,
        TProperty defaultValue = default,
        BindableProperty.ValidateValueDelegate validateValue = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanged = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanging = null,
        BindableProperty.CoerceValueDelegate coerceValue = null,
        BindableProperty.CreateDefaultValueDelegate defaultValueCreator = null) where TView : BindableObject
        => CreateBindableProperty(
            propertyName,
            defaultValue,
            BindingMode.TwoWay,
            validateValue,
            propertyChanged,
            propertyChanging,
            coerceValue,
            defaultValueCreator);
    
    /// <summary>
    /// Same as the TwoWay expression overload, but the default mode is OneWayToSource, so by
    /// default a binding only pushes the view's value to the source.
    /// </summary>
    public static BindableProperty CreateOneWayToSourceBindableProperty<TView, TProperty>(Expression<Func<TView, TProperty>> propertyExpression,
        TProperty defaultValue = default,
        BindableProperty.ValidateValueDelegate validateValue = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanged = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanging = null,
        BindableProperty.CoerceValueDelegate coerceValue = null,
        BindableProperty.CreateDefaultValueDelegate defaultValueCreator = null) where TView : BindableObject
        => CreateBindableProperty(
            propertyExpression,
            defaultValue,
            BindingMode.OneWayToSource,
            validateValue,
            propertyChanged,
            propertyChanging,
            coerceValue,
            defaultValueCreator);
    
    public static BindableProperty CreateOneWayToSourceBindableProperty<TView, TProperty>(string propertyName,
        TProperty defaultValue = default,
        BindableProperty.ValidateValueDelegate validateValue = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanged = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanging = null,
        BindableProperty.CoerceValueDelegate coerceValue = null,
        BindableProperty.CreateDefaultValueDelegate defaultValueCreator = null) where TView : BindableObject
        => CreateBindableProperty(
            propertyName,
            defaultValue,
            BindingMode.OneWayToSource,
            validateValue,
            propertyChanged,
            propertyChanging,
            coerceValue,
            defaultValueCreator);
    
    /// <summary>
    /// Turns the lambda into a name, so a later rename of the property also renames the bindable
    /// property.
    /// </summary>
    public static BindableProperty CreateBindableProperty<TView, TProperty>(Expression<Func<TView, TProperty>> propertyExpression,
        TProperty defaultValue = default,
        BindingMode defaultBindingMode = BindingMode.OneWay,
        BindableProperty.ValidateValueDelegate validateValue = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanged = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanging = null,
        BindableProperty.CoerceValueDelegate coerceValue = null,
        BindableProperty.CreateDefaultValueDelegate defaultValueCreator = null) where TView : BindableObject
    {
        // Only a member access body is accepted, and the outermost member gives the name: v =>
        // v.Text yields "Text", and v => v.A.B yields "B". A body wrapped in a conversion, such as
        // a value-type property read as object, is a UnaryExpression and throws.
        var propertyName = propertyExpression.Body is MemberExpression memberExpression ? memberExpression.Member.Name : throw new ArgumentException("Expression must be a member expression", nameof(propertyExpression));

        return CreateBindableProperty(
            propertyName,
            defaultValue,
            defaultBindingMode,
            validateValue,
            propertyChanged,
            propertyChanging,
            coerceValue,
            defaultValueCreator);
    }
    
    /// <summary>
    /// A typed callback is wrapped only when it is supplied, so MAUI gets null rather than an empty
    /// delegate. The casts rely on stored values matching returnType, which is typeof(TProperty).
    /// </summary>
    public static BindableProperty CreateBindableProperty<TView, TProperty>(string propertyName,
        TProperty defaultValue = default,
        BindingMode defaultBindingMode = BindingMode.OneWay,
        BindableProperty.ValidateValueDelegate validateValue = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanged = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanging = null,
        BindableProperty.CoerceValueDelegate coerceValue = null,
        BindableProperty.CreateDefaultValueDelegate defaultValueCreator = null) where TView : BindableObject
        => BindableProperty.Create(
            propertyName: propertyName,
            returnType: typeof(TProperty),
            declaringType: typeof(TView),
            defaultValue: defaultValue,
            defaultBindingMode: defaultBindingMode,
            validateValue: validateValue,
            propertyChanged: propertyChanged is null
                ? null
                : (b, o, n) => propertyChanged.Invoke((
                    (TView)b,
                    (TProperty)o,
                    (TProperty)n)),
            propertyChanging: propertyChanging is null
                ? null
                : (b, o, n) => propertyChanging.Invoke((
                    (TView)b,
                    (TProperty)o,
                    (TProperty)n)),
            coerceValue: coerceValue,
            defaultValueCreator: defaultValueCreator);
    
    /// <summary>
    /// Unlike the other factories, this one always registers a propertyChanged delegate, even when
    /// both callbacks are null, because that delegate is where the collection gets hooked and
    /// unhooked.
    /// </summary>
    public static BindableProperty CreateCollectionBindableProperty<TView, TProperty>(string propertyName,
        TProperty defaultValue = default,
        BindingMode defaultBindingMode = BindingMode.OneWay,
        BindableProperty.ValidateValueDelegate validateValue = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanged = null,
        Action<(TView View, IList OldItems, IList NewItems)> collectionChanged = null,
        Action<(TView View, TProperty OldValue, TProperty NewValue)> propertyChanging = null,
        BindableProperty.CoerceValueDelegate coerceValue = null,
        BindableProperty.CreateDefaultValueDelegate defaultValueCreator = null) where TView : BindableObject where TProperty : INotifyCollectionChanged
    {
        // This table is declared once per created property and keeps one handler per view instance,
        // so each handler reports the view that owns the collection.
        var handlers = new ConditionalWeakTable<BindableObject, NotifyCollectionChangedEventHandler>();

        // The lambdas close over handlers, collectionChanged and propertyChanged, so all views
        // that share this property also share the one table.
        return BindableProperty.Create(
            propertyName: propertyName,
            returnType: typeof(TProperty),
            declaringType: typeof(TView),
            defaultValue: defaultValue,
            defaultBindingMode: defaultBindingMode,
            validateValue: validateValue,
            propertyChanged: (bindable, oldValue, newValue) =>
            {
                // GetValue builds a handler the first time a view is seen and returns that same
                // delegate afterwards, which lets the -= on the old collection remove exactly the
                // delegate that the earlier += added.
                if (collectionChanged is not null)
                {
                    // The old collection is unhooked before the new one is hooked, so events from
                    // a replaced collection stop reaching the callback.
                    // On a Reset notification both OldItems and NewItems are null. On an Add only
                    // NewItems is set, and on a Remove only OldItems is set.
                    var handler = handlers.GetValue(bindable, b => (sender, e) => collectionChanged(((TView)b, e.OldItems, e.NewItems)));
                    
                    ((INotifyCollectionChanged)oldValue).TryExecuteAction(x => x.CollectionChanged -= handler);
                    ((INotifyCollectionChanged)newValue).TryExecuteAction(x => x.CollectionChanged += handler);
                }
                
                // Runs after the collection hooks are moved, and runs whether or not
                // collectionChanged was given.
                propertyChanged?.Invoke(((TView)bindable, (TProperty)oldValue, (TProperty)newValue));
            },
            propertyChanging: propertyChanging is null
                ? null
                : (b, o, n) => propertyChanging.Invoke((
                    (TView)b, 
                    (TProperty)o,
                    (TProperty)n)),
            coerceValue: coerceValue,
            defaultValueCreator: defaultValueCreator);
    }
    
    /// <summary>
    /// An attached property has no owning view type, so declaringType is passed in explicitly and
    /// the callbacks receive the bindable object as a plain BindableObject without a cast.
    /// </summary>
    public static BindableProperty CreateAttachedProperty<TProperty>(string propertyName,
        Type declaringType,
        TProperty defaultValue = default,
        BindingMode defaultBindingMode = BindingMode.OneWay,
        BindableProperty.ValidateValueDelegate validateValue = null,
        Action<(BindableObject View, TProperty OldValue, TProperty NewValue)> propertyChanged = null,
        Action<(BindableObject View, TProperty OldValue, TProperty NewValue)> propertyChanging = null,
        BindableProperty.CoerceValueDelegate coerceValue = null,
        BindableProperty.CreateDefaultValueDelegate defaultValueCreator = null)
        => BindableProperty.CreateAttached(
            propertyName: propertyName,
            returnType: typeof(TProperty),
            declaringType: declaringType,
            defaultValue: defaultValue,
            defaultBindingMode: defaultBindingMode,
            validateValue: validateValue,
            propertyChanged: propertyChanged is null
                ? null
                : (b, o, n) => propertyChanged.Invoke((
                    b,
                    (TProperty)o,
                    (TProperty)n)),
            propertyChanging: propertyChanging is null
                ? null
                : (b, o, n) => propertyChanging.Invoke((
                    b,
                    (TProperty)o,
                    (TProperty)n)),
            coerceValue: coerceValue,
            defaultValueCreator: defaultValueCreator);
}
