/*
 * Extends the MAUI Entry with bindable styling and return-command values, a companion label whose
 * color follows focus, and focus chaining to a next control. The constructor hooks the entry's own
 * Focused and Unfocused events to switch LabelControl between LabelDefaultColor and
 * LabelFocusColor. FocusNext, from IChainedControl, moves on to NextControl when CanFocusNext
 * allows it. It either focuses that control or, for a button, runs the button's command.
 * OnValidated and OnBackspacePressed let outside code raise the Validated and BackspacePressed
 * events.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Input;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Maui.Enums;
using NORRATEC.Mvvm.Maui.NorratecEventArgs;
using Microsoft.Maui.Controls;

namespace NORRATEC.Mvvm.Maui.Controls
{
    [ExcludeFromCodeCoverage]
    public class LineEntry : Entry, IChainedControl
    {
        public static readonly BindableProperty LabelDefaultColorProperty = BindableProperty.Create(nameof(LabelDefaultColor), typeof(Color), typeof(LineEntry));
        public static readonly BindableProperty LabelFocusColorProperty = BindableProperty.Create(nameof(LabelFocusColor), typeof(Color), typeof(LineEntry));
        /// <summary>
        /// Holds a reference to a Label placed elsewhere. The focus handlers change that label's
        /// TextColor directly.
        /// </summary>
        public static readonly BindableProperty LabelControlProperty = BindableProperty.Create(nameof(LabelControl), typeof(Label), typeof(LineEntry));
        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create(nameof(BorderColor), typeof(Color), typeof(LineEntry));
        public static readonly BindableProperty BorderHeightProperty = BindableProperty.Create(nameof(BorderHeight), typeof(double), typeof(LineEntry),0d);
        public static readonly BindableProperty PlaceholderFontFamilyProperty = BindableProperty.Create(nameof(PlaceholderFontFamily), typeof(string), typeof(LineEntry));
        public static readonly BindableProperty PlaceholderFontSizeProperty = BindableProperty.Create(nameof(PlaceholderFontSize), typeof(double), typeof(LineEntry),0d);
        public static readonly BindableProperty ReturnCommandProperty = BindableProperty.Create(nameof(ReturnCommand), typeof(ICommand), typeof(LineEntry));
        public static readonly BindableProperty ReturnCommandParameterProperty = BindableProperty.Create(nameof(ReturnCommandParameter), typeof(object), typeof(LineEntry));

        /// <summary>
        /// Declared non-nullable but raised with ?.Invoke, so no subscriber is required.
        /// </summary>
        public event EventHandler<bool> Validated;
        public event EventHandler<DeleteBackwardPressedEventArgs> BackspacePressed;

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

        public ICommand ReturnCommand
        {
            get { return (ICommand)GetValue(ReturnCommandProperty); }
            set { SetValue(ReturnCommandProperty, value); }
        }

        public object ReturnCommandParameter
        {
            get { return GetValue(ReturnCommandParameterProperty); }
            set { SetValue(ReturnCommandParameterProperty, value); }
        }
        /// <summary>
        /// From here down the properties are plain rather than bindable, so they raise no change
        /// notification and cannot be binding targets.
        /// </summary>
        public KeyboardReturnButtonType KeyboardReturnButtonType { get; set; }

        public Color? ErrorColor { get; set; }

        public bool ShowErrorUnderlineIndicator { get; set; }

        public bool ShowClearButton { get; set; }
        public VisualElement NextControl { get; set; }
        /// <summary>
        /// Optional gate for FocusNext. Null means chaining is always allowed. Otherwise the
        /// function is called with this entry, and a false result keeps focus where it is.
        /// </summary>
        public Func<IChainedControl, bool> CanFocusNext { get; set; }
        public bool KeepOpen { get; set; }
        public bool IsPasscodeEntry { get; set; }
        public bool AdjustsFontSizeToFitWidth { get; set; }
        /// <summary>
        /// The handlers and the events live on the same object, so no matching unsubscribe is
        /// needed.
        /// </summary>
        public LineEntry()
        {
            this.Focused += OnLineEntryFocused;
            this.Unfocused += OnLineEntryUnfocused;
        }

        /// <summary>
        /// Example: NextControl is a Button whose Command.CanExecute(null) returns false, so
        /// nothing happens and the entry keeps focus. If it returns true, the entry unfocuses first
        /// and then the command runs.
        /// </summary>
        public void FocusNext()
        {
            if (NextControl != null)
            {
                if (CanFocusNext == null || CanFocusNext(this))
                {
                    // IFocusableControl is checked first, so such a control gets SetFocus rather
                    // than Focus even if it is also a button.
                    if (NextControl is IFocusableControl focutableCtrl)
                    {
                        focutableCtrl.SetFocus();
                    }
                    else if (NextControl.GetType() == typeof(Button) || NextControl.GetType() == typeof(ExtendedButton))
                    {
                        // The type test above is an exact match, so a Button subclass other than
                        // ExtendedButton falls through to plain Focus(). CanExecute and Execute
                        // receive null, not the button's CommandParameter.
                        Button? button = NextControl as Button;
                        if (button != null && button.Command != null && button.Command.CanExecute(null))
                        {
                            // Unfocus runs before the command, so the entry has already lost focus
                            // when the command's work starts.
                            Unfocus();
                            button.Command.Execute(null);
                        }
                    }
                    else
                        NextControl.Focus();
                }
            }
        }

        /// <summary>
        /// isValid defaults to true. The value goes unchanged to Validated handlers.
        /// </summary>
        public void OnValidated(bool isValid = true)
        {
            this.Validated?.Invoke(this, isValid);
        }

        public void OnBackspacePressed(DeleteBackwardPressedEventArgs args)
        {
            this.BackspacePressed?.Invoke(this, args);
        }
        /// <summary>
        /// Restores the default color only if the label still shows the focus color, so a color
        /// that other code set in the meantime is kept.
        /// </summary>
        private void OnLineEntryUnfocused(object? sender, FocusEventArgs e)
        {
            if (LabelControl != null && LabelControl.TextColor == LabelFocusColor)
            {
                LabelControl.TextColor = LabelDefaultColor;
            }
        }
        /// <summary>
        /// Mirrors the unfocus handler: it switches to the focus color only from the default color
        /// and leaves any other current color as it is.
        /// </summary>
        private void OnLineEntryFocused(object? sender, FocusEventArgs e)
        {
            if (LabelControl != null && LabelControl.TextColor == LabelDefaultColor)
            {
                LabelControl.TextColor = LabelFocusColor;
            }
        }
    }
}
