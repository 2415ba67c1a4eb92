namespace NORRATEC.Mvvm.Maui.Controls
{
    using NORRATEC.Mvvm.Interfaces.Enums;

    using Microsoft.Maui.Graphics;

    /// <summary>
    /// An extension of Maui default <see cref="Button"/> control.
    /// </summary>
    public class ExtendedButton : Microsoft.Maui.Controls.Button
    {
        /// <summary>
        /// A bindable property of <see cref="DisabledButtonOpacity"/>.
        /// </summary>
        public static readonly BindableProperty DisabledButtonOpacityProperty =
            BindableProperty.Create(
                nameof(DisabledButtonOpacity),
                typeof(double?),
                typeof(ExtendedButton));

        /// <summary>
        /// A bindable property of <see cref="DisabledButtonColor"/>.
        /// </summary>
        public static readonly BindableProperty DisabledButtonColorProperty =
            BindableProperty.Create(
                nameof(DisabledButtonColor),
                typeof(Color),
                typeof(ExtendedButton));

        /// <summary>
        /// Gets or sets custom disabled button opacity.
        /// </summary>
        public double? DisabledButtonOpacity
        {
            // Null means no custom opacity was given. It is nullable so that an unset value can be
            // told apart from an explicit 0.
            get
            {
                return (double?)this.GetValue(DisabledButtonOpacityProperty);
            }

            set
            {
                this.SetValue(DisabledButtonOpacityProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets custom disabled button color.
        /// </summary>
        public Color DisabledButtonColor
        {
            get
            {
                return (Color)this.GetValue(DisabledButtonColorProperty);
            }

            set
            {
                this.SetValue(DisabledButtonColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets flag for underline font of button.
        /// </summary>
        public bool IsUnderlined { get; set; } = false;

        /// <summary>
        /// Gets or sets flag indicating that button has haptic feedback on Click.
        /// </summary>
        public bool HasHapticOnClick { get; set; } = false;

        /// <summary>
        /// Gets or sets haptic feedback type of the button.
        /// </summary>
        public HapticType HapticType { get; set; } = default;
    }
}
