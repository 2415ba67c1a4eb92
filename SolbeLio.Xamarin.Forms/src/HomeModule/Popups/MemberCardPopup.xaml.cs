/*
 * Raises the screen to full brightness while the member card popup is open and puts it back
 * afterwards. When the appearing animation begins, the popup reads the current brightness,
 * remembers it, and animates the brightness up to 1 over 250 ms. When the disappearing animation
 * begins, it animates from the current level back to the remembered one.
 */
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Xamarin;
using NORRATEC.Mvvm.Xamarin.MarkupExtensions;
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Pages;
using SolbeLio.HomeModule.ViewModels;
using SolbeLio.Xamarin.Forms.CoreModule.BaseObjects;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SolbeLio.Xamarin.Forms.HomeModule.Popups
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MemberCardPopup : SolbeLioPopup<MemberCardViewModel>
    {
        /// <summary>
        /// Both animations use this name on the same popup, so they are registered under one key.
        /// </summary>
        private const string ChangeScreenBrightnessAnimationName = "ChangeScreenBrightnessAnimation";

        private readonly IScreenService _screenService;
        /// <summary>
        /// Holds the level read on appearing. It is null when the service returned no value, and
        /// then the brightness is neither raised nor restored.
        /// </summary>
        private float? _defaultScreenBrightness;

        public MemberCardPopup(MemberCardViewModel viewModel, IDeviceSpecificServiceXamarin deviceSpecificService,
            IScreenService screenService)
            : base(viewModel, deviceSpecificService)
        {
            _screenService = screenService;
            InitializeComponent();
        }

        protected override void OnAppearingAnimationBegin()
        {
            base.OnAppearingAnimationBegin();
            _defaultScreenBrightness = _screenService.GetBrightness();
            
            if (_defaultScreenBrightness.HasValue)
            {
                // For example, a default of 0.4 animates through values from 0.4 to 1.
                new Animation(v =>
                {
                     _screenService.SetBrightness((float)v);
                }, _defaultScreenBrightness.Value, 1)
                .Commit(this, ChangeScreenBrightnessAnimationName, length: 250);
            }
        }

        protected override void OnDisappearingAnimationBegin()
        {
            base.OnDisappearingAnimationBegin();

            // Without a remembered level there is nothing to go back to.
            if (!_defaultScreenBrightness.HasValue)
            {
                return;
            }

            // The current level is read rather than assumed to be 1. If the raise was still
            // running at 0.7, the restore animates from 0.7 back to 0.4.
            var currentScreenBrightness = _screenService.GetBrightness();

            if (currentScreenBrightness.HasValue)
            {
                new Animation(v =>
                {
                    _screenService.SetBrightness((float)v);
                }, currentScreenBrightness.Value, _defaultScreenBrightness.Value)
                    .Commit(this, ChangeScreenBrightnessAnimationName, length: 250);
            }
        }
    }
}
