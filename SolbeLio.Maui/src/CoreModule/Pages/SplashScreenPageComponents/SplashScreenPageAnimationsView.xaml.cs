using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Pages.SplashScreenPageComponents
{
    /// <summary>
    /// Shows the introduction pages of the app, each with its animation, in a carousel.
    /// </summary>
    public partial class SplashScreenPageAnimationsView : ContentView
    {
        /// <summary>
        /// <inheritdoc cref="IsAnimationPlaying"/>
        /// </summary>
        public static readonly BindableProperty IsAnimationPlayingProperty =
            BindablePropertyExtensions.CreateBindableProperty<SplashScreenPageAnimationsView , bool>
            (
                view => view.IsAnimationPlaying ,
                false ,
                BindingMode.OneWay
            );
        
        /// <summary>
        /// Whether the animations are playing now.
        /// </summary>
        public bool IsAnimationPlaying
        {
            get
            {
                return ( bool )
                    GetValue(IsAnimationPlayingProperty);
            }
            set
            {
                // Goes through SetValue so the item template's binding to this property sees the
                // change; a card's animation starts only while this is true and that card is the
                // carousel's SelectedItem.
                SetValue(IsAnimationPlayingProperty , value);
            }
        }

        public SplashScreenPageAnimationsView()
        {
            // Builds the carousel and its named references, which the template bindings need.
            InitializeComponent();
        }
    }
}
