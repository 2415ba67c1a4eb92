/*
 * Extends Switch with five bindable colors: one for the thumb, plus an on/off pair each for the
 * background and the border. Every property defaults to null and binds one-way, so values flow
 * from the source into the control only. The class stores these values and does not read them
 * itself; each CLR property is a thin wrapper over its BindableProperty.
 */
using Microsoft.Maui.Graphics;

namespace NORRATEC.Mvvm.Maui.Controls
{
    public class CustomSwitch : Switch
    {
        /// <summary>
        /// No default color is given, so reading SwitchThumbColor before any assignment or binding
        /// yields null rather than a color.
        /// </summary>
        public static readonly BindableProperty SwitchThumbColorProperty = BindableProperty.Create(
            nameof(SwitchThumbColor),
            typeof(Color),
            typeof(CustomSwitch),
            null,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Off and On variants are separate properties, and nothing in this class picks between
        /// them by toggle state.
        /// </summary>
        public static readonly BindableProperty SwitchOffBackgroundColorProperty = BindableProperty.Create(
            nameof(SwitchOffBackgroundColor),
            typeof(Color),
            typeof(CustomSwitch),
            null,
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty SwitchOnBackgroundColorProperty = BindableProperty.Create(
            nameof(SwitchOnBackgroundColor),
            typeof(Color),
            typeof(CustomSwitch),
            null,
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty SwitchOffBorderColorProperty = BindableProperty.Create(
            nameof(SwitchOffBorderColor),
            typeof(Color),
            typeof(CustomSwitch),
            null,
            defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty SwitchOnBorderColorProperty = BindableProperty.Create(
            nameof(SwitchOnBorderColor),
            typeof(Color),
            typeof(CustomSwitch),
            null,
            defaultBindingMode: BindingMode.OneWay);

        /// <summary>
        /// Each wrapper goes through GetValue and SetValue, so bindings, styles and change
        /// notifications all see the same stored value.
        /// </summary>
        public Color SwitchThumbColor
        {
            get { return (Color)GetValue(SwitchThumbColorProperty); }
            set { SetValue(SwitchThumbColorProperty, value); }
        }
        public Color SwitchOffBackgroundColor
        {
            get { return (Color)GetValue(SwitchOffBackgroundColorProperty); }
            set { SetValue(SwitchOffBackgroundColorProperty, value); }
        }
        public Color SwitchOnBackgroundColor
        {
            get { return (Color)GetValue(SwitchOnBackgroundColorProperty); }
            set { SetValue(SwitchOnBackgroundColorProperty, value); }
        }
        public Color SwitchOffBorderColor
        {
            get { return (Color)GetValue(SwitchOffBorderColorProperty); }
            set { SetValue(SwitchOffBorderColorProperty, value); }
        }
        public Color SwitchOnBorderColor
        {
            get { return (Color)GetValue(SwitchOnBorderColorProperty); }
            set { SetValue(SwitchOnBorderColorProperty, value); }
        }
    }
}
