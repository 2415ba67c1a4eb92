/*
 * Extends the MAUI TimePicker with bindable styling values (corner radius, border, padding, AM/PM
 * font, input background), a minute step, a two-way selected date-time and a set of selectable
 * date ranges. Each property reads and writes its BindableProperty field through GetValue and
 * SetValue, and those fields are built by an extension helper from a lambda naming the property.
 * Open and Dismiss pass the request to the platform handler. DateTimeFormat, DateFormat and
 * IsTextUpper are plain properties, so binding cannot target them.
 */
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Maui.Extensions;
using NORRATEC.Mvvm.Models;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
namespace NORRATEC.Mvvm.Maui.Controls;

public class ExtendedTimePicker : TimePicker
{
    public int MinuteInterval
    {
        get => (int)GetValue(MinuteIntervalProperty);
        set => SetValue(MinuteIntervalProperty, value);
    }

    public double CornerRadius
    {
        get => (double)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }

    public Color BorderFocusedColor
    {
        get => (Color)GetValue(BorderFocusedColorProperty);
        set => SetValue(BorderFocusedColorProperty, value);
    }

    public double BorderThickness
    {
        get => (double)GetValue(BorderThicknessProperty);
        set => SetValue(BorderThicknessProperty, value);
    }

    public Thickness Padding
    {
        get => (Thickness)GetValue(PaddingProperty);
        set => SetValue(PaddingProperty, value);
    }

    public string DoneButtonText
    {
        get => (string)GetValue(DoneButtonTextProperty);
        set => SetValue(DoneButtonTextProperty, value);
    }

    public double AmPmFontSize
    {
        // Falls back to the picker's FontSize whenever the stored value is not a positive double,
        // so a stored 0 with FontSize 14 returns 14.
        get => GetValue(AmPmFontSizeProperty) is double fontSize && fontSize > 0 ? fontSize : FontSize;
        set => SetValue(AmPmFontSizeProperty, value);
    }

    public string AmPmFontFamily
    {
        get => (string)GetValue(AmPmFontFamilyProperty);
        set => SetValue(AmPmFontFamilyProperty, value);
    }

    public DateTime SelectedDateTime
    {
        get => (DateTime)GetValue(SelectedDateTimeProperty);
        set => SetValue(SelectedDateTimeProperty, value);
    }

    public IEnumerable<DateTimeSelectionRangeModel> SelectableSpans
    {
        get => (IEnumerable<DateTimeSelectionRangeModel>)GetValue(SelectableSpansProperty);
        set => SetValue(SelectableSpansProperty, value);
    }

    public Color InputBackgroundColor
    {
        get => (Color)GetValue(InputBackgroundColorProperty);
        set => SetValue(InputBackgroundColorProperty, value);
    }

    /// <summary>
    /// True only when SelectableSpans is non-null and at least one span's Date differs from
    /// DateTime.Today, whose time part is midnight; a null or empty sequence gives false.
    /// </summary>
    public bool IsSelectingDate => SelectableSpans?.Any(span => span.Date != DateTime.Today) == true;

    public string? DateTimeFormat { get; set; }

    public string? DateFormat { get; set; }

    public bool IsTextUpper { get; set; } = false;

    public void Open()
    {
        // The pattern fails when no handler is attached yet or the handler lacks
        // IExtendedTimePickerHandler, and the call then does nothing.
        if (Handler is not IExtendedTimePickerHandler handler)
            return;

        handler.Open();
    }

    public void Dismiss()
    {
        // Same guard as Open, so dismissing before the handler exists is silently ignored.
        if (Handler is not IExtendedTimePickerHandler handler)
            return;

        handler.Close();
    }

    public static readonly BindableProperty PaddingProperty = BindablePropertyExtensions.CreateBindableProperty<ExtendedTimePicker, Thickness>(view => view.Padding);

    public static readonly BindableProperty CornerRadiusProperty = BindablePropertyExtensions.CreateBindableProperty<ExtendedTimePicker, double>(view => view.CornerRadius);

    public static readonly BindableProperty BorderFocusedColorProperty = BindablePropertyExtensions.CreateBindableProperty<ExtendedTimePicker, Color>(view => view.BorderFocusedColor);

    public static readonly BindableProperty BorderThicknessProperty = BindablePropertyExtensions.CreateBindableProperty<ExtendedTimePicker, double>(view => view.BorderThickness);

    /// <summary>
    /// Defaults to 1 minute; values outside the validator's range are rejected by SetValue, which
    /// in MAUI throws ArgumentException rather than clamping.
    /// </summary>
    public static readonly BindableProperty MinuteIntervalProperty = BindablePropertyExtensions.CreateBindableProperty<ExtendedTimePicker, int>(view => view.MinuteInterval, validateValue: OnMinuteIntervalValidateValue, defaultValue: 1);

    public static readonly BindableProperty AmPmFontSizeProperty =
      BindablePropertyExtensions.CreateBindableProperty<ExtendedTimePicker, double>(view => view.AmPmFontSize);

    public static readonly BindableProperty AmPmFontFamilyProperty =
    BindablePropertyExtensions.CreateBindableProperty<ExtendedTimePicker, string>(view => view.AmPmFontFamily);

    /// <summary>
    /// Created by the two-way helper, so a time the user picks can flow back into a bound view
    /// model.
    /// </summary>
    public static readonly BindableProperty SelectedDateTimeProperty = BindablePropertyExtensions.CreateTwoWayBindableProperty<ExtendedTimePicker, DateTime>(view => view.SelectedDateTime);

    public static readonly BindableProperty SelectableSpansProperty = BindablePropertyExtensions.CreateBindableProperty<ExtendedTimePicker, IEnumerable<DateTimeSelectionRangeModel>>(view => view.SelectableSpans);

    public static readonly BindableProperty DoneButtonTextProperty = BindablePropertyExtensions.CreateBindableProperty<ExtendedTimePicker, string>(view => view.DoneButtonText);

    public static readonly BindableProperty InputBackgroundColorProperty = BindablePropertyExtensions.CreateBindableProperty<ExtendedTimePicker, Color>(view => view.InputBackgroundColor);

    private static bool OnMinuteIntervalValidateValue(BindableObject bindable, object value)
    {
        // The cast assumes an int was assigned; the inclusive range accepts 1 and 30 and rejects 0
        // or 45.
        var intervalValue = (int)value;
        return intervalValue >= 1 && intervalValue <= 30;
    }
}
