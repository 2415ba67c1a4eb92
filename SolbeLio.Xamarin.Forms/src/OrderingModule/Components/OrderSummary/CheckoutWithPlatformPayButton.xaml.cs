/*
 * Wraps the platform-pay checkout button content with bindable Command, CommandParameter and
 * IsLoading values, so a page can bind the tap action and a busy flag. Changing IsLoading
 * crossfades the checkout image and a loader over 200 ms. SetAdditionalBottomPadding lets the host
 * enlarge the bottom padding of MainContent while keeping the padding it started with.
 */
namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary
{
    using NORRATEC.Mvvm.Xamarin.Extensions;

    using global::Xamarin.Forms;
    using global::Xamarin.Forms.PancakeView;

    using SolbeLio.CoreModule.Toolbox;
    using SolbeLio.Xamarin.Forms.CoreModule.Toolbox;
    using System.Windows.Input;

    public partial class CheckoutWithPlatformPayButton : ContentView
    {
        /// <summary>
        /// Padding of MainContent captured on the first SetAdditionalBottomPadding call; null until
        /// then, and the fixed base for every later call.
        /// </summary>
        private Thickness? _defaultMainContentPadding;

        public static readonly BindableProperty CommandProperty = BindablePropertyExtensions.CreateBindableProperty<CheckoutWithPlatformPayButton, ICommand>
            (bindable => bindable.Command, default(ICommand));

        public static readonly BindableProperty CommandParameterProperty = BindablePropertyExtensions.CreateBindableProperty<CheckoutWithPlatformPayButton, object>
            (bindable => bindable.CommandParameter, default(object));

        /// <summary>
        /// Each change of IsLoading runs OnIsLoadingChanged with the new value; the default is
        /// false.
        /// </summary>
        public static readonly BindableProperty IsLoadingProperty = BindablePropertyExtensions.CreateBindableProperty<CheckoutWithPlatformPayButton, bool>
            (bindable => bindable.IsLoading, false, propertyChanged: (tuple) => tuple.bindable.OnIsLoadingChanged(tuple.newValue));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool IsLoading
        {
            get => (bool)GetValue(IsLoadingProperty);
            set => SetValue(IsLoadingProperty, value);
        }

        public CheckoutWithPlatformPayButton()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the bottom padding to the cached default plus the given amount rather than adding
        /// to the current value, so calls don't accumulate: with a default bottom of 10, passing 20
        /// gives 30, then passing 5 gives 15, and passing 0 restores 10.
        /// </summary>
        public void SetAdditionalBottomPadding(double additionalBottomPadding)
        {
            if (!_defaultMainContentPadding.HasValue)
            {
                _defaultMainContentPadding = MainContent.Padding;
            }
            if(additionalBottomPadding == 0)
            {
                MainContent.Padding = _defaultMainContentPadding.Value;
            }
            else
            {
                MainContent.Padding = new Thickness(_defaultMainContentPadding.Value.Left, _defaultMainContentPadding.Value.Top, _defaultMainContentPadding.Value.Right, _defaultMainContentPadding.Value.Bottom + additionalBottomPadding);
            }
        }

        /// <summary>
        /// Runs in two halves: the visible element fades to 0 during the first half of the 200 ms
        /// run, then the other fades to 1 during the second. Each half starts from the current
        /// opacity, so a reversal mid-fade continues from where the elements are.
        /// </summary>
        private void OnIsLoadingChanged(bool isLoading)
        {
            if (isLoading)
            {
                Animation animation = new Animation();
                animation.Add(0, 0.5, new Animation((v) => CheckoutImage.Opacity = v, CheckoutImage.Opacity, 0));
                animation.Add(0.5, 1, new Animation((v) => Loader.Opacity = v, Loader.Opacity, 1));

                animation.Commit(this, "LoadingStateChangedAnimation", length: 200, rate: 16);
            }
            else
            {
                Animation animation = new Animation();
                animation.Add(0, 0.5, new Animation((v) => Loader.Opacity = v, Loader.Opacity, 0));
                animation.Add(0.5, 1, new Animation((v) => CheckoutImage.Opacity = v, CheckoutImage.Opacity, 1));

                animation.Commit(this, "LoadingStateChangedAnimation", length: 200, rate: 16);
            }
        }
    }
}
