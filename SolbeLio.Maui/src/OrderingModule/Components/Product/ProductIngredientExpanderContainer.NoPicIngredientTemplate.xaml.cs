/*
 * Builds the item template for ingredients shown without pictures: each item gets its own row
 * component, bound partly to the item itself and partly to this container. Item-level bindings
 * resolve against the row's binding context, while `source: this` bindings read the container's
 * ProductSection and quantity commands. Every row therefore shares the container's commands and
 * section state.
 */
using System;
using System.Runtime.CompilerServices;

using ApiService.DTO.Enums;

using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Mvvm.Input;

using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Graphics;

using SolbeLio.CoreModule.Interfaces.Models;
using SolbeLio.Maui.CommonModule.Components;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.OrderingModule.Components.Product;
using SolbeLio.Maui.OrderingModule.Converters;
using SolbeLio.OrderingModule.Models.Product;

namespace SolbeLio.Maui.OrderingModule.Components.Product;
public partial class ProductIngredientExpanderContainer:ContentView, IDisposable
{
    /// <summary>
    /// The factory lambda runs once per generated row, so each item gets fresh bindings and
    /// converter instances.
    /// </summary>
    private DataTemplate CreateNoPicIngredientTemplate()
        => new DataTemplate(() =>
        {
            var component = new ProductIngredientListNoPicComponent();

            // Rows show only when AvailabilityState equals the enum's default value, as compared
            // by IsEqualConverter; any other state hides the row.
            component.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("AvailabilityState", converter: new IsEqualConverter(), converterParameter: default(ProductExclusionState)));

            component.SetBinding(ProductIngredientListNoPicComponent.CanAddMoreProperty,
                new Binding("ProductSection.CanAddMoreIngredients", source: this));

            // "." binds the whole item, which is the row's binding context.
            component.SetBinding(ProductIngredientListNoPicComponent.IngredientProperty,
                new Binding("."));

            component.SetBinding(ProductIngredientListNoPicComponent.DecreaseIngredientQuantityCommandProperty,
                new Binding("DecreaseIngredientQuantityCommand", source: this));

            component.SetBinding(ProductIngredientListNoPicComponent.IncreaseIngredientQuantityCommandProperty,
                new Binding("IncreaseIngredientQuantityCommand", source: this));

            // The converter gets the item first and the section's ingredient list second, and
            // MultiBinding passes the values in that order.
            component.SetBinding(ProductIngredientListNoPicComponent.IsLastProperty,
                new MultiBinding
                {
                    Converter = new ProductIngredientListNoPicComponentIngredientIsLastConverter(),
                    Bindings =
                    {
                        new Binding("."),
                        new Binding("ProductSection.Ingredients", source: this)
                    }
                });

            // Pairs the tapped item with its section so the converter can build the tap model from
            // both.
            component.SetBinding(ProductIngredientListNoPicComponent.IngredientTappedModelProperty,
                new MultiBinding
                {
                    Converter = new SelectIngredientToProductIngredientTappedModel(),
                    Bindings =
                    {
                        new Binding("."),
                        new Binding("ProductSection", source: this)
                    }
                });

            // A new component is returned on each call, so rows never share an instance.
            return component;
        });
}
