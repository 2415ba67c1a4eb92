/*
 * Pairs a delivery address with the time it was last used and a selection flag. It can be built
 * from live values, or from a cached snapshot whose address is wrapped in a new
 * NorratecAddressModel.
 */
using BusinessLogic.Interfaces.Models;
using SolbeLio.CoreModule.Cache;
using System;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Models.Delivery;

public class SolbeLioRecentAddressModel : NotifyPropertyChanged
{
    #region Fields

    private bool _isSelected;

    #endregion

    #region Properties

    public NorratecAddressModel Address { get; }
    public DateTime LastUsed { get; }
    public bool IsSelected
    {
        get => _isSelected;
        // IsSelected is the only member that can change after construction; it is written through
        // the base class's SetProperty helper.
        set => SetProperty(ref _isSelected, value);
    }

    #endregion

    #region Constructors

    public SolbeLioRecentAddressModel(NorratecAddressModel address, DateTime date)
    {
        Address = address;
        LastUsed = date;
    }

    public SolbeLioRecentAddressModel(CacheableSolbeLioRecentAddressModel cachedData)
    {
        Address = new NorratecAddressModel(cachedData.Address);
        LastUsed = cachedData.LastUsed;
    }

    #endregion
}
