/*
 * Abstract cart entry that holds fixed descriptive data plus a mutable Quantity and a derived
 * TotalPrice, raising change notifications through the base SetProperty. Setting Quantity hands
 * RecalculateTotalPrice to SetProperty as a callback, and that method asks the subclass's
 * GetTotalPrice for the amount and stores it.
 */
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Interfaces;
using MITAREL.Agnostics.BaseObjects;

namespace BusinessLogic.Core.Models;

public abstract class NorratecCartItem : NotifyPropertyChanged, INorratecCartItem
{
    public NorratecCartItemType Type { get; }
    public string Name { get; }
    public string Description { get; }
    public int? PreparationTimeMinutes { get; }

    private decimal _totalPrice;
    public decimal TotalPrice
    {
        get => _totalPrice;
        private set => SetProperty(ref _totalPrice, value);
    }

    private bool _isFavorite;
    public bool IsFavorite
    {
        get => _isFavorite;
        protected set => SetProperty(ref _isFavorite, value);
    }

    /// <summary>
    /// Quantity starts at 0, and TotalPrice stays at its default of 0 until a recalculation runs,
    /// because the constructor never computes it.
    /// </summary>
    private int _quantity = 0;
    public int Quantity
    {
        get => _quantity;
        set => SetProperty(ref _quantity, value, RecalculateTotalPrice);
    }

    protected NorratecCartItem(NorratecCartItemType type, string name, string description, int? preparationTimeMinutes = null)
    {
        Type = type;
        Name = name;
        Description = description;
        PreparationTimeMinutes = preparationTimeMinutes;
    }

    protected abstract decimal GetTotalPrice();

    /// <summary>
    /// TotalPrice has a private setter, so this public method is the only way subclasses or outside
    /// callers can refresh it.
    /// </summary>
    public void RecalculateTotalPrice()
    {
        TotalPrice = GetTotalPrice();
    }
}
