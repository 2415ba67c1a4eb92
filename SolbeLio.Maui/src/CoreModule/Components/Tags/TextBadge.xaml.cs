/*
 * Shows up to two characters of the bindable Text in ContentLabel and animates each change: empty
 * text fades the label out and then clears it, while other text fades out, is swapped in and fades
 * back in. Each animation is passed to a CompositeDisposable, which Dispose releases.
 */
using System;
using System.Reactive.Disposables;
using NORRATEC.Mvvm.Maui.Extensions;
using Microsoft.Maui.Controls;

namespace SolbeLio.Maui.CoreModule.Components.Tags
{
    public partial class TextBadge : ContentView, IDisposable
    {
        #region Properties
        private readonly CompositeDisposable _disposable;
        private bool _isDisposed;

        public static readonly BindableProperty TextProperty = BindablePropertyExtensions.CreateBindableProperty<TextBadge, string>(
            propertyName: nameof(Text),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.OneWay,
            null,
            static (tuple) => tuple.Item1.OnTextChanged(tuple.Item3));

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        #endregion Properties

        public TextBadge()
        {
            _disposable = [];
            InitializeComponent();
        }

        #region Events
        private void OnTextChanged(string newValue)
        {
            if (string.IsNullOrEmpty(newValue))
            {
                // The fade starts from the current opacity, so a fade that was cut short carries
                // on smoothly. The label is cleared only when the fade finishes.
                new Animation(v => ContentLabel.Opacity = v, ContentLabel.Opacity, 0, null, () => ContentLabel.Text = string.Empty)
                    .DisposeWith(_disposable)
                    .Commit(this, "ChangedTextAnimation", 16, 100, null, null, null);
                return;
            }

            // For example, "Hello" shows "He", and "7" stays "7".
            var text = newValue.Length > 2
                ? newValue[..2]
                : newValue;

            // The first half (100 of 200 ms) fades out and swaps the text at its end. The second
            // half fades from 0 to 1.
            new Animation
            {
                { 0, 0.5, new Animation(v => ContentLabel.Opacity = v, ContentLabel.Opacity, 0, null, () => ContentLabel.Text = text) },
                { 0.5, 1, new Animation(v => ContentLabel.Opacity = v,0,1,null,null) }
            }
            .DisposeWith(_disposable)
            .Commit(this, "ChangedTextAnimation", 16, 200, null, null, null);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing.
            if (_isDisposed) return;
            
            if (disposing)
                _disposable.Dispose();
            
            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
