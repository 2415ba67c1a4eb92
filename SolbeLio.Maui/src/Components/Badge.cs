/*
 * Draws a count badge as a native Android view: a filled circle, or a rounded rectangle when the
 * text is "99+", with the count centred on top. Colours, typeface and text size come from
 * Styles.TabBarBadge, and the typeface is resolved through the IFontManager in the MAUI context's
 * services. The paints are built once in the constructor. After that, UpdateText decides what is
 * shown, and OnDraw renders it. The view starts hidden and only becomes visible for a positive
 * integer count.
 */
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using AndroidX.AppCompat.Widget;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Platform;
using Microsoft.Maui.Graphics.Platform;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.Maui.Extensions;
using Microsoft.Maui.Devices;
using CommunityToolkit.Maui.Core;

namespace SolbeLio.Maui.Components;

public sealed class Badge : Android.Views.View
{
    private readonly IMauiContext _mauiContext;
    
    private const string LotsOfItemsText = "99+";
    
    private Paint _circlePaint;
    private Paint _textPaint;
    private string _text;

    public Badge(IMauiContext mauiContext) : base(mauiContext.Context)
    {
        _mauiContext = mauiContext;
        // Starts hidden so nothing appears until UpdateText receives a positive count.
        Visibility = ViewStates.Gone;
        Initialize();
    }

    private void Initialize()
    {
        _circlePaint = new Paint
        {
            Color = Styles.TabBarBadge.BackgroundColor.ToPlatform(),
            AntiAlias = true
        };
        _circlePaint.SetStyle(Paint.Style.Fill); // Ensures the inside of the circle is filled

        _textPaint = new Paint
        {
            Color = Styles.TabBarBadge.FontColor.ToPlatform(),
            AntiAlias = true,
            TextAlign = Paint.Align.Center
        };

        // The size passed here is 0 because only the family is used to resolve the typeface; the
        // pixel size is set separately below.
        var font = Microsoft.Maui.Font.OfSize(Styles.TabBarBadge.FontFamily, 0);
        var typeface = _mauiContext.Services.GetRequiredService<IFontManager>().GetTypeface(font);
        _textPaint.SetTypeface(typeface);
        // Scales the style's font size by display density, e.g. 10 at density 2.75 gives 27.5
        // pixels.
        _textPaint.TextSize = (float)(Styles.TabBarBadge.FontSize * DeviceDisplay.Current.MainDisplayInfo.Density);
    }

    public void UpdateText(string text)
    {
        // Null, non-numeric, zero, negative or out-of-int-range text clears and hides the badge,
        // e.g. "abc", "0" and "-3" all hide it.
        if (!int.TryParse(text, out var parsedText) || parsedText <= 0)
        {
            _text = string.Empty;
            Visibility = ViewStates.Gone;
            return;
        }

        // "150" becomes "99+", while "7" keeps the string as given.
        _text = parsedText > 99 ? LotsOfItemsText : text;
        Visibility = ViewStates.Visible;
        Invalidate();
    }

    protected override void OnDraw(Canvas canvas)
    {
        base.OnDraw(canvas);

        // Integer division, e.g. a 41 by 41 view gives a radius of 20.
        var radius = Math.Min(Width, Height) / 2;
        
        // Draw the circle (filled)
        if (!string.IsNullOrEmpty(_text) && _text.Equals(LotsOfItemsText))
        {
            // The wider "99+" text gets a rounded rectangle filling the bounds, with corner radii
            // of half the height and a third of the width.
            canvas.DrawRoundRect(0, 0, Width, Height, Height / 2f, Width / 3f,_circlePaint);
        }
        else
        {
            canvas.DrawCircle(Width / 2f, Height / 2f, radius, _circlePaint);       
        }
        

        // Draw the text
        // Calculate the vertical offset needed to center the text
        var textHeight = _textPaint.Descent() - _textPaint.Ascent();
        // Moves the baseline so the middle of the text's ascent-to-descent box sits at the centre,
        // e.g. ascent -20 and descent 5 give 12.5 - 5 = 7.5 below centre.
        var textOffset = textHeight / 2 - _textPaint.Descent();
        
        // Draw the text
        if (!string.IsNullOrEmpty(_text))
        {
            // Horizontal centring comes from the Center alignment set on the paint.
            canvas.DrawText(_text, Width / 2f, Height / 2f + textOffset, _textPaint);
        }
    }
}
