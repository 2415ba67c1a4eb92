/*
 * Lets the user pick a whole-number tip on a slider and works out how much shorter their wait
 * becomes. Setting the TipToSkipConfig property resets the shown wait to the config's no-tip wait,
 * or zero when no config is set. Each slider move then sets Tip and TipToSkipLessTime together.
 * Tips below the config's minimum gratuity count as no tip, and larger tips shorten the wait in a
 * straight line toward MinimumPickUpTime.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.CoreModule.Models.Tipping;

namespace SolbeLio.Maui.OrderingModule.Components.OrderSummary;

public partial class CheckoutTipToSkipTile : ContentView
{
    public static readonly BindableProperty TipToSkipConfigProperty =
        BindablePropertyExtensions.CreateBindableProperty<CheckoutTipToSkipTile, TipToSkipConfig>(
            propertyName: nameof(TipToSkipConfig),
            propertyChanged: (tuple) =>
            {
                tuple.Item1.TipToSkipLessTime = tuple.Item3?.NoTipWaitTime ?? TimeSpan.Zero;
            });

    public TipToSkipConfig TipToSkipConfig
    {
        get
        {
            return (TipToSkipConfig)GetValue(TipToSkipConfigProperty);
        }
        set
        {
            SetValue(TipToSkipConfigProperty, value);
        }
    }
    
    public static readonly BindableProperty TipProperty =
        BindablePropertyExtensions.CreateBindableProperty<CheckoutTipToSkipTile, decimal>(
            propertyName: nameof(Tip),
            defaultValue: decimal.Zero);

    public decimal Tip
    {
        get
        {
            return (decimal)GetValue(TipProperty);
        }
        set
        {
            SetValue(TipProperty, value);
        }
    }
    
    public static readonly BindableProperty TipToSkipLessTimeProperty =
        BindablePropertyExtensions.CreateBindableProperty<CheckoutTipToSkipTile, TimeSpan>(nameof(TipToSkipLessTime));

    public TimeSpan TipToSkipLessTime
    {
        get
        {
            return (TimeSpan)GetValue(TipToSkipLessTimeProperty);
        }
        set
        {
            SetValue(TipToSkipLessTimeProperty, value);
        }
    }
    
    public static readonly BindableProperty MinimumPickUpTimeProperty =
        BindablePropertyExtensions.CreateBindableProperty<CheckoutTipToSkipTile, int>(nameof(MinimumPickUpTime));

    public int MinimumPickUpTime
    {
        get
        {
            return (int)GetValue(MinimumPickUpTimeProperty);
        }
        set
        {
            SetValue(MinimumPickUpTimeProperty, value);
        }
    }
    
    public CheckoutTipToSkipTile()
    {
        InitializeComponent();

        TipSlider.ValueChanged += TipSliderOnValueChanged;
    }

    private void TipSliderOnValueChanged(object? sender, ValueChangedEventArgs args)
    {
        // Flooring keeps the tip a whole number, so 6.7 on the slider becomes 6.
        var newTip = (decimal) Math.Floor(args.NewValue);
        
        // Below the minimum, the tip is cleared and the full no-tip wait is shown.
        if (newTip < TipToSkipConfig.MinimumGratuity)
        {
            Tip = 0;
            TipToSkipLessTime = TipToSkipConfig.NoTipWaitTime;
            return;
        }
              
        Tip = (decimal) newTip;

        // ratio is 0 at the minimum gratuity and 1 at the maximum tip.
        var ratio = (Tip - TipToSkipConfig.MinimumGratuity) / (TipToSkipConfig.MaximumTip - TipToSkipConfig.MinimumGratuity);
        // The value named tip holds minutes, scaled from the no-tip wait down to
        // MinimumPickUpTime. Example: wait 30, pickup 10, minimum 2, maximum 10 and tip 6 give
        // ratio 0.5 and 20 * 0.5 + 10 = 20 minutes.
        var tip = (decimal) (TipToSkipConfig.NoTipWaitTime.TotalMinutes - MinimumPickUpTime) * (1 - ratio) + MinimumPickUpTime;
        // The minutes are floored to whole minutes before building the TimeSpan.
        TipToSkipLessTime = new TimeSpan(0, (int) Math.Floor(tip), 0);
    }
}
