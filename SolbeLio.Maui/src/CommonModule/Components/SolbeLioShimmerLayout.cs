/*
 * Shows a pulsing loading skeleton. Setting AnimationContent makes it the Content, paints each
 * BoxView found inside it with the background colour, then calls UpdateAnimation. Changes to
 * IsLoading or IsVisible also call UpdateAnimation. That method stops the named animation. It then
 * either resets the boxes or commits a repeating animation that gives every box a colour mixed
 * from the two gradient colours.
 */
using Colors = SolbeLio.Maui.CoreModule.Toolbox.Colors;

namespace SolbeLio.Maui.CommonModule.Components
{
    /// <summary>
    /// Starts in the loading state, so the shimmer runs as soon as the layout is shown, until a
    /// caller clears IsLoading. AnimationContent is the skeleton: its boxes take the background
    /// gradient colour, and while loading the skeleton pulses between the background and the
    /// foreground gradient colour.
    /// </summary>
    public class SolbeLioShimmerLayout : ContentView
    {
        private const string ShimmerAnimationName = "Shimmer";

        public static readonly BindableProperty AnimationContentProperty =
            BindableProperty.Create(nameof(AnimationContent), typeof(View), typeof(SolbeLioShimmerLayout),
                propertyChanged: (bindable, _, newValue) => ((SolbeLioShimmerLayout)bindable).OnAnimationContentChanged((View?)newValue));

        public static readonly BindableProperty IsLoadingProperty =
            BindableProperty.Create(nameof(IsLoading), typeof(bool), typeof(SolbeLioShimmerLayout), false,
                propertyChanged: (bindable, _, _) => ((SolbeLioShimmerLayout)bindable).UpdateAnimation());

        public SolbeLioShimmerLayout()
        {
            BackgroundGradientColor = Colors.ShimmerBackgroundGradientColor;
            ForegroundGradientColor = Colors.ShimmerForegroundGradientColor;
            // The default is false, so this assignment fires the change callback. With no content
            // yet, UpdateAnimation finds no boxes and returns; the pulse starts once
            // AnimationContent is set.
            IsLoading = true;
        }

        public View? AnimationContent
        {
            get => (View?)GetValue(AnimationContentProperty);
            set => SetValue(AnimationContentProperty, value);
        }

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        public Color BackgroundGradientColor { get; set; }

        public Color ForegroundGradientColor { get; set; }

        protected override void OnPropertyChanged(string? propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // The repeat predicate only stops the animation at the end of a run. Reacting here
            // stops it at once when the view is hidden and restarts it when the view is shown.
            if (propertyName == IsVisibleProperty.PropertyName)
            {
                UpdateAnimation();
            }
        }

        private void OnAnimationContentChanged(View? content)
        {
            Content = content;
            foreach (var box in GetBoxes(content))
            {
                box.Color = BackgroundGradientColor;
            }

            UpdateAnimation();
        }

        private void UpdateAnimation()
        {
            // Aborting first keeps at most one shimmer animation running, and the box list is
            // rebuilt from the current content.
            this.AbortAnimation(ShimmerAnimationName);

            var boxes = GetBoxes(AnimationContent).ToList();
            if (!IsLoading || !IsVisible || boxes.Count == 0)
            {
                // Without this reset, the boxes would stay on whatever mixed colour the last frame
                // left.
                boxes.ForEach(box => box.Color = BackgroundGradientColor);
                return;
            }

            // The animation ticks every 16 ms over 1200 ms, linearly, and repeats while loading
            // and visible.
            new Animation(progress =>
                {
                    // Out to the foreground colour and back within one run.
                    var amount = (float)(1 - Math.Abs(2 * progress - 1));
                    // Progress 0 gives an amount of 0, progress 0.25 gives 0.5, and progress 0.5
                    // gives 1, the full foreground colour. Progress 1 returns to 0.
                    var color = Mix(BackgroundGradientColor, ForegroundGradientColor, amount);
                    boxes.ForEach(box => box.Color = color);
                })
                .Commit(this, ShimmerAnimationName, 16, 1200, Easing.Linear, repeat: () => IsLoading && IsVisible);
        }

        /// <summary>
        /// Interpolates each channel linearly, so amount 0 yields from and amount 1 yields to.
        /// </summary>
        private static Color Mix(Color from, Color to, float amount) => new(
            from.Red + (to.Red - from.Red) * amount,
            from.Green + (to.Green - from.Green) * amount,
            from.Blue + (to.Blue - from.Blue) * amount,
            from.Alpha + (to.Alpha - from.Alpha) * amount);

        /// <summary>
        /// Walks the tree depth first, collecting BoxViews through layouts, content views and
        /// borders; any other element contributes none.
        /// </summary>
        private static IEnumerable<BoxView> GetBoxes(Element? element) => element switch
        {
            BoxView box => [box],
            Layout layout => layout.Children.OfType<Element>().SelectMany(GetBoxes),
            ContentView contentView => GetBoxes(contentView.Content),
            Border border => GetBoxes(border.Content),
            _ => []
        };
    }
}
