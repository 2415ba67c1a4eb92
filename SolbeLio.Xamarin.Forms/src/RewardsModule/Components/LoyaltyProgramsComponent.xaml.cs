/*
 * Rebuilds a swipeable carousel of reward status cards, with a dot indicator, each time the bound
 * loyalty program collection changes. The change handler clears the grid, stops there on null or
 * empty input, and otherwise builds a fresh indicator and carousel and places them in the grid.
 */
using System.Collections.Generic;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
using SolbeLio.CoreModule.Models;
using Xamarin.Forms;
using ObjectExtensions = NORRATEC.Extensions.ObjectExtensions;

namespace SolbeLio.Xamarin.Forms.RewardsModule.Components;

public partial class LoyaltyProgramsComponent : ContentView
{
  /// <summary>
  /// Defaults to an empty list; each change runs the rebuild handler with the new collection.
  /// </summary>
  public static readonly BindableProperty LoyaltyProgramsProperty =
    BindablePropertyExtensions.CreateBindableProperty<LoyaltyProgramsComponent, IReadOnlyCollection<SolbeLioLoyaltyProgram>>(
      view => view.LoyaltyPrograms,
      new List<SolbeLioLoyaltyProgram>(),
      BindingMode.OneWay,
      propertyChanged: tuple => tuple.thiz.OnLoyaltyProgramsPropertyChanged(tuple.newValue));

  public IReadOnlyCollection<SolbeLioLoyaltyProgram> LoyaltyPrograms
  {
    get => (IReadOnlyCollection<SolbeLioLoyaltyProgram>)GetValue(LoyaltyProgramsProperty);
    set => SetValue(LoyaltyProgramsProperty, value);
  }

  public LoyaltyProgramsComponent() => InitializeComponent();

  private void OnLoyaltyProgramsPropertyChanged(IReadOnlyCollection<SolbeLioLoyaltyProgram> tupleNewValue)
  {
    // Clearing first makes each change replace the previous carousel instead of adding a second
    // one, and leaves the grid empty for null or empty input.
    CarouselGrid.Children.Clear();

    if (ObjectExtensions.IsNullOrEmpty(tupleNewValue))
    {
      return;
    }

    var header = new IndicatorView
    {
      IndicatorSize = 8,
      IndicatorsShape = IndicatorShape.Circle,
      IndicatorColor = Colors.SurfaceMinimal,
      SelectedIndicatorColor = Colors.IconBrandPrimary
    };

    var carouselView = new CarouselView
    {
      ItemsSource = tupleNewValue,
      ItemTemplate = new DataTemplate(() =>
      {
        var statusComponent = new RewardsStatusComponent();
        // The "." path binds each card to its whole item from the collection.
        statusComponent.SetBinding(RewardsStatusComponent.LoyaltyProgramProperty, ".");

        return new ContentView
        {
          Padding = new Thickness(5, 10),
          Content = statusComponent
        };
      }),
      IndicatorView = header,
      Loop = false,
      PeekAreaInsets = new Thickness(0),
      Triggers =
      {
        new DataTrigger(typeof(CarouselView))
        {
          // The 20 peek inset applies only while this component's IsVisible is true; otherwise the
          // inset of 0 set above stays.
          Binding = new Binding("IsVisible", source: this),
          Value = true,
          Setters =
          {
            new Setter
            {
              Property = CarouselView.PeekAreaInsetsProperty,
              Value = 20
            }
          }
        }
      }
    };

    // The carousel goes in row 0 and its indicator dots below it in row 1.
    Grid.SetRow(carouselView, 0);
    Grid.SetRow(header, 1);

    CarouselGrid.Children.Add(carouselView);
    CarouselGrid.Children.Add(header);

    CarouselGrid.ForceLayout();
  }
}
