/*
 * Footer view for a menu flow list that exposes a bindable collection of dietary tags for its XAML
 * layout to display.
 */
using ApiService.DTO.Dietary;
using System.Collections.Generic;

using NORRATEC.Mvvm.Maui.Extensions;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow;

public partial class MenuFlowListFooter : ContentView
{
    /// <summary>
    /// One-way binding with a null default, so the footer starts with no tags.
    /// </summary>
    public static readonly BindableProperty DietaryTagsProperty = BindablePropertyExtensions.CreateBindableProperty<DietaryTagsListComponent, IEnumerable<DietaryTag>>(host => host.DietaryTags, null, BindingMode.OneWay, null, null, null, null, null);
    /// <summary>
    /// Goes through the bindable property so bound values reach the view.
    /// </summary>
    public IEnumerable<DietaryTag> DietaryTags { get => (IEnumerable<DietaryTag>)GetValue(DietaryTagsProperty); set => SetValue(DietaryTagsProperty, value); }

    public MenuFlowListFooter()
    {
        // Builds the XAML-defined layout.
        InitializeComponent();
    }
}
