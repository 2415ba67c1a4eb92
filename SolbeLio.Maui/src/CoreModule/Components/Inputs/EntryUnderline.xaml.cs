/*
 * Colours an entry's underline from four bindable flags and animates each change. Every flag
 * change, and construction, calls UpdateColor. UpdateColor picks one colour by fixed priority and
 * passes it to AnimateUnderlineColor, which fades the Stroke over 300 ms.
 */
using NORRATEC.Mvvm.Maui.Extensions;
using SolbeLio.Maui.CoreModule.Extensions;
using SolbeLio.Maui.CoreModule.Toolbox;

namespace SolbeLio.Maui.CoreModule.Components.Inputs
{
    public partial class EntryUnderline
    {
        /// <summary>
        /// Each flag binds one-way and defaults to false. Its change callback recolours the
        /// underline, so setting flags in any order ends on the colour for the final combination.
        /// </summary>
        public static readonly BindableProperty IsFocusedProperty = BindablePropertyExtensions.CreateBindableProperty<EntryUnderline, bool>((view) => view.IsFocused, false, BindingMode.OneWay, null, (_tuple) => _tuple.Item1.UpdateColor());
        public static readonly BindableProperty IsErrorProperty = BindablePropertyExtensions.CreateBindableProperty<EntryUnderline, bool>((view) => view.IsError, false, BindingMode.OneWay, null, (_tuple) => _tuple.Item1.UpdateColor());
        public static readonly BindableProperty IsSuccessProperty = BindablePropertyExtensions.CreateBindableProperty<EntryUnderline, bool>((view) => view.IsSuccess, false, BindingMode.OneWay, null, (_tuple) => _tuple.Item1.UpdateColor());
        public static readonly BindableProperty IsLockedProperty = BindablePropertyExtensions.CreateBindableProperty<EntryUnderline, bool>((view) => view.IsLocked, false, BindingMode.OneWay, null, (_tuple) => _tuple.Item1.UpdateColor());

        public bool IsFocused
        {
            get => (bool)GetValue(IsFocusedProperty);
            set => SetValue(IsFocusedProperty, value);
        }
        public bool IsError
        {
            get => (bool)GetValue(IsErrorProperty);
            set => SetValue(IsErrorProperty, value);
        }
        public bool IsSuccess
        {
            get => (bool)GetValue(IsSuccessProperty);
            set => SetValue(IsSuccessProperty, value);
        }
        /// <summary>
        /// A locked entry cannot be typed in, so its underline never takes the focused colour.
        /// </summary>
        public bool IsLocked
        {
            get => (bool)GetValue(IsLockedProperty);
            set => SetValue(IsLockedProperty, value);
        }
        
        public EntryUnderline()
        {
            InitializeComponent();

            // With all flags at their false defaults, this starts the fade to the unfocused
            // colour.
            UpdateColor();
        }

        private void UpdateColor()
        {
            Color underlineColor;
            // Success outranks error, so when both are true the success colour shows. Focus counts
            // only when neither is set and the entry is not locked.
            if (IsSuccess)
            {
                underlineColor = Styles.MainEntry.SuccessUnderlineColor;
            }
            else if (IsError)
            {
                underlineColor = Styles.MainEntry.ErrorUnderlineColor;
            }
            else if (IsFocused && !IsLocked)
            {
                underlineColor = Styles.MainEntry.FocusedUnderlineColor;
            }
            else
            {
                underlineColor = Styles.MainEntry.UnfocusedUnderlineColor;
            }
            AnimateUnderlineColor(underlineColor);
        }
      
        private void AnimateUnderlineColor(Color color)
        {
            var animation = new Animation(Stroke.ColorToCallback(color), 0, 1);
            // Ticks every 16 ms for 300 ms. Committing under the same name on this view replaces a
            // fade that is still running, so quick flag changes don't stack.
            animation.Commit(this, "StrokeAnimation", 16, 300, Easing.Linear);
        }
    }
}
