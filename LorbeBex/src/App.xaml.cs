/*
 * Builds the app class by plugging IxdaDorModule and the brand resource records into the generic
 * AppBase. It requests only the HTTP network stack feature, and sets up push notifications after
 * base startup runs.
 */
using LorbeBex.BrandSpecificObjects;
using NORRATEC.Interfaces.Enums;
using System.Collections.Generic;
using SolbeLio.Xamarin.Forms.CoreModule;
using Xamarin.Forms.Xaml;

namespace LorbeBex
{
    public class App : AppBase<IxdaDorModule,
        BrandTextResources,
        BrandPngPaths,
        BrandSvgPaths,
        BrandAnimationPaths,
        BrandImageLottiePaths,
        BrandExternalUrlResources,
        BrandStyles,
        BrandColors,
        BrandAudioPaths>
    {
        /// <summary>
        /// A single-item list, created once for each App instance.
        /// </summary>
        protected override IEnumerable<Feature> RequestedFeatures { get; } = new List<Feature> { Feature.HTTP_NETWORK_STACK };

        public App() : base(false)
        {
        }

        protected override void OnStart()
        {
            base.OnStart();

            InitializePushNotifications();
        }
    }
}
