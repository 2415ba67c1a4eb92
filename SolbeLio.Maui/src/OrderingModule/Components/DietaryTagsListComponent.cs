/*
 * Holds a collection of DietaryTag values in a one-way bindable property on a content view whose
 * layout is built by InitializeComponent.
 */
using System.Collections.Generic;
using ApiService.DTO.Dietary;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.Maui.CoreModule.Components.Tags;

namespace SolbeLio.Maui.OrderingModule.Components;

public partial class DietaryTagsListComponent : ContentView
{
    /// <summary>
    /// Registered under the name "DietaryTags" with a null default, so the view starts with no tags
    /// until something is bound or set.
    /// </summary>
    public static readonly BindableProperty DietaryTagsProperty = BindablePropertyExtensions.CreateBindableProperty<DietaryTagsListComponent, IEnumerable<DietaryTag>>("DietaryTags", null, BindingMode.OneWay);

    /// <summary>
    /// Reads and writes go through the bindable property store, not a field, so bound and directly
    /// set values are the same value.
    /// </summary>
    public IEnumerable<DietaryTag> DietaryTags
    {
        get
        {
            return (IEnumerable<DietaryTag>)GetValue(DietaryTagsProperty);
        }
        set
        {
            SetValue(DietaryTagsProperty, value);
        }
    }

    public DietaryTagsListComponent()
    {
        // Builds the child elements declared in the XAML half of this partial class, so it runs
        // before anything else.
        InitializeComponent();
    }
}
