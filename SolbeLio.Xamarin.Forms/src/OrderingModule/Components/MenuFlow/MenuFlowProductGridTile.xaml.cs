/*
 * Shows a menu-flow product as a tile whose look follows the product's quantity. Above zero, the
 * tile gets a card shadow and shows the advanced buttons grid; at zero or with no product, the
 * shadow is removed and the grid is hidden. A new product sets this state at once and then
 * subscribes to the product's Quantity changes, whose handler animates the same switch. That
 * subscription lives in a composite disposable that is cleared for each new product and released
 * through a behavior on the root content. When the tile has an add-more button, CanAddMore fades
 * it in or out.
 */
using System;
using System.Windows.Input;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Concurrency;
using PancakeView = Xamarin.Forms.PancakeView.PancakeView;
using DashPattern = Xamarin.Forms.PancakeView.DashPattern;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.Xamarin.Forms.CoreModule.Helpers;
using SolbeLio.OrderingModule.Models.MenuFlow;
using NORRATEC.Mvvm.Xamarin.Behaviors;
using NORRATEC.Extensions;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.MenuFlow
{
    /// <summary>
    /// Interaction logic for MenuFlowProductGridTile.xaml
    /// </summary>
    public partial class MenuFlowProductGridTile : ContentView
    {
        /// <summary>
        /// Holds only the current product's Quantity subscription; cleared on each product change
        /// so an old product cannot drive this tile.
        /// </summary>
        private readonly CompositeDisposable _productCompositeDisposable;

        public SolbeLioMenuFlowProduct Product
        {
            get => (SolbeLioMenuFlowProduct)GetValue(ProductProperty);
            set => SetValue(ProductProperty, value);
        }
        public bool HasAddMoreButton
        {
            get => (bool)GetValue(HasAddMoreButtonProperty);
            set => SetValue(HasAddMoreButtonProperty, value);
        }
        public ICommand AddMoreCommand
        {
            get => (ICommand)GetValue(AddMoreCommandProperty);
            set => SetValue(AddMoreCommandProperty, value);
        }
        public ICommand RemoveButtonCommand
        {
            get => (ICommand)GetValue(RemoveButtonCommandProperty);
            set => SetValue(RemoveButtonCommandProperty, value);
        }
        public ICommand TappedCommand
        {
            get => (ICommand)GetValue(TappedCommandProperty);
            set => SetValue(TappedCommandProperty, value);
        }
        public bool CanAddMore
        {
            get => (bool)GetValue(CanAddMoreProperty);
            set => SetValue(CanAddMoreProperty, value);
        }

        /// <summary>
        /// Built once per tile by the shared helper and exposed read-only for the XAML border.
        /// </summary>
        public DashPattern BorderDashPattern { get; } = PancakeBorderDashHelper.GetDashPattern(1);

        public MenuFlowProductGridTile()
        {
            InitializeComponent();

            _productCompositeDisposable = new CompositeDisposable();
            // Must follow InitializeComponent, which creates Content; the behavior receives the
            // disposable holding the subscription.
            Content.Behaviors.Add(new DisposeOnUnloadBehavior(_productCompositeDisposable));
        }

        private void OnProductChanged(SolbeLioMenuFlowProduct product)
        {
            // Disposes the previous product's subscription before any state is set for the new
            // one.
            _productCompositeDisposable.Clear();

            // Applies the state without animation, so a newly shown or reused tile appears in its
            // final look at once.
            if (product != null && product.Quantity > 0)
            {
                SwitchSelection(true);
                AdvancedButtonsGrid.IsVisible = true;
                AdvancedButtonsGrid.Opacity = 1;
            }
            else
            {
                SwitchSelection(false);
                AdvancedButtonsGrid.IsVisible = false;
                AdvancedButtonsGrid.Opacity = 0;
            }
            // A null product leaves the tile unselected and subscribes to nothing.
            if (product == null)
                return;
            // Reads Quantity at each notification; DistinctUntilChanged skips notifications that
            // leave the value unchanged, so they cause no new animation.
            product.GetPropertyChangedObservable(nameof(product.Quantity))
                .Select(x => product.Quantity)
                .DistinctUntilChanged()
                .SubscribeOn(Scheduler.Default)
                .Subscribe(OnProductQuantityChanged)
                .DisposeWith(_productCompositeDisposable);
        }
    
        /// <summary>
        /// Shows the grid before fading it in from its current opacity to 1 over 200 ms. For
        /// example, a count going 2 to 0 fades to 0 and then hides it.
        /// </summary>
        private void OnProductQuantityChanged(int count)
        {
            if (count > 0)
            {
                SwitchSelection(true);
                AdvancedButtonsGrid.IsVisible = true;
                new Animation(v => { AdvancedButtonsGrid.Opacity = v; }, AdvancedButtonsGrid.Opacity, 1).Commit(this, "advancedButtonsGridAnimation", 16, 200);
            }
            else
            {
                SwitchSelection(false);
                // Both branches use the same animation name on this tile, so a new run replaces
                // one still running.
                new Animation(v => { AdvancedButtonsGrid.Opacity = v; }, AdvancedButtonsGrid.Opacity, 0)
                    .Commit(
                        this, 
                        "advancedButtonsGridAnimation", 16, 200, 
                        finished: (_, cancelled) => 
                        {
                            // Skips hiding when the fade-out was cancelled, for example when a
                            // quick fade-in replaced it.
                            if (!cancelled)
                                AdvancedButtonsGrid.IsVisible = false;
                        });
            }
        }

        private void OnCanAddMoreChanged(bool canAddMore)
        {
            // Tiles without an add-more button ignore CanAddMore.
            if (!HasAddMoreButton)
                return;

            var animation = new Animation();
            if (canAddMore)
            {
                AddButton.IsVisible = true;
                // Fades from the current opacity, so an interrupted fade continues from its
                // current value.
                animation.Add(0, 1, new Animation(v => { AddButton.Opacity = v; }, AddButton.Opacity, 1));
            }
            else
            {
                // The button is hidden only in the child animation's finished callback, after its
                // fade reaches 0.
                animation.Add(0, 1, 
                    new Animation(v => { AddButton.Opacity = v; }, AddButton.Opacity, 0, 
                        finished: () => { AddButton.IsVisible = false; }));
            }
            animation.Commit(this, "canAddChangedAnimation", 16, 300);
        }

        private void SwitchSelection(bool isSelected)
        {
            // Selection is shown only by the card shadow; null removes it.
            RootPancakeView.Shadow =
                !isSelected
                ? null
                : SolbeLio.Xamarin.Forms.CoreModule.Toolbox.Styles.MenuFlowProductTile.CardShadow;
        }
    }
}
