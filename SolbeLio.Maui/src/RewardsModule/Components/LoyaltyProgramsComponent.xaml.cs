/*
 * Shows loyalty programs as a swipeable carousel with a dot indicator beneath it, rebuilding both
 * views from code each time the LoyaltyPrograms property changes. Each carousel item is a
 * RewardsStatusComponent bound to one program. The component first sets its own height to 180,
 * then resizes once to the first measured item height. A data trigger widens the peek insets while
 * the component is visible.
 */
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls.Xaml;
using SolbeLio.CoreModule.Models;
using MITAREL.Agnostics.Abstractions.Extensions;
using MITAREL.Core.Abstractions;
using MITAREL.Core.Abstractions.Enums;
using Colors = SolbeLio.Maui.CoreModule.Toolbox.Colors;

namespace SolbeLio.Maui.RewardsModule.Components;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LoyaltyProgramsComponent : ContentView
{
    /// <summary>
    /// The default is an empty list, and the change callback passes tuple.Item3 to
    /// OnLoyaltyProgramsPropertyChanged as the program collection.
    /// </summary>
    public static readonly BindableProperty LoyaltyProgramsProperty =
        BindablePropertyExtensions.CreateBindableProperty<LoyaltyProgramsComponent, IReadOnlyCollection<SolbeLioLoyaltyProgram>>(
            view => view.LoyaltyPrograms,
            new List<SolbeLioLoyaltyProgram>(),
            propertyChanged: static tuple =>
                tuple.Item1.OnLoyaltyProgramsPropertyChanged(tuple.Item3)
        );

    public IReadOnlyCollection<SolbeLioLoyaltyProgram>? LoyaltyPrograms
    {
        get => (IReadOnlyCollection<SolbeLioLoyaltyProgram>)GetValue(LoyaltyProgramsProperty);
        set => SetValue(LoyaltyProgramsProperty, value);
    }

    public LoyaltyProgramsComponent()
    {
        InitializeComponent();
    }

    private void OnLoyaltyProgramsPropertyChanged(
        IReadOnlyCollection<SolbeLioLoyaltyProgram>? loyaltyPrograms
    )
    {
        // Clearing first stops repeated assignments from stacking a second carousel and indicator
        // into the grid; if IsNullOrEmpty reports no programs, the grid stays empty.
        CarouselGrid.Children.Clear();
        if (loyaltyPrograms.IsNullOrEmpty())
        {
            return;
        }

        var indicatorView = new IndicatorView
        {
            IndicatorSize = 8,
            IndicatorsShape = IndicatorShape.Circle,
            IndicatorColor = Colors.SurfaceMinimal,
            SelectedIndicatorColor = Colors.IconBrandPrimary,
            HorizontalOptions = LayoutOptions.Center,
        };

        var carouselView = new CarouselView
        {
            IndicatorView = indicatorView,
            Loop = false,
            PeekAreaInsets = 0,
            ItemsSource = loyaltyPrograms,
            VerticalOptions = LayoutOptions.Start,
            ItemTemplate = new DataTemplate(() =>
            {
                // Thickness(5, 10) gives 5 units of horizontal and 10 of vertical padding around
                // each item.
                ContentView contentView = new() { Padding = new Thickness(5, 10), VerticalOptions = LayoutOptions.Start };
                RewardsStatusComponent rewardsStatus = new();
                // Binding "." passes the whole current item, one program, into the status
                // component.
                rewardsStatus.SetBinding(
                    RewardsStatusComponent.LoyaltyProgramProperty,
                    new Binding(".")
                );
                contentView.Content = rewardsStatus;

                // This runs for every created item and sets the height of the component itself,
                // not the item, to 180 until a real size is measured.
                HeightRequest = 180;
                // FirstAsync ends the subscription after the first size change, so each item view
                // resizes the component once, with its first measured height.
                MitarelCoreStatics.AsyncHelper.FireTaskAndForget(
                    async () => await contentView.GetSizeChangedObservable()
                        .Do(OnSizeChanged)
                        .FirstAsync()
                );

                return contentView;
            }),
            Triggers =
            {
                new DataTrigger(typeof(CarouselView))
                {
                    // This binds to the component's own IsVisible; while true, the peek inset
                    // becomes 20 instead of the initial 0.
                    Binding = new Binding(nameof(IsVisible), source: this),
                    Value = true,
                    Setters =
                    {
                        new Setter
                        {
                            Property = CarouselView.PeekAreaInsetsProperty,
                            Value = 20,
                        },
                    },
                },
            },
        };
        Grid.SetRow(carouselView, 0);
        Grid.SetRow(indicatorView, 1);
        CarouselGrid.Children.Add(carouselView);
        CarouselGrid.Children.Add(indicatorView);
    }

    private void OnSizeChanged(
        Size size
    )
    {
        // The grid's row spacing is added to the measured item height, e.g. a 150-high item with
        // spacing 10 gives a HeightRequest of 160.
        HeightRequest = size.Height + CarouselGrid.RowSpacing;
    }
}
