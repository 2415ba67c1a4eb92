/*
 * Builds the list of tip choices from a TipConfig and keeps at most one of them selected. The list
 * is Skip first, then the configured values in order, then Custom last. A null config gives an
 * empty list, and HidePercentageValues stays false. SelectedTippingOption is worked out again
 * after each toggle from the options' own IsSelected flags. SetOrderTotal passes the total on to
 * every option so their amounts and percentages stay current.
 */
using System.Collections.Generic;
using System.Linq;
using SolbeLio.CoreModule.Models.Tipping;
using SolbeLio.OrderingModule.Enums;
using MITAREL.Agnostics.BaseObjects;
using MITAREL.Agnostics.Extensions;

namespace SolbeLio.OrderingModule.Models
{
    public class SolbeLioTippingOptionSelector : NotifyPropertyChanged
    {
        private SolbeLioTippingOption? _selectedTippingOption;

        #region Public Properties

        public IReadOnlyList<SolbeLioTippingOption> TippingOptions { get; }
        public bool HidePercentageValues { get; }
        public SolbeLioTippingOption? SelectedTippingOption
        {
            get => _selectedTippingOption;
            private set => SetProperty(ref _selectedTippingOption, value);
        }

        #endregion

        #region Constructors

        public SolbeLioTippingOptionSelector(TipConfig? tipConfig)
        {
            if (tipConfig is null)
            {
                TippingOptions = Enumerable.Empty<SolbeLioTippingOption>().ToReadOnlyList();
                return;
            }

            HidePercentageValues = tipConfig.HidePercentValue;
            // A null value list becomes empty, so the list still holds Skip and Custom. For
            // example, values 10, 15 and 20 give Skip, 10, 15, 20, Custom.
            List<SolbeLioTippingOption> tippingOptions = tipConfig.PredefinedTipValues?.Select(value => new SolbeLioTippingOption(value, tipConfig.TipType)).ToList() ?? [];
            tippingOptions.Insert(0, new SolbeLioTippingOption(TippingOptionType.Skip));
            tippingOptions.Add(new SolbeLioTippingOption(TippingOptionType.Custom));

            TippingOptions = tippingOptions.ToReadOnlyList();
        }

        #endregion

        #region Public Methods

        public void SetOrderTotal(decimal? orderTotal)
        {
            foreach (var tippingOption in TippingOptions)
            {
                tippingOption.SetOrderTotal(orderTotal);
            }
        }

        public void ToggleTippingOption(SolbeLioTippingOption selectedOption)
        {
            // Toggling the option that is already selected deselects it, which leaves no option
            // selected.
            if (selectedOption.IsSelected)
            {
                selectedOption.IsSelected = false;
            }
            else
            {
                SelectTippingOption(selectedOption);
            }

            // This is read back from the flags rather than taken from the argument. An option that
            // is not in TippingOptions is never flagged, so it cannot become the selection.
            SelectedTippingOption = TippingOptions.FirstOrDefault(tippingOption => tippingOption.IsSelected);
        }

        public void Reset()
        {
            foreach (var tippingOption in TippingOptions)
            {
                tippingOption.IsSelected = false;
            }

            // Reset clears every flag and the selection without touching the amounts or
            // percentages.
            SelectedTippingOption = null;
        }

        #endregion

        #region Private Methods

        private void SelectTippingOption(SolbeLioTippingOption selectedOption)
        {
            foreach (var tippingOption in TippingOptions)
            {
                // The class defines no equality operator, so this compares references and only
                // that exact instance is marked.
                tippingOption.IsSelected = tippingOption == selectedOption;
            }
        }

        #endregion
    }
}
