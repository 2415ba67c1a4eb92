/*
 * Extends the MAUI Picker with a bindable border color and height, plain font and error values,
 * and IChainedControl focus chaining. FocusNext advances to NextControl when CanFocusNext is null
 * or returns true. Validated lets outside code raise OnValidated with a pass or fail flag.
 */
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using System;
using System.Diagnostics.CodeAnalysis;

namespace NORRATEC.Mvvm.Maui.Controls
{
    [ExcludeFromCodeCoverage]
    public class LinePicker : Picker, IChainedControl
    {
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(LinePicker));
        public static readonly BindableProperty BorderHeightProperty = BindableProperty.Create(nameof(BorderHeight), typeof(double), typeof(LinePicker),0d);
        public event EventHandler<bool> OnValidated;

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

        public Color? ErrorColor { get; set; }

        public string FontFamily { get; set; }

        public double FontSize { get; set; }

        public bool ShowExpandButton { get; set; }

        public VisualElement NextControl { get; set; }
        public Func<IChainedControl, bool> CanFocusNext { get; set; }

        /// <summary>
        /// Differs from LineEntry.FocusNext in two ways: only an exact Button type runs its
        /// command, and this picker is not unfocused first. An IFocusableControl gets SetFocus, and
        /// anything else gets Focus(). Nothing happens when NextControl is null or CanFocusNext
        /// returns false.
        /// </summary>
        public void FocusNext()
        {
            if (this.NextControl != null)
            {
                if (this.CanFocusNext == null || this.CanFocusNext(this))
                {
                    if (this.NextControl is IFocusableControl)
                    {
                        (this.NextControl as IFocusableControl).SetFocus();
                    }
                    else if (this.NextControl.GetType() == typeof(Button))
                    {
                        var button = this.NextControl as Button;
                        // CanExecute and Execute get null rather than the button's
                        // CommandParameter. A command that cannot run leaves focus unchanged.
                        if (button != null && button.Command != null && button.Command.CanExecute(null))
                        {
                            button.Command.Execute(null);
                        }
                    }
                    else
                        this.NextControl.Focus();
                }
            }
        }
        /// <summary>
        /// isValid defaults to true and is forwarded as the event argument. With no subscribers,
        /// nothing happens.
        /// </summary>
        public void Validated(bool isValid = true)
        {
            this.OnValidated?.Invoke(this, isValid);
        }
    }
}
