/*
 * Lets a DatePicker hold no date by binding a nullable date two-way. Setting NullableDate pushes a
 * value into Date, and a DateSelected event carries the user's choice back into NullableDate. A
 * null resets Date while a flag is raised, so the resulting selection event does not write a date
 * back over the null. Dispose detaches the selection handler.
 */
using System;
using NORRATEC.Mvvm.Maui.Extensions;

namespace SolbeLio.Maui.CoreModule.Components.Inputs
{
    public sealed class NullableDatePicker : DatePicker, IDisposable
    {
        public static readonly BindableProperty NullableDateProperty =
            BindablePropertyExtensions.CreateBindableProperty<NullableDatePicker, DateTime?>(
                view => view.NullableDate,
                default(DateTime?),
                BindingMode.TwoWay,
                propertyChanged: tuple => tuple.View.OnNullableDateChanged(tuple.NewValue));

        private bool _isDisposed;
        private bool _isClearing;

        public DateTime? NullableDate
        {
            get => (DateTime?)GetValue(NullableDateProperty);
            set => SetValue(NullableDateProperty, value);
        }

        public NullableDatePicker()
        {
            // Subscribe to the DateSelected event:
            DateSelected += OnDateSelected;
        }

        // Called when NullableDateProperty changes (including initial assignment)
        private void OnNullableDateChanged(DateTime? newValue)
        {
            // If newValue is null, clear the selection
            if (!newValue.HasValue)
            {
                // The flag is raised before Date changes, so OnDateSelected ignores events from
                // the reset and NullableDate stays null.
                _isClearing = true;
                try
                {
                    Date = DateTime.Today;
                    this.ClearValue(DatePicker.DateProperty);
                }
                finally
                {
                    // Clearing the flag in finally means an exception while resetting Date still
                    // leaves later user selections able to update NullableDate.
                    _isClearing = false;
                }
                return;
            }

            // If newValue has a date, update the underlying Date property
            Date = newValue.Value;
        }

        // Called when the native DatePicker changes the date
        private void OnDateSelected(object? sender, DateChangedEventArgs e)
        {
            if (_isClearing)
                return;

            // This assignment re-enters OnNullableDateChanged, which writes the same value back
            // into Date.
            NullableDate = e.NewDate;
        }

        #region IDisposable
        private void Dispose(bool disposing)
        {
            // Repeated Dispose calls stop here, so the handler is removed only once.
            if (_isDisposed)
                return;

            if (disposing)
            {
                // Unsubscribe from events
                DateSelected -= OnDateSelected;
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }
        #endregion
    }
}
