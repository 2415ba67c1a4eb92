/*
 * Extends the MAUI Editor with a bindable placeholder text and color, a few plain layout values,
 * and a backspace hook. Outside code that detects a backward delete calls BackspacePressed, which
 * forwards the same arguments to OnBackspacePressed subscribers.
 */
using NORRATEC.Mvvm.Maui.NorratecEventArgs;
using System;

namespace NORRATEC.Mvvm.Maui.Controls
{
    public class LineEditor:Editor
    {
        public static BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(LineEditor));
        /// <summary>
        /// Unlike Placeholder, this color has a default of Colors.Gray, so it is not null unless
        /// explicitly set to null.
        /// </summary>
        public static BindableProperty PlaceholderColorProperty = BindableProperty.Create(nameof(PlaceholderColor), typeof(Color), typeof(LineEditor), Colors.Gray);
        public event EventHandler<DeleteBackwardPressedEventArgs> OnBackspacePressed;
        /// <summary>
        /// These are plain properties, not bindable. Bindings and style setters cannot target them,
        /// and changing them raises no notification.
        /// </summary>
        public Color BorderColor { get; set; }
        public double BorderWidth { get; set; }
        public double CornerRadius { get; set; }
        public double HorizontalTextPadding { get; set; }
        public double VerticalTextPadding { get; set; }
        public string PlaceholderFontFamily { get; set; }

        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set { SetValue(PlaceholderProperty, value); }
        }
        public Color PlaceholderColor
        {
            get { return (Color)GetValue(PlaceholderColorProperty); }
            set { SetValue(PlaceholderColorProperty, value); }
        }

        /// <summary>
        /// Does nothing when no handler is attached. args is passed through exactly as given.
        /// </summary>
        public void BackspacePressed(DeleteBackwardPressedEventArgs args)
        {
            this.OnBackspacePressed?.Invoke(this,args);
        }
    }
}
