/*
 * Code-behind for a popup view that shows a product's customisation options. It exposes the
 * product, header details, dietary tags, sizing and special-instruction flags and ingredient
 * commands as one-way bindable properties for the XAML to bind to. Assigning Product runs a
 * callback that fades the shimmer loader out and the content stack in. A hosting view can also
 * drive the header's opacity from a scroll offset or set it directly, and read the header's
 * current height.
 */
using ApiService.DTO.Dietary;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Extensions.Fundamentals;
using NORRATEC.Mvvm.Xamarin.Extensions;
using System;
using System.Collections.Generic;
using System.Windows.Input;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.OrderingModule.Models.Product;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ProductCustomisationPopupComponent : ContentView
{
    /// <summary>
    /// Header text, image and energy values are one-way bindable properties, so the popup only
    /// displays what its binding context supplies and never writes back.
    /// </summary>
    public static readonly BindableProperty TitleProperty = BindablePropertyExtensions.CreateBindableProperty((ProductMenuFlowHeaderComponent view) => view.Title, null, BindingMode.OneWay);

    public static readonly BindableProperty DescriptionProperty = BindablePropertyExtensions.CreateBindableProperty((ProductMenuFlowHeaderComponent view) => view.Description, null, BindingMode.OneWay);

    public static readonly BindableProperty ImageProperty = BindablePropertyExtensions.CreateBindableProperty((ProductMenuFlowHeaderComponent view) => view.Image, null, BindingMode.OneWay);

    /// <summary>
    /// Kilojoules defaults to 0, so the header has a number to show before any binding delivers
    /// one.
    /// </summary>
    public static readonly BindableProperty KilojoulesProperty = BindablePropertyExtensions.CreateBindableProperty((ProductMenuFlowHeaderComponent view) => view.Kilojoules, 0, BindingMode.OneWay);

    /// <summary>
    /// The lambda passed after the null argument receives a tuple whose first item is the
    /// component, and uses it to start the loading-to-content transition when Product is assigned.
    /// </summary>
    public static readonly BindableProperty ProductProperty = BindablePropertyExtensions.CreateBindableProperty(
       (ProductCustomisationPopupComponent view) => view.Product, null, BindingMode.OneWay, null, 
       (tuple) =>
       {
           // FadeOutShimmer is handed to AsyncHelper.FireAndForget rather than called and awaited,
           // so the property assignment returns without waiting for the animation.
           AsyncHelper.FireAndForget(tuple.Item1.FadeOutShimmer);
       });

    public static readonly BindableProperty DietaryTagsProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationPopupComponent view) => view.DietaryTags, null, BindingMode.OneWay);

    public static readonly BindableProperty AddSpecialInstructionsCommandProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationPopupComponent view) => view.AddSpecialInstructionsCommand, null, BindingMode.OneWay);

    public static readonly BindableProperty ClearSpecialInstructionsCommandProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationPopupComponent view) => view.ClearSpecialInstructionsCommand, null, BindingMode.OneWay);

    /// <summary>
    /// The visibility and permission flags default to false, so special instructions, average daily
    /// intake and sizing options stay hidden until a binding turns them on.
    /// </summary>
    public static readonly BindableProperty IsSpecialInstructionsVisibleProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationPopupComponent view) => view.IsSpecialInstructionsVisible, false, BindingMode.OneWay);

    public static readonly BindableProperty ShouldShowAverageDailyIntakeProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationPopupComponent view) => view.ShouldShowAverageDailyIntake, false, BindingMode.OneWay);

    public static readonly BindableProperty SelectSizingCommandProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationPopupComponent view) => view.SelectSizingCommand, null, BindingMode.OneWay);

    public static readonly BindableProperty HideSizingOptionsProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationPopupComponent view) => view.ShowSizingOptions, false, BindingMode.OneWay);

    public static readonly BindableProperty ShouldAllowSpecialInstructionsProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationPopupComponent view) => view.ShouldAllowSpecialInstructions, false, BindingMode.OneWay);

    /// <summary>
    /// The ingredient commands each take an IIngredientTappedModel describing the tapped
    /// ingredient.
    /// </summary>
    public static readonly BindableProperty IncreaseIngredientQuantityCommandProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationPopupComponent view) => view.IncreaseIngredientQuantityCommand, null, BindingMode.OneWay);

    public static readonly BindableProperty DecreaseIngredientQuantityCommandProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationPopupComponent view) => view.DecreaseIngredientQuantityCommand, null, BindingMode.OneWay);

    public static readonly BindableProperty ToggleIngredientCommandProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationPopupComponent view) => view.ToggleIngredientCommand, null, BindingMode.OneWay);

    public static readonly BindableProperty ClearSectionsCommandProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationContainer view) => view.ClearSectionsCommand, null, BindingMode.OneWay);

    public static readonly BindableProperty ClearExtrasCommandProperty = BindablePropertyExtensions.CreateBindableProperty((ProductCustomisationContainer view) => view.ClearExtrasCommand, null, BindingMode.OneWay);

    public string Title
    {
        get => (string)GetValue(ProductCustomisationPopupComponent.TitleProperty);
        set => SetValue(ProductCustomisationPopupComponent.TitleProperty, value);
    }

    public string Description
    {
        get => (string)GetValue(ProductCustomisationPopupComponent.DescriptionProperty);
        set => SetValue(ProductCustomisationPopupComponent.DescriptionProperty, value);
    }

    public Uri Image
    {
        get => (Uri)GetValue(ProductCustomisationPopupComponent.ImageProperty);
        set => SetValue(ProductCustomisationPopupComponent.ImageProperty, value);
    }

    public int Kilojoules
    {
        get => (int)GetValue(ProductCustomisationPopupComponent.KilojoulesProperty);
        set => SetValue(ProductCustomisationPopupComponent.KilojoulesProperty, value);
    }

    /// <summary>
    /// The product for the popup. Must be set.
    /// </summary>
    public SolbeLioProduct Product
    {
        // Setting this is what reveals the customisation content; until then only the shimmer
        // loader is shown.
        get => (SolbeLioProduct)GetValue(ProductProperty);
        set => SetValue(ProductProperty, value);
    }

    public IEnumerable<DietaryTag> DietaryTags
    {
        get => (IEnumerable<DietaryTag>)GetValue(DietaryTagsProperty);
        set => SetValue(DietaryTagsProperty, value);
    }

    public ICommand AddSpecialInstructionsCommand
    {
        get => (ICommand)GetValue(AddSpecialInstructionsCommandProperty);
        set => SetValue(AddSpecialInstructionsCommandProperty, value);
    }

    public ICommand ClearSpecialInstructionsCommand
    {
        get => (ICommand)GetValue(ClearSpecialInstructionsCommandProperty);
        set => SetValue(ClearSpecialInstructionsCommandProperty, value);
    }

    public bool IsSpecialInstructionsVisible
    {
        get => (bool)GetValue(IsSpecialInstructionsVisibleProperty);
        set => SetValue(IsSpecialInstructionsVisibleProperty, value);
    }
    public bool ShouldShowAverageDailyIntake
    {
        get => (bool)GetValue(ShouldShowAverageDailyIntakeProperty);
        set => SetValue(ShouldShowAverageDailyIntakeProperty, value);
    }

    public ICommand SelectSizingCommand
    {
        get => (ICommand)GetValue(SelectSizingCommandProperty);
        set => SetValue(SelectSizingCommandProperty, value);
    }

    public bool ShowSizingOptions
    {
        get => (bool)GetValue(HideSizingOptionsProperty);
        set => SetValue(HideSizingOptionsProperty, value);
    }

    public bool ShouldAllowSpecialInstructions
    {
        get => (bool)GetValue(ShouldAllowSpecialInstructionsProperty);
        set => SetValue(ShouldAllowSpecialInstructionsProperty, value);
    }

    /// <summary>
    /// The getter casts the stored value to RelayCommand&lt;IIngredientTappedModel&gt;, so binding
    /// any other ICommand implementation here throws an InvalidCastException when the property is
    /// read.
    /// </summary>
    public RelayCommand<IIngredientTappedModel> IncreaseIngredientQuantityCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(IncreaseIngredientQuantityCommandProperty);
        set => SetValue(IncreaseIngredientQuantityCommandProperty, value);
    }

    public RelayCommand<IIngredientTappedModel> DecreaseIngredientQuantityCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(DecreaseIngredientQuantityCommandProperty);
        set => SetValue(DecreaseIngredientQuantityCommandProperty, value);
    }

    public RelayCommand<IIngredientTappedModel> ToggleIngredientCommand
    {
        get => (RelayCommand<IIngredientTappedModel>)GetValue(ToggleIngredientCommandProperty);
        set => SetValue(ToggleIngredientCommandProperty, value);
    }

    public ICommand ClearSectionsCommand
    {
        get => (ICommand)GetValue(ClearSectionsCommandProperty);
        set => SetValue(ClearSectionsCommandProperty, value);
    }

    public ICommand ClearExtrasCommand
    {
        get => (ICommand)GetValue(ClearExtrasCommandProperty);
        set => SetValue(ClearExtrasCommandProperty, value);
    }

    /// <summary>
    /// Reads the rendered height of the named header element, so the value depends on layout having
    /// run.
    /// </summary>
    public double HeaderHeight => ProductHeader.Height;
    public ProductCustomisationPopupComponent()
    {
        // Builds the XAML tree and assigns the named elements ProductHeader, ContentStackLayout
        // and CustomisationShimmerLoader, which every other method here relies on.
        InitializeComponent();
    }

    /// <summary>
    /// Fades the header as content scrolls over it, in proportion to how much of its height has
    /// been scrolled past.
    /// </summary>
    public void AnimateProductHeaderByScrollOffset(double scrollPosition)
    { 
        // Worked example: with a 200-unit header and a scroll position of 50 the opacity is (200 -
        // 50) / 200 = 0.75; at 200 it is 0, and scroll positions past the header's height give a
        // negative ratio.
        ProductHeader.Opacity = (ProductHeader.Height - scrollPosition) / ProductHeader.Height;
    }
    /// <summary>
    /// Sets the header opacity to a given value, bypassing the scroll-based calculation.
    /// </summary>
    public void SetProductHeaderOpacity(double opacity)
    {
        ProductHeader.Opacity = opacity;
    }

    /// <summary>
    /// Cross-fades from the loading placeholder to the real content as one 500 ms animation split
    /// into two halves.
    /// </summary>
    private void FadeOutShimmer()
    {
        // The content is made visible at opacity 0 first, so it takes part in layout but can fade
        // in rather than appearing at once.
        ContentStackLayout.Opacity = 0;
        ContentStackLayout.IsVisible = true;

        Animation animation = new Animation();
        // First half (0 to 0.5 of the timeline, about 250 ms): the shimmer fades from its current
        // opacity down to 0.
        animation.Add(0, 0.5, new(v => CustomisationShimmerLoader.Opacity = v, CustomisationShimmerLoader.Opacity, 0));
        // Second half (0.5 to 1): the content fades from its current opacity, 0 after the step
        // above, up to 1, so the two never show together at full strength.
        animation.Add(0.5, 1, new(v => ContentStackLayout.Opacity = v, ContentStackLayout.Opacity, 1));
        // Committed on this view under a fixed name with a 16 ms frame rate and a 500 ms length;
        // the finished callback ignores both of its arguments.
        animation.Commit(this, "IsLoadingChangedAnimation", 16, 500, null, (_, _) =>
        {
            // Hiding the shimmer once it is fully transparent takes it out of layout, so an
            // invisible loader no longer occupies space in the popup.
            CustomisationShimmerLoader.IsVisible = false;
        });
    }
}
