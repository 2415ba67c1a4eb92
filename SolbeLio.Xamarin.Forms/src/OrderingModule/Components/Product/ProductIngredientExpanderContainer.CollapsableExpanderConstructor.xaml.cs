/*
 * Builds a collapsible expander with a fixed title and fills it with the ingredient views from
 * _ingredientContainer. It then wires reactive pipelines between the ingredient container, the
 * extra sauce component and the onToggled stream. These pipelines raise caution and rule
 * notifications, show or hide the extra sauce section, store the extra sauce choice on the
 * selected sauce, and keep tempTotal and the displayed price current. Each subscription is added
 * to disposable, so all of them live as long as that object does. Each step relies on the views
 * and fields created by the steps above it.
 */
using ApiService.DTO.Enums;
using ReactiveUI;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using SolbeLio.OrderingModule.Interfaces.Room;
using SolbeLio.OrderingModule.Models.Product;
using SolbeLio.OrderingModule.Models.Product.Options;
using SolbeLio.OrderingModule.Models.Product.ProductAdditives;
using SolbeLio.OrderingModule.Models.Room.Orderable;
using SolbeLio.OrderingModule.Models.Room.Orderable.Event.TableUserRoom;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.Product
{
    [SuppressMessage("Microsoft.Usage", "CA1806:Do not ignore method results",
        Justification = "We purposely does not want to dispose the Disposable, because the whole class will be disposed")]
    public partial class ProductIngredientExpanderContainer : ContentView
    {
        public ProductIngredientExpanderContainer()
        {
            // Content and _collapsableExpanderContainer are set in one assignment, so every later
            // step that uses the field acts on the view that is shown.
            Content = _collapsableExpanderContainer = new CollapsableExpanderContainer("Velg tilvalg")
            {
                AnimationTimeIn = 400,
                AnimationTimeOut = 700
            };

            // The expander emits tuples; ExpandChanged runs only when the second item is true, so
            // collapse events do nothing here.
            _collapsableExpanderContainer.ExpandChangeState
                .Do(tuple =>
                {
                    if (tuple.Item2)
                    {
                        ExpandChanged();
                    }
                })
                .Subscribe()
                .DisposeWith(disposable);

            var container = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            _collapsableExpanderContainer.Add(container);

            // DistinctUntilChanged compares the whole tuple, including the ingredient itself.
            // Picking the same ingredient again in the same availability state is dropped, while a
            // different ingredient always passes.
            _ingredientContainer.ProductIngredientSelectManager
                .ItemSelected.Cast<SolbeLioProductIngredient>()
                .Select(i => ((i.AvailabilityState, i.AvailabilityState == ProductExclusionState.Normal), i))
                .DistinctUntilChanged()
                .Select(b => b.Item2)
                .Do(ingredient =>
                {
                    // Only a default ingredient with a caution text raises GotNotified; with no
                    // handler attached, nothing happens.
                    if (ingredient.CautionText is null ||
                        !ingredient.IsDefault)
                        return;
                    GotNotified?.Invoke(ingredient.CautionText);
                })
                .Subscribe()
                .DisposeWith(disposable);

            // Ingredient views go into the inner stack in the order the collection holds them.
            _ingredientContainer.Container
                .ForEach(container.Add);

            // Holds the extra sauce component, with 10 units of bottom padding separating it from
            // the views below.
            var ketchupSelectContainer = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Padding = new Thickness(0, 0, 0, 10)
            };
            // Any onToggled value hides the extra sauce section. This is moved to the main thread
            // because it changes a UI property.
            onToggled
                .ObserveOn(RxApp.MainThreadScheduler)
                .Subscribe(_ => ketchupSelectContainer.IsVisible = false)
                .DisposeWith(disposable);

            // A null sauce or null first item counts as false, which shows the section. For
            // example, two false values in a row add the component once, because the repeat is
            // dropped. A true value hides the section and empties it.
            _ingredientContainer.SelectedSauceObs
                .Select(s => s.Item1?.Product ?? false)
                .DistinctUntilChanged()
                .Do(p =>
                {
                    if (p)
                    {
                        ketchupSelectContainer.IsVisible = false;
                        ketchupSelectContainer.Children.Clear();
                    }
                    else
                    {
                        ketchupSelectContainer.IsVisible = true;
                        ketchupSelectContainer.Add(ketchupSauceIngredientComponent);
                    }
                })
                .Subscribe()
                .DisposeWith(disposable);

            // DistinctUntilChanged keeps repeated values from adding the container twice. Removal
            // happens only when the flag is true and the container is present.
            _ingredientContainer.SelectedSauceObs
                .Select(s => s.Item1?.Product ?? false)
                .DistinctUntilChanged()
                .Do(p =>
                {
                    if (!p)
                        container.Add(ketchupSelectContainer);
                    else if (container.Children.Contains(ketchupSelectContainer))
                        container.Children.Remove(ketchupSelectContainer);
                })
                .Subscribe()
                .DisposeWith(disposable);

            // When no sauce is selected, nothing is stored. Otherwise a true value attaches an
            // option that copies the sauce's name, id and total price and wraps the component's
            // item as its only ingredient, and a false value clears the option.
            ketchupSauceIngredientComponent.HasItemSelected
                .Do(s =>
                {
                    var selectedSauce = _ingredientContainer.SelectedSauce;
                    if (selectedSauce is null) return;
                    selectedSauce.MeatExtraSauceOption = s
                        ? new MeatExtraSauceOption
                        {
                            Name = selectedSauce.Name,
                            Id = selectedSauce.Id,
                            TotalPrice = selectedSauce.TotalPrice,
                            ProductIngredients = new List<SolbeLioProductIngredient>
                                {ketchupSauceIngredientComponent.Item}
                        }
                        : null;
                })
                .Subscribe()
                .DisposeWith(disposable);

            // Mirrors the extra sauce selection onto ToggleKetchupSauceSwitch on the main thread.
            ketchupSauceIngredientComponent.HasItemSelected
                .ObserveOn(RxApp.MainThreadScheduler)
                .Do(h =>
                    ToggleKetchupSauceSwitch.On = h
                )
                .Subscribe()
                .DisposeWith(disposable);

            // Only a true toggle is checked. Unavailable, Exclusion and MinimumExceeded each undo
            // the change and show their own notice, and any other state keeps the change.
            onToggled.Do(b =>
            {
                if (b)
                {
                    switch (_ingredientContainer.ToggleStatus)
                    {
                        case ProductExclusionState.Unavailable:
                            _ingredientContainer.RevertIngredientState();
                            NotifyUnavailable();
                            break;
                        case ProductExclusionState.Exclusion:
                            _ingredientContainer.RevertIngredientState();
                            NotifyExclusion();
                            break;
                        case ProductExclusionState.MinimumExceeded:
                            _ingredientContainer.RevertIngredientState();
                            NotifyNoMore();
                            break;
                    }
                }
            })
                .Do(_ => ItemWasTouched?.Invoke())
                .Subscribe()
                .DisposeWith(disposable);

            // The arrows show only when the checkmark is on and at least one switch tuple has a
            // true second item. CombineLatest emits nothing until both sources have produced a
            // value.
            ShowOpenCloseArrows =
                ((CheckboxExpanderWrapper)_collapsableExpanderContainer.ShowOpenCloseArrows).HasCheckmark.CombineLatest(_ingredientContainer.ShowSwitches,
                    (b, tuples) => b && tuples.Any(t => t.Item2));

            // This only ever turns the checkmark on; a false combined value leaves it unchanged.
            ShowOpenCloseArrows.Do(b =>
            {
                if (b)
                    ((CheckboxExpanderWrapper)_collapsableExpanderContainer.ShowOpenCloseArrows).HasCheckmark.On = true;
            }).Subscribe().DisposeWith(disposable);
            // Subscribed with no handler so that the observable's own work runs for the lifetime
            // of disposable.
            _ingredientContainer.IngredientSelectedObservableAddSelectCount
                .Subscribe()
                .DisposeWith(disposable);

            // A null sauce switches the extra sauce off and takes its price out of the running total
            // if it was on. A non-null sauce puts the price back while the extra sauce is on.
            // Example: NewPriceIncMeal of 15 moves tempTotal from 115 to 100 on null with the extra
            // sauce on; with it off the total stays. DistinctUntilChanged keeps each direction from
            // being applied twice in a row.
            _ingredientContainer.SelectedSauceObs
                .Select(d => d.Item1 is null)
                .DistinctUntilChanged()
                .Do(assign =>
                {
                    if (assign)
                    {
                        // On is read before it is cleared on the next line, so the price is
                        // removed only if the extra sauce was actually selected.
                        if (ketchupSauceIngredientComponent.HasItemSelected.On)
                            tempTotal -= ketchupSauceIngredientComponent.Item?.NewPriceIncMeal ?? 0;
                        ketchupSauceIngredientComponent.HasItemSelected.On = false;
                    }
                    else if (ketchupSauceIngredientComponent.HasItemSelected.On)
                        tempTotal += ketchupSauceIngredientComponent.Item?.NewPriceIncMeal ?? 0;
                    // Runs on every distinct value, even when tempTotal did not change.
                    UpdatePrice(tempTotal);
                })
                .Subscribe()
                .DisposeWith(disposable);

            // Subscribed with no handler and tied to disposable, like the other pipelines.
            ketchupSauceIngredientComponent.HasItemSelected.InDirectionOfModel()
                .Subscribe()
                .DisposeWith(disposable);
        }
    }
}
