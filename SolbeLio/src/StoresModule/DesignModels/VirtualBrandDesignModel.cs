/*
 * Wraps a virtual brand with an IsSelected flag that raises change notifications, so a list view
 * can bind to the selection state of each brand.
 */
using SolbeLio.CoreModule.Models;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.StoresModule.DesignModels;

public class VirtualBrandDesignModel : NotifyPropertyChanged
{
    private bool _isSelected;

    public SolbeLioVirtualBrand VirtualBrand { get; }

    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    public VirtualBrandDesignModel(SolbeLioVirtualBrand virtualBrand)
    {
        VirtualBrand = virtualBrand;
    }
}
