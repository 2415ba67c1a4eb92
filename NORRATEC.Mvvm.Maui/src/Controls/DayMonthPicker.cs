/*
 * Extends LinePicker to show a chosen day and month. When a value is set, it appears as a single
 * formatted item; when unset, the title shows a placeholder instead. Setting SelectedValue,
 * directly or through a binding, rebuilds the item list via SetDisplayValue. Focus events switch
 * an optional linked label between its default and focus colors.
 */
using NORRATEC.Mvvm.Maui.Models;
using Microsoft.Maui.Graphics;

namespace NORRATEC.Mvvm.Maui.Controls
{
    public class DayMonthPicker : LinePicker
    {
        /// <summary>
        /// Gives the month name, then a two-digit day; with no year in the pattern, the shown text
        /// ignores the year used to build the date.
        /// </summary>
        private const string BirthdayDateFormat = "MMMM, dd";
        public string DisplayDateFormat { get; set; } = BirthdayDateFormat;

        public static readonly BindableProperty LabelDefaultColorProperty = BindableProperty.Create(
            nameof(LabelDefaultColor),
            typeof(Color),
            typeof(LineEntry),
            null,
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty LabelFocusColorProperty = BindableProperty.Create(
            nameof(LabelFocusColor),
            typeof(Color),
            typeof(LineEntry),
            null,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Holds the label that the focus handlers recolor; while it is null, focus changes do
        /// nothing.
        /// </summary>
        public static readonly BindableProperty LabelControlProperty = BindableProperty.Create(
            "LabelControl",
            typeof(Label),
            typeof(LineEntry),
            null,
            defaultBindingMode: BindingMode.OneWay);

        public Color LabelDefaultColor
        {
            get { return (Color)GetValue(LabelDefaultColorProperty); }
            set { SetValue(LabelDefaultColorProperty, value); }
        }

        public Color LabelFocusColor
        {
            get { return (Color)GetValue(LabelFocusColorProperty); }
            set { SetValue(LabelFocusColorProperty, value); }
        }

        public Label LabelControl
        {
            get { return (Label)GetValue(LabelControlProperty); }
            set { SetValue(LabelControlProperty, value); }
        }

        public string Placeholder { get; set; }

        /// <summary>
        /// One-way, with a change callback, so a binding updates both the stored value and the
        /// shown text through SetDisplayValue.
        /// </summary>
        public static readonly BindableProperty SelectedValueProperty = BindableProperty.Create(
            nameof(SelectedValue),
            typeof(DayMonthModel),
            typeof(DayMonthPicker),
            null,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: (bindable, oldValue, newValue) => ((DayMonthPicker)bindable).SetDisplayValue((DayMonthModel)newValue));

        public DayMonthModel SelectedValue
        {
            get { return (DayMonthModel)GetValue(SelectedValueProperty); }
            set
            {
                // The setter also calls SetDisplayValue itself, so a direct assignment refreshes
                // the text even when the value is unchanged and the change callback does not fire.
                SetValue(SelectedValueProperty, value);
                SetDisplayValue(value);
            }
        }

        public DayMonthPicker()
        {
            Focused += LineEntry_Focused;
            Unfocused += LineEntry_Unfocused;
        }

        public void SetDisplayValue(DayMonthModel value)
        {
            // The list is cleared first, so it holds at most one entry, the formatted current
            // value.
            Items.Clear();
            // A null value, or one whose IsChanged is false, counts as unset and takes the
            // placeholder branch.
            if (value != null && value.IsChanged)
            {
                // 2016 is a leap year, so Month 2, Day 29 builds a valid date, while an
                // out-of-range day or month throws. For example, Month 3, Day 5 formats as "March,
                // 05" in an English culture.
                var displayDate = new DateTime(2016, value.Month, value.Day).ToString(DisplayDateFormat);
                Items.Add(displayDate);
                SelectedItem = Items.FirstOrDefault();
            }
            else
            {
                SelectedItem = null;
                Title = Placeholder;
            }
        }

        private void LineEntry_Unfocused(object sender, FocusEventArgs e)
        {
            // Only a label still in the focus color is reset, so a color set elsewhere is left
            // alone.
            if (LabelControl != null && LabelControl.TextColor == LabelFocusColor)
            {
                LabelControl.TextColor = LabelDefaultColor;
            }
        }

        private void LineEntry_Focused(object sender, FocusEventArgs e)
        {
            if (LabelControl != null && LabelControl.TextColor == LabelDefaultColor)
            {
                LabelControl.TextColor = LabelFocusColor;
            }
        }
    }
}
