/*
 * Wraps an inner picker, DataPicker, in a ContentView and exposes bindable properties for its
 * items, placeholder, selected item, selected index and item display path. In this code only
 * ItemDisplayBindingPath has a change callback; it rebuilds the inner picker's ItemDisplayBinding
 * from the path string. FocusPicker sends a focus request for the inner picker through the shared
 * dispatcher to the main thread.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Layouts;
using MITAREL.Core.Abstractions;

namespace SolbeLio.Maui.CoreModule.Components.Inputs;

[System.Diagnostics.CodeAnalysis.SuppressMessage("ReSharper", "InconsistentNaming")]
public partial class SolbeLioPicker : ContentView
{
    #region BindableProperties

    /// <summary>
    /// Typed as the non-generic IList, so a list of any item type can be supplied; the getter casts
    /// the stored value back to IList.
    /// </summary>
    public static readonly BindableProperty ItemsSourceProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty<SolbeLioPicker, System.Collections.IList>(view => view.ItemsSource);
    public System.Collections.IList ItemsSource
    {
        get => (System.Collections.IList)GetValue(ItemsSourceProperty);
        set => SetValue(ItemsSourceProperty, value);
    }




    public static readonly BindableProperty PlaceholderProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty<SolbeLioPicker, string>(view => view.Placeholder);
    public string Placeholder
    {
        get => (string)GetValue(PlaceholderProperty);
        set => SetValue(PlaceholderProperty, value);
    }




    public static readonly BindableProperty SelectedItemProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateTwoWayBindableProperty<SolbeLioPicker, object>(view => view.SelectedItem);
    public object SelectedItem
    {
        get => GetValue(SelectedItemProperty);
        set => SetValue(SelectedItemProperty, value);
    }




    public static readonly BindableProperty SelectedIndexProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateOneWayToSourceBindableProperty<SolbeLioPicker, int>(view => view.SelectedIndex);
    public int SelectedIndex
    {
        // The getter unboxes the stored value to int, so the property must always hold an int.
        get => (int)GetValue(SelectedIndexProperty);
        set => SetValue(SelectedIndexProperty, value);
    }




    /// <summary>
    /// The callback gets a tuple holding the view and the new value, and passes the value to
    /// OnItemDisplayBindingPathChanged, so each new path replaces the inner picker's display
    /// binding.
    /// </summary>
    public static readonly BindableProperty ItemDisplayBindingPathProperty = NORRATEC.Mvvm.Maui.Extensions.BindablePropertyExtensions.CreateBindableProperty<SolbeLioPicker, string>(view => view.ItemDisplayBindingPath, propertyChanged: (tuple) => tuple.View.OnItemDisplayBindingPathChanged(tuple.NewValue));
    public string ItemDisplayBindingPath
    {
        get => (string)GetValue(ItemDisplayBindingPathProperty);
        set => SetValue(ItemDisplayBindingPathProperty, value);
    }
    
    #endregion



    public SolbeLioPicker()
    {
        // Builds the XAML-declared content, including DataPicker, which both FocusPicker and the
        // display-path callback use.
        InitializeComponent();
    }

    public void FocusPicker()
    {
        // Focus goes through the dispatcher so the call runs on the main thread, whatever thread
        // calls FocusPicker.
        MitarelCoreStatics.Dispatcher.BeginInvokeOnMainThread(()=> DataPicker.Focus());
    }
    
    #region OnPropertyChanged

    private void OnItemDisplayBindingPathChanged(string itemDisplayBindingPath)
    {
        // A new Binding is made on each change; for example, the path "Name" shows each item's
        // Name property.
        DataPicker.ItemDisplayBinding = new Binding(itemDisplayBindingPath);
    }
    
    #endregion
}
