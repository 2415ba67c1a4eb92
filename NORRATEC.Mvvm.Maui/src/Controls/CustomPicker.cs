/*
 * A picker view whose selected position and item list are bindable, while its text styling sits in
 * plain properties; the class only stores these values.
 */
using System.Collections;
using Microsoft.Maui.Graphics;

namespace NORRATEC.Mvvm.Maui.Controls
{
    public class CustomPicker : View
    {
        /// <summary>
        /// Defaults to -1 and binds two-way, so a selection set on the control flows back to the
        /// bound source.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(
            nameof(SelectedIndex),
            typeof(int),
            typeof(CustomPicker),
            -1,
            defaultBindingMode: BindingMode.TwoWay);

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(
            nameof(ItemsSource),
            typeof(IEnumerable),
            typeof(CustomPicker),
            null,
            defaultBindingMode: BindingMode.OneWay);

        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// These are plain auto-properties, not bindable: XAML bindings cannot target them, and
        /// setting them raises no change notification.
        /// </summary>
        public Color TextColor { get; set; }
        public string FontFamily { get; set; }
        public double FontSize { get; set; }
    }
}
