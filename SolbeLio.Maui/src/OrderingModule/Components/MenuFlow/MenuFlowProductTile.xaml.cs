/*
 * Displays one menu product as a tile whose selected state and row of extra buttons follow the
 * product's quantity: a quantity above zero adds a card shadow and fades the button grid in, and
 * zero removes the shadow and fades it out. Each time Product changes, the previous subscription
 * is cleared, the state is set at once without animation, and a new quantity subscription is
 * stored in the composite disposable, which a behavior disposes when the content unloads. A
 * separate handler fades the add button when CanAddMore changes, but only on tiles that have one.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Timers;
using System.Windows.Input;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.OrderingModule.Models.MenuFlow;
using MITAREL.Core.Abstractions.Enums;
using MITAREL.Core.Extensions;
using NORRATEC.Mvvm.Maui.Behaviors;
using BusinessLogic.Core.Models.MenuFlow;
using System.Threading;
using Microsoft.Maui.Controls;
using static MITAREL.Core.Abstractions.MitarelCoreStatics;

namespace SolbeLio.Maui.OrderingModule.Components.MenuFlow
{
    public partial class MenuFlowProductTile : ContentView
    {
#region Private fields...

        /// <summary>
        /// Holds the quantity subscription for the current product only; it is cleared on every
        /// product change and disposed by the unload behavior.
        /// </summary>
        private readonly CompositeDisposable _productCompositeDisposable;

#endregion // Private fields...

#region Public fields...

        /// <summary>
        /// Equal dash and gap lengths of one unit each.
        /// </summary>
        public DoubleCollection BorderDashPattern { get; } = [1, 1];

#endregion // Public fields...

#region Constructor...

        public MenuFlowProductTile()
        {
            InitializeComponent();

            _productCompositeDisposable = new CompositeDisposable();
            (Content as VisualElement)!.Behaviors.Add(new DisposeOnUnloadBehavior(_productCompositeDisposable));
        }

#endregion // Constructor...

#region Bindable properties...

        public SolbeLioMenuFlowProduct? Product
        {
            get => (SolbeLioMenuFlowProduct)GetValue(ProductProperty);
            set => SetValue(ProductProperty, value);
        }

        public bool HasAddMoreButton
        {
            get => (bool) GetValue(HasAddMoreButtonProperty);
            set => SetValue(HasAddMoreButtonProperty, value);
        }

        public ICommand? AddMoreCommand
        {
            get => (ICommand) GetValue(AddMoreCommandProperty);
            set => SetValue(AddMoreCommandProperty, value);
        }

        public ICommand? RemoveButtonCommand
        {
            get => (ICommand) GetValue(RemoveButtonCommandProperty);
            set => SetValue(RemoveButtonCommandProperty, value);
        }

        public ICommand? TappedCommand
        {
            get => (ICommand) GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }

        public bool CanAddMore
        {
            get => (bool) GetValue(CanAddMoreProperty);
            set => SetValue(CanAddMoreProperty, value);
        }

#endregion // Bindable properties...

#region Private methods...

        private void OnProductChanged(SolbeLioMenuFlowProduct product)
        {
            // Clearing before the null check means that setting Product to null also stops
            // listening to the old product.
            _productCompositeDisposable.Clear();

            if (product == null)
                return;

            // Show the current selection state without animation...
            if (product.Quantity > 0)
            {
                SwitchSelection(isSelected: true);
                AdvancedButtonsGrid.IsVisible = true;
                AdvancedButtonsGrid.Opacity = 1;
            }
            else
            {
                SwitchSelection(isSelected: false);
                AdvancedButtonsGrid.IsVisible = false;
                AdvancedButtonsGrid.Opacity = 0;
            }

            // Start observing product quantity changes...
            product
                .GetPropertyChangedObservable(nameof(NorratecMenuFlowProduct.Quantity))
                .Select(_ => product.Quantity)
                .DistinctUntilChanged()
                .SubscribeOn(Scheduler.Default)
                .Subscribe(quantity =>
                    AsyncHelper.FireAndForget(() => 
                            OnProductQuantityChanged(quantity), 
                        CancellationToken.None,
                        AsyncMode.ReturnToCallingContext))
                .DisposeWith(_productCompositeDisposable);
        }

        /// <summary>
        /// For example, 0 to 1 selects the tile and fades the grid from its current opacity to 1
        /// over 200 ms. Both branches share one animation name, so a new change replaces a running
        /// fade.
        /// </summary>
        private void OnProductQuantityChanged(int count)
        {
            if (count > 0)
            {
                // Select tile...
                SwitchSelection(isSelected: true);

                // Show compact buttons...
                AdvancedButtonsGrid.IsVisible = true;

                // Animate...
                new Animation(v => AdvancedButtonsGrid.Opacity = v, AdvancedButtonsGrid.Opacity, 1)
                    .Commit(this, "advancedButtonsGridAnimation",
                        length: 200);
            }
            else
            {
                // Deselect tile...
                SwitchSelection(isSelected: false);

                // Animate...
                new Animation(v => AdvancedButtonsGrid.Opacity = v, AdvancedButtonsGrid.Opacity, 0)
                    .Commit(this, "advancedButtonsGridAnimation",
                        length: 200,
                        finished: (_, cancelled) =>
                        {
                            // A fade-out replaced by a quick 0 to 1 change arrives here cancelled,
                            // so the grid that is fading back in stays visible.
                            if (!cancelled)
                                AdvancedButtonsGrid.IsVisible = false;
                        });
            }
        }

        private void OnCanAddMoreChanged(bool canAddMore)
        {
            // Tiles without an add button ignore CanAddMore completely.
            if (!HasAddMoreButton)
                return;

            var animation = new Animation();

            if (canAddMore)
            {
                // The button is made visible before the fade-in so the change in opacity can be
                // seen.
                AddButton.IsVisible = true;

                animation.Add(0, 1, new Animation(v => AddButton.Opacity = v, AddButton.Opacity, 1));
            }
            else
            {
                // The inner animation spans the whole 0 to 1 range of the 300 ms parent, and the
                // button is hidden only when its fade to 0 finishes.
                animation.Add(0, 1, new Animation(v => AddButton.Opacity = v, AddButton.Opacity, 0,
                    finished: () => AddButton.IsVisible = false));
            }

            animation.Commit(this, "canAddChangedAnimation", length: 300);
        }

        /// <summary>
        /// Selection is shown only through the shadow: CardShadow when selected, and no shadow
        /// otherwise.
        /// </summary>
        private void SwitchSelection(bool isSelected) => BackgroundPancakeView.Shadow = !isSelected ? null : Styles.MenuFlowProductTile.CardShadow;

#endregion // Private methods...
    }
}
