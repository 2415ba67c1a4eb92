/*
 * Extends the MAUI DatePicker with bindable styling values (border, placeholder, fonts, separator,
 * prefix and suffix text) and three methods that outside code calls. ShowPlaceholder hands the
 * current Placeholder to NativeControlInstance. Validated and OkClicked report results back by
 * raising OnValidated and OnOkClicked. OkClicked also writes the chosen date into Date before its
 * event fires.
 */
using NORRATEC.Mvvm.Interfaces;
using System.Diagnostics.CodeAnalysis;

namespace NORRATEC.Mvvm.Maui.Controls
{
    [ExcludeFromCodeCoverage]
    public class LineDatePicker : DatePicker
    {
        /// <summary>
        /// Each property is registered as bindable, so styles and bindings can set it. The Color
        /// and string ones have no default and read as null until assigned. BorderColor is the
        /// exception, because the constructor sets it.
        /// </summary>
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(LineDatePicker));
        public static readonly BindableProperty BorderHeightProperty = BindableProperty.Create(nameof(BorderHeight), typeof(double), typeof(LineDatePicker),0d);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(LineDatePicker));
        public static readonly BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(LineDatePicker));
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(LineDatePicker),0d);
        public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(nameof(PlaceholderColor), typeof(Color), typeof(LineDatePicker));
        /// <summary>
        /// A char cannot be null, so the '\0' default stands for "no separator set".
        /// </summary>
        public static readonly BindableProperty SeparatorProperty = BindableProperty.Create(nameof(Separator), typeof(char), typeof(LineDatePicker), '\0');
        public static readonly BindableProperty SeparatorColorProperty = BindableProperty.Create(nameof(SeparatorColor), typeof(Color), typeof(LineDatePicker));
        public static readonly BindableProperty TextPrefixProperty = BindableProperty.Create(nameof(TextPrefix), typeof(string), typeof(LineDatePicker));
        public static readonly BindableProperty TextSufixProperty = BindableProperty.Create(nameof(TextSufix), typeof(string), typeof(LineDatePicker));
        public static readonly BindableProperty AddSufixToDayProperty = BindableProperty.Create(nameof(AddSufixToDay), typeof(bool), typeof(LineDatePicker), false);
        public static readonly BindableProperty PlaceholderFontFamilyProperty = BindableProperty.Create(nameof(PlaceholderFontFamily), typeof(string), typeof(LineDatePicker));
        public static readonly BindableProperty PlaceholderFontSizeProperty = BindableProperty.Create(nameof(PlaceholderFontSize), typeof(double), typeof(LineDatePicker),0d);
        /// <summary>
        /// Both events are nullable and raised with ?.Invoke, so having no subscribers is allowed.
        /// </summary>
        public event EventHandler<bool>? OnValidated;
        public event EventHandler<DateTime>? OnOkClicked;
        /// <summary>
        /// Assigned from outside this class. ShowPlaceholder dereferences it without a null check,
        /// so it must be set before that call.
        /// </summary>
        public IPlaceholderPicker NativeControlInstance { get; set; }
        /// <summary>
        /// These are only starting values. Styles, bindings or property setters applied after
        /// construction replace them.
        /// </summary>
        public LineDatePicker()
        {
            BorderColor = Colors.Transparent;
            Placeholder = "mm / dd / yyyy";
        }
        public Color BorderColor
        {
            get { return (Color)GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public double BorderHeight
        {
            get { return (double)GetValue(BorderHeightProperty); }
            set { SetValue(BorderHeightProperty, value); }
        }

        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }

        public string FontFamily
        {
            get { return (string)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }
        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }
        public Color PlaceholderColor
        {
            get { return (Color)GetValue(PlaceholderColorProperty); }
            set { SetValue(PlaceholderColorProperty, value); }
        }

        /// <summary>
        /// ErrorColor and NextControl are plain CLR properties, unlike the bindable ones above.
        /// They raise no change notification, and bindings or style setters cannot target them.
        /// </summary>
        public Color? ErrorColor { get; set; }

        public char Separator
        {
            get { return (char)GetValue(SeparatorProperty); }
            set { SetValue(SeparatorProperty, value); }
        }

        public Color SeparatorColor
        {
            get { return (Color)GetValue(SeparatorColorProperty); }
            set { SetValue(SeparatorColorProperty, value); }
        }

        public string TextPrefix
        {
            get { return (string)GetValue(TextPrefixProperty); }
            set { SetValue(TextPrefixProperty, value); }
        }

        public string TextSufix
        {
            get { return (string)GetValue(TextSufixProperty); }
            set { SetValue(TextSufixProperty, value); }
        }

        public bool AddSufixToDay
        {
            get { return (bool)GetValue(AddSufixToDayProperty); }
            set { SetValue(AddSufixToDayProperty, value); }
        }

        public string PlaceholderFontFamily
        {
            get { return (string)GetValue(PlaceholderFontFamilyProperty); }
            set { SetValue(PlaceholderFontFamilyProperty, value); }
        }

        public double PlaceholderFontSize
        {
            get { return (double)GetValue(PlaceholderFontSizeProperty); }
            set { SetValue(PlaceholderFontSizeProperty, value); }
        }

        public VisualElement? NextControl { get; set; }

        /// <summary>
        /// Sends the value Placeholder has at the moment of the call; a later change to Placeholder
        /// is not passed on by this method.
        /// </summary>
        public void ShowPlaceholder()
        {
            this.NativeControlInstance.ShowPlaceholder(Placeholder);
        }

        /// <summary>
        /// isValid defaults to true, so a bare Validated() reports success. The flag is forwarded
        /// unchanged as the event argument.
        /// </summary>
        public void Validated(bool isValid = true)
        {
            this.OnValidated?.Invoke(this, isValid);
        }
        /// <summary>
        /// Date is assigned before the event fires, so OnOkClicked handlers that read Date see the
        /// same value as the event argument. Because Date is bindable, the assignment also goes
        /// through any binding on it before the handlers run.
        /// </summary>
        public void OkClicked(DateTime selectedDate)
        {
            this.Date = selectedDate;
            this.OnOkClicked?.Invoke(this, selectedDate);
        }
    }



}
