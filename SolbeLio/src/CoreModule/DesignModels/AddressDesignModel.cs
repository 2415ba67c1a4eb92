/*
 * Wraps an address model with a selection flag; IsSelected keeps a backing field written through
 * the base SetProperty, while Address stays a plain settable reference.
 */
using BusinessLogic.Interfaces.Models;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.DesignModels
{
    public class AddressDesignModel : NotifyPropertyChanged
    {
        private bool _isSelected;

        public AddressDesignModel(NorratecAddressModel address)
        {
            Address = address;
        }

        public NorratecAddressModel Address { get; set; }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }
    }
}
