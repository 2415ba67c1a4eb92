/*
 * A Xamarin.Forms view that turns a slider position into a whole-number tip and the shortened wait
 * time that tip buys. Setting TipToSkipConfig resets TipToSkipLessTime to that config's no-tip
 * wait. Each slider change recomputes both Tip and TipToSkipLessTime from the config and
 * MinimumPickUpTime. The handler reads TipToSkipConfig without a null check, so the config must be
 * set before the slider moves.
 */
using System;
using SolbeLio.CoreModule.Models;
using Xamarin.Forms;

namespace SolbeLio.Xamarin.Forms.OrderingModule.Components.OrderSummary
{
    public partial class CheckoutTipToSkipTile : ContentView
    {
        public static readonly BindableProperty TipToSkipConfigProperty =
            NORRATEC.Mvvm.Xamarin.Extensions.BindablePropertyExtensions.CreateBindableProperty<CheckoutTipToSkipTile, TipToSkipConfig>(
                nameof(TipToSkipConfig),
                null,
                BindingMode.OneWay,
                null,
                changed: (tuple)  => tuple.Control.TipToSkipLessTime = tuple.NewValue?.NoTipWaitTime ?? TimeSpan.Zero,
                coerceValue: null,
                createDefaultValue: null
            );

        public static readonly BindableProperty TipProperty =
            NORRATEC.Mvvm.Xamarin.Extensions.BindablePropertyExtensions.CreateBindableProperty<CheckoutTipToSkipTile, decimal>(
                nameof(Tip),
                decimal.Zero,
                BindingMode.OneWay
            );

        public static readonly BindableProperty TipToSkipLessTimeProperty =
            NORRATEC.Mvvm.Xamarin.Extensions.BindablePropertyExtensions.CreateBindableProperty<CheckoutTipToSkipTile, TimeSpan>(
                nameof(TipToSkipLessTime),
                TimeSpan.Zero,
                BindingMode.OneWay
            );

        public static readonly BindableProperty MinimumPickUpTimeProperty =
            NORRATEC.Mvvm.Xamarin.Extensions.BindablePropertyExtensions.CreateBindableProperty<CheckoutTipToSkipTile, int>(
                nameof(MinimumPickUpTime),
                0,
                BindingMode.OneWay
            );

        
        /// <summary>
        /// The wait time in minutes that even the largest tip cannot go below.
        /// </summary>
        public int MinimumPickUpTime { get => (int)GetValue(MinimumPickUpTimeProperty); set => SetValue(MinimumPickUpTimeProperty, value); }

        public TipToSkipConfig TipToSkipConfig { get => (TipToSkipConfig)GetValue(TipToSkipConfigProperty); set => SetValue(TipToSkipConfigProperty, value); }
        public decimal Tip { get => (decimal)GetValue(TipProperty); set => SetValue(TipProperty, value); }
        public TimeSpan TipToSkipLessTime { get => (TimeSpan)GetValue(TipToSkipLessTimeProperty); set => SetValue(TipToSkipLessTimeProperty, value); }

        public CheckoutTipToSkipTile()
        {
            InitializeComponent();
            TipSlider.ValueChanged += TipSliderOnValueChanged;
        }

        private void TipSliderOnValueChanged(object sender, ValueChangedEventArgs args)
        {
            // Flooring keeps tips whole, so a slider value of 4.7 becomes 4.
            decimal value = (decimal) Math.Floor(args.NewValue);

            // Tips below the minimum gratuity count as no tip and keep the full no-tip wait.
            if (value < TipToSkipConfig.MinimumGratuity)
            {
                Tip = decimal.Zero;
                TipToSkipLessTime = TipToSkipConfig.NoTipWaitTime;
            }
            else
            {
                Tip = value;
                // The modifier runs from 0 at the minimum gratuity to 1 at MaximumTip.
                decimal modifier = (Tip - TipToSkipConfig.MinimumGratuity) / (TipToSkipConfig.MaximumTip - TipToSkipConfig.MinimumGratuity);
                // With a 30-minute no-tip wait, MinimumPickUpTime 10, gratuity range 2 to 10 and
                // tip 6, the modifier is 0.5, giving (30-10)*0.5+10 = 20 minutes.
                decimal lessTimeMinutes = ((decimal)TipToSkipConfig.NoTipWaitTime.TotalMinutes - MinimumPickUpTime) * (1 - modifier) + MinimumPickUpTime;
                // The result is rounded down to whole minutes.
                TipToSkipLessTime = TimeSpan.FromMinutes( (double) Math.Floor(lessTimeMinutes) );
            }
        }
    }
}
