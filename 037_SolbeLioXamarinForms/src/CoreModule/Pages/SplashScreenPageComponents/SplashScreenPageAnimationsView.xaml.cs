using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.CodeDom.Compiler;
using PanCardView;
using NORRATEC.Mvvm.Xamarin.Extensions;
using SolbeLio.CoreModule.ViewModels;

namespace SolbeLio.Xamarin.Forms.CoreModule.Pages.SplashScreenPageComponents
{
    /// <summary>
    /// Представляет компонент графического отображения страниц ознакомления с теми или иными возможностями приложения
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
        /// Проигрывается ли в данный момент анимации 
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
