/*
 * Draws a horizontal row of small round dots, one per onboarding item, and highlights the dot at
 * the current position. Changing ItemsCount throws away the old dots, builds new ones and repaints
 * them all. Changing Position recolors only the old and new dots. Changing either color repaints
 * every dot. The _elements list and the stack layout's children are always filled together in the
 * same order, so a position is used directly as an index into _elements.
 */
using System.Collections.Generic;
using NORRATEC.Mvvm.Xamarin.Extensions;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.CoreModule.Components.Onboarding
{
    public class OnboardingIndicator : ContentView
    {
        public static readonly BindableProperty ItemsCountProperty =
            BindablePropertyExtensions.CreateBindableProperty<OnboardingIndicator, int>(
                   nameof(ItemsCount),
                   changedAction: tuple => tuple.control.OnItemsCountChanged(tuple.newValue)
                );

        public static readonly BindableProperty PositionProperty =
            BindablePropertyExtensions.CreateBindableProperty<OnboardingIndicator, int>(
                    nameof(Position),
                    changedAction: tuple => tuple.control.OnPositionChanged(tuple.oldValue, tuple.newValue)
                );

        public static readonly BindableProperty SelectedColorProperty =
            BindablePropertyExtensions.CreateBindableProperty<OnboardingIndicator, Color>(
                    nameof(SelectedColor),
                    changedAction: tuple => tuple.control.UpdateColors()
                );

        public static readonly BindableProperty UnselectedColorProperty =
            BindablePropertyExtensions.CreateBindableProperty<OnboardingIndicator, Color>(
                    nameof(UnselectedColor),
                    changedAction: tuple => tuple.control.UpdateColors()
                );

        /// <summary>
        /// Holds the same dots as _contentStackLayout.Children, in the same order, so colors can be
        /// set by index.
        /// </summary>
        private readonly IList<BoxView> _elements;
        private readonly StackLayout _contentStackLayout;

        public int ItemsCount
        {
            get => (int)GetValue(ItemsCountProperty);
            set => SetValue(ItemsCountProperty, value);
        }

        public int Position
        {
            get => (int)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public Color SelectedColor
        {
            get => (Color)GetValue(SelectedColorProperty);
            set => SetValue(SelectedColorProperty, value);
        }

        public Color UnselectedColor
        {
            get => (Color)GetValue(UnselectedColorProperty);
            set => SetValue(UnselectedColorProperty, value);
        }

        public OnboardingIndicator()
        {
            _elements = new List<BoxView>();
            var stackLayout = new StackLayout
            {
                Spacing = 8,
                Orientation = StackOrientation.Horizontal,
            };

            _contentStackLayout = stackLayout;
            this.Content = stackLayout;
        }

        private void OnItemsCountChanged(int itemsCount)
        {
            // Both collections are cleared together so that _elements indexes keep matching the
            // visible dots. A count of zero or less leaves the row empty.
            _elements.Clear();
            _contentStackLayout.Children.Clear();

            for (int i = 0; i < itemsCount; i++)
            {
                var indicator = CreateIndicator();
                _elements.Add(indicator);
                _contentStackLayout.Children.Add(indicator);
            }

            // The new dots start with no set color, so they are all painted here. For example,
            // ItemsCount 3 with Position 1 gives unselected, selected, unselected. This also
            // covers a Position that was set before the dots existed.
            this.UpdateColors();
            this.OnPositionChanged(this.Position, this.Position);
        }

        /// <summary>
        /// Example with 3 dots: a move from 0 to 2 paints dot 0 unselected and dot 2 selected. A
        /// move to 3 or -1 changes nothing and leaves the old dot selected.
        /// </summary>
        private void OnPositionChanged(int oldValue, int newValue)
        {
            var count = _elements.Count;

            // A new position outside the range changes nothing. An oldValue outside the range
            // has no dot to clear.
            if (newValue < 0 || newValue >= count || oldValue == newValue)
            {
                return;
            }

            if (oldValue >= 0 && oldValue < count)
            {
                _elements[oldValue].Color = this.UnselectedColor;
            }
            _elements[newValue].Color = this.SelectedColor;
        }


        /// <summary>
        /// Each dot is painted. If Position has no matching index, every dot gets the unselected
        /// color.
        /// </summary>
        private void UpdateColors()
        {
            var count = _elements.Count;

            for (int i = 0; i < count; i++)
            {
                _elements[i].Color = this.Position == i ? this.SelectedColor : this.UnselectedColor;
            }
        }

        /// <summary>
        /// A corner radius of half the 8-unit side makes each square box draw as a circle.
        /// </summary>
        private static BoxView CreateIndicator()
        {
            return new BoxView
            {
                HeightRequest = 8,
                WidthRequest = 8,
                CornerRadius = 4,
            };
        }
    }
}
