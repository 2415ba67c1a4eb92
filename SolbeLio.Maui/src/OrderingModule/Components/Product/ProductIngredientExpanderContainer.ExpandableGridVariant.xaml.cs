/*
 * Drives a collapsible ingredient grid for a product section. The section's IsExpanded seeds
 * ContainerIsExpanded. Ingredient list changes, a replaced list and the view appearing all lead
 * into RefreshExpander. RefreshExpander resizes the grid's animation effects by ingredient count.
 * Only when the grid's visibility differs from the wanted state does it start the show or hide
 * animations and swap the admin controls against the ordering-mode button. Dispose forces the
 * collapsed path before clearing effects and disposing ingredients.
 */
using CommunityToolkit.Mvvm.Input;
using Microsoft.Maui.Controls;
using System.Reactive;
using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.Maui.CoreModule.Interfaces.ExtensionMethods;
using SolbeLio.Maui.CoreModule.Interfaces.ModuleRouter.Service;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;

public partial class ProductIngredientExpanderContainer : ContentView, IDisposable
{
    /// <summary>
    /// Setting ProductSection copies its IsExpanded into ContainerIsExpanded, or false when the new
    /// section is null.
    /// </summary>
    public static readonly BindableProperty ProductSectionProperty =
        BindableProperty.Create(nameof(ProductSection), typeof(SolbeLioProductSection), typeof(ProductIngredientExpanderContainer), propertyChanged: (b, o, n) => ((ProductIngredientExpanderContainer)b).ContainerIsExpanded = ((SolbeLioProductSection?)n)?.IsExpanded ?? false);

    public static readonly BindableProperty ContainerIsExpandedProperty =
        BindableProperty.Create(nameof(ContainerIsExpanded), typeof(bool), typeof(ProductIngredientExpanderContainer));

    public static readonly BindableProperty IngredientTileTappedCommandProperty =
        BindableProperty.Create(nameof(IngredientTileTappedCommand), typeof(RelayCommand<IIngredientTappedModel>), typeof(ProductIngredientExpanderContainer));

    private readonly Action refreshExpanderAction;

    public ProductIngredientExpanderContainer()
    {
        InitializeComponent();
        // RefreshExpander is held as one delegate, so the collection handlers and Dispose all
        // invoke the same action.
        this.refreshExpanderAction = new(this.RefreshExpander);
        // When the list object is replaced, the old list is unsubscribed and the new one
        // subscribed and refreshed, so only the current list drives the expander.
        this.Ingredients
            .OnAdd(this.ExpanderItemsSource_CollectionChanged)
            .OnRemove(this.ExpanderItemsSource_CollectionChanged)
            .OnChanged((_, o, n) => (o as ObservableHashList<IngredientTileModel>)?.Unsubscribe(), (_, __, n) =>
            {
                ((ObservableHashList<IngredientTileModel>)n).Subscribe();
                this.RefreshExpander();
            });
        this.Appearing += this.OnAppearing;
    }
    public ProductIngredientExpanderContainer Self => this;
    public bool ContainerIsExpanded
    {
        get => (bool)this.GetValue(ContainerIsExpandedProperty);
        set => this.SetValue(ContainerIsExpandedProperty, value);
    }
    public RelayCommand<IIngredientTappedModel>? IngredientTileTappedCommand
    {
        get => (RelayCommand<IIngredientTappedModel>?)this.GetValue(IngredientTileTappedCommandProperty);
        set => this.SetValue(IngredientTileTappedCommandProperty, value);

    }
    public SolbeLioProductSection ProductSection
    {
        get => (SolbeLioProductSection)this.GetValue(ProductSectionProperty);
        set => this.SetValue(ProductSectionProperty, value);
    }
    public void Dispose()
    {
        // Clearing the flag first makes the following refresh take the collapse path before the
        // effects are removed.
        this.ContainerIsExpanded = false;
        this.refreshExpanderAction.Invoke();
        this.ExpandableGrid.Effects.Clear();
        this.Ingredients
            .ForEach(i => i.UnsubscribeAndDispose());
    }
    

    private void ExpanderItemsSource_CollectionChanged() => this.refreshExpanderAction.Invoke();

    private void OnAppearing(object? sender, EventArgs e)
    {
        // A collapsed container needs no refresh on appearing.
        if (this.ContainerIsExpanded)
            this.ExpanderItemsSource_CollectionChanged();
    }

    private void RefreshExpander()
    {
        if (this.ContainerIsExpanded)
        {
            // Runs on every expanded refresh, even when already visible, so adding or removing
            // items resizes an open grid; for example 5 ingredients give 5 * 40 = 200.
            this.ExpandableGrid.Effects.ForEach(e => e.Value.UpdateAnimation(this.Ingredients.Count * 40));
            // An already visible grid has had its show animation and control toggles applied, so
            // they are not repeated.
            if (this.ExpandableGrid.Visibility == Visibility.Visible)
                return;
            this.ExpandableGrid.Effects.ForEach(e => e.Value.ShowAnimation?.Start());
            this.AdminButonsStackLayout.IsVisible = true;
            this.SettingsButton.IsVisible = true;
            this.ChangesAppliedLabel.IsVisible = true;
            this.OrderingModeButton.IsVisible = false;
            return;
        }
        // An already collapsed grid returns here, so a repeated collapse does not replay the hide
        // animation.
        if (this.ExpandableGrid.Visibility == Visibility.Collapsed) return;
        this.ExpandableGrid.Effects.ForEach(e => e.Value.HideAnimation?.Start());
        this.AdminButonsStackLayout.IsVisible = false;
        this.SettingsButton.IsVisible = false;
        this.ChangesAppliedLabel.IsVisible = false;
        this.OrderingModeButton.IsVisible = true;

    }
}
