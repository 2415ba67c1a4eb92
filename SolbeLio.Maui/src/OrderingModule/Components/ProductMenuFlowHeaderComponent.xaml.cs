/*
 * Holds the display data for one product: title, description, image address, energy details,
 * dietary tags and preparation time, as six bindable properties that a parent page can bind or
 * set. Each public property reads and writes its value only through GetValue and SetValue on its
 * matching static BindableProperty, so a binding, a style and code all see the same stored value.
 */
using ApiService.DTO.Dietary;
using ApiService.DTO.Energy;
using CommunityToolkit.Maui.Core;
using NORRATEC.Mvvm.Maui.Extensions;
using System;
using System.Collections.Generic;
using SolbeLio.Maui.CoreModule.Converters;
using static SolbeLio.Maui.CoreModule.Toolbox.Styles;

namespace SolbeLio.Maui.OrderingModule.Components;

public partial class ProductMenuFlowHeaderComponent : ContentView
{
    /// <summary>
    /// Each registration passes a lambda that selects its matching public property, with this view
    /// as the first type argument. The other five fields follow the same pattern.
    /// </summary>
    public static readonly BindableProperty TitleProperty = BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, string?>(
        view => view.Title);

    public static readonly BindableProperty DescriptionProperty = BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, string?>(
       view => view.Description);

	public static readonly BindableProperty ImageProperty = BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, Uri?>(
       view => view.Image);

    public static readonly BindableProperty EnergyModelProperty = BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, EnergyModel?>(
        view => view.EnergyModel);

    public static readonly BindableProperty DietaryTagsProperty = BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, IEnumerable<DietaryTag>?>(
        view => view.DietaryTags);

    public static readonly BindableProperty PreparationTimeMinutesProperty = BindablePropertyExtensions.CreateBindableProperty<ProductMenuFlowHeaderComponent, int?>(
        view => view.PreparationTimeMinutes);

    public ProductMenuFlowHeaderComponent()
    {
        // Builds the visual tree declared in XAML. It must run before anything in this view
        // touches its named child elements.
        InitializeComponent();
    }

    public string? Title
    {
        // The getter casts the stored object back to its declared type. Writes go through SetValue
        // so that property-changed notification and bindings stay in step.
        get => (string?)GetValue(TitleProperty);
        set => SetValue(TitleProperty, value);
    }

    public string? Description
    {
        get => (string?)GetValue(DescriptionProperty);
        set => SetValue(DescriptionProperty, value);
    }

    public Uri? Image
    {
        get => (Uri?)GetValue(ImageProperty);
        set => SetValue(ImageProperty, value);
    }

    public EnergyModel? EnergyModel
    {
        get => (EnergyModel?)GetValue(EnergyModelProperty);
        set => SetValue(EnergyModelProperty, value);
    }

    /// <summary>
    /// Any sequence of tags can be assigned here.
    /// </summary>
    public IEnumerable<DietaryTag>? DietaryTags
    {
        get => (IEnumerable<DietaryTag>?)GetValue(DietaryTagsProperty);
        set => SetValue(DietaryTagsProperty, value);
    }

    /// <summary>
    /// Nullable, so an unknown preparation time (null) stays distinct from zero minutes.
    /// </summary>
    public int? PreparationTimeMinutes
    {
        get => (int?)GetValue(PreparationTimeMinutesProperty);
        set => SetValue(PreparationTimeMinutesProperty, value);
    }
}
