/*
 * Bindable member profile that wraps a MemberAuthData instance and reads and writes most profile
 * fields straight through to it, so the auth data returned by GetAuthData reflects the latest
 * updates. It is created either from freshly fetched auth data plus the app's redemption rate, or
 * from a cached member, and both paths end by raising change notifications for the profile
 * properties. Public Update methods feed private setters, each of which raises PropertyChanged
 * only when the value differs. Depending on the property, the comparison is ordinal,
 * case-insensitive, by Id-ordered sequence or by reference.
 */
using ApiService.Core.Authentication.Enums;
using ApiService.DTO.Member;
using SolbeLio.CoreModule.Cache;
using MITAREL.Agnostics.BaseObjects;

namespace SolbeLio.CoreModule.Models;

public sealed class SolbeLioMember : NotifyPropertyChanged
{
    /// <summary>
    /// Shared rather than copied: the setters mutate this object, which is the same one the caller
    /// passed in and the one GetAuthData hands out.
    /// </summary>
    private readonly MemberAuthData _memberAuthData;
    /// <summary>
    /// Fixed at construction; it is passed to BalanceModel and returned by GetRedemptionRate.
    /// </summary>
    private readonly decimal? _redemptionRate;

    private IReadOnlyCollection<SolbeLioLoyaltyProgram> _loyaltyPrograms;
    private IReadOnlyCollection<SolbeLioMemberNutritionalPreferenceModel> _nutritionalPreferences;
    private SolbeLioMemberDiscountDollars _discountDollars;
    private SolbeLioMemberWalletBalance _walletBalance;

    public UserType UserType { get; }

    public long Id
    {
        get => _memberAuthData.UserId;
    }

    public string CardNumber
    {
        get => _memberAuthData.CardNumber;
    }

    public bool IsEmailValidated
    {
        get => _memberAuthData.IsEmailValidated;
    }

    public bool IsMemberLogged
    {
        // Clerks (kiosk users) always count as logged in; everyone else needs validated email and mobile
        // and an online registration.
        get => UserType is UserType.TaskClerk || (_memberAuthData.IsEmailValidated && _memberAuthData.IsMobileValidated && _memberAuthData.IsOnlineRegistered);
    }

    /// <summary>
    /// Created once with zero points; later point changes go through UpdateRedeemablePoints rather
    /// than a new instance.
    /// </summary>
    public SolbeLioMemberBalanceModel BalanceModel { get; }

    public string Name
    {
        get => _memberAuthData.MemberName;
        private set
        {
            // Because the comparison is ordinal, a change in letter case alone counts as a change
            // and raises a notification.
            if (!string.Equals(Name, value, StringComparison.Ordinal))
            {
                _memberAuthData.MemberName = value;
                OnPropertyChanged(nameof(Name));
            }
        }
    }
    
    public string LastName
    {
        get => _memberAuthData.MemberSurname;
        private set
        {
            if (!string.Equals(LastName, value, StringComparison.Ordinal))
            {
                _memberAuthData.MemberSurname = value;
                OnPropertyChanged(nameof(LastName));
            }
        }
    }

    public string Email
    {
        get => _memberAuthData.Email;
        private set
        {
            if (!string.Equals(Email, value, StringComparison.OrdinalIgnoreCase))
            {
                _memberAuthData.Email = value;
                _memberAuthData.IsEmailValidated = false;
                OnPropertyChanged(nameof(Email));
                OnPropertyChanged(nameof(IsEmailValidated));
                OnPropertyChanged(nameof(IsMemberLogged));
            }
        }
    }

    public string MobileNumber
    {
        get => _memberAuthData.MobilePhone;
        private set
        {
            if (!string.Equals(MobileNumber, value, StringComparison.Ordinal))
            {
                _memberAuthData.MobilePhone = value;
                OnPropertyChanged(nameof(MobileNumber));
            }
        }
    }

    public int? FavouriteLocationId
    {
        get => _memberAuthData.FavoriteLocationNo;
        private set
        {
            if (FavouriteLocationId != value)
            {
                _memberAuthData.FavoriteLocationNo = value;
                OnPropertyChanged(nameof(FavouriteLocationId));
            }
        }
    }

    public bool ReceivePromoAllowed
    {
        get => _memberAuthData.ReceivePromoAllowed;
        private set
        {
            if (ReceivePromoAllowed != value)
            {
                _memberAuthData.ReceivePromoAllowed = value;
                OnPropertyChanged(nameof(ReceivePromoAllowed));
            }
        }
    }

    public DateTime? Birthday
    {
        get => _memberAuthData.Birthday;
        private set
        {
            if (Birthday != value)
            {
                _memberAuthData.Birthday = value;
                OnPropertyChanged(nameof(Birthday));
            }
        }
    }

    public long? MobilePhoneCountryId
    {
        get => _memberAuthData.MobilePhoneCountryId;
        private set
        {
            if (MobilePhoneCountryId != value)
            {
                _memberAuthData.MobilePhoneCountryId = value;
                OnPropertyChanged(nameof(MobilePhoneCountryId));
            }
        }
    }

    public IReadOnlyCollection<SolbeLioLoyaltyProgram> LoyaltyPrograms
    {
        get => _loyaltyPrograms;
        private set
        {
            // A null initial value always accepts the new one. Otherwise both sets are sorted by
            // Id and compared item by item with default equality, which for this class is
            // reference equality. The same instances in a different order therefore raise no
            // notification, but re-created programs with equal data do.
            if (_loyaltyPrograms is null || !value.OrderBy(loyaltyProgram => loyaltyProgram.Id).SequenceEqual(_loyaltyPrograms.OrderBy(loyaltyProgram => loyaltyProgram.Id)))
            {
                _loyaltyPrograms = value;
                OnPropertyChanged(nameof(LoyaltyPrograms));
            }
        }
    }
    
    public IReadOnlyCollection<SolbeLioMemberNutritionalPreferenceModel> NutritionalPreferences 
    {     
        get => _nutritionalPreferences;
        private set
        {
            // Only a different collection instance notifies, so new collections with equal
            // contents still raise a notification.
            if (!ReferenceEquals(value, _nutritionalPreferences))
            {
                _nutritionalPreferences = value;
                OnPropertyChanged(nameof(NutritionalPreferences));
            }
        }
    }

    public SolbeLioMemberDiscountDollars DiscountDollars
    {     
        get => _discountDollars;
        private set
        {
            // A reference check as above, so any new instance notifies even when its contents are
            // identical.
            if (!ReferenceEquals(_discountDollars, value))
            {
                _discountDollars = value;
                OnPropertyChanged(nameof(DiscountDollars));
            }
        }
    }

    public SolbeLioMemberWalletBalance WalletBalance
    {
        get => _walletBalance;
        // Uses the base SetProperty, unlike the hand-written setters around it.
        private set => SetProperty(ref _walletBalance, value);
    }

    public SolbeLioMember(MemberAuthData memberAuthData, UserType type, SolbeLioLoyaltyAppModel solbeLioLoyaltyAppModel)
    {
        _memberAuthData = memberAuthData;
        UserType = type;
        _redemptionRate = solbeLioLoyaltyAppModel.RedemptionRate;
        // Nutritional preferences start as an empty collection rather than null, while loyalty
        // programs, discount dollars and wallet balance start as null.
        _nutritionalPreferences = new List<SolbeLioMemberNutritionalPreferenceModel>().AsReadOnly();
        BalanceModel = new SolbeLioMemberBalanceModel(0m, _redemptionRate);
        
        // Announces every profile property so that existing bindings pick up the wrapped auth
        // data; discount dollars and wallet balance are not included.
        SendMemberPropertiesChanged();
    }

    public SolbeLioMember(CacheableSolbeLioMember cacheableSolbeLioMember)
    {        
        _memberAuthData = cacheableSolbeLioMember.AuthData;
        UserType = cacheableSolbeLioMember.UserType;
        _redemptionRate = cacheableSolbeLioMember.RedemptionRate;
        _nutritionalPreferences = new List<SolbeLioMemberNutritionalPreferenceModel>().AsReadOnly();
        BalanceModel = new SolbeLioMemberBalanceModel(0m, _redemptionRate);
        
        SendMemberPropertiesChanged();  
    }

    public void UpdateMember(SolbeLioMemberUpdateModel model)
    {
        // Each assignment goes through its own setter, so only the fields that differ raise
        // notifications; the favourite location and promo flag are not touched here.
        Name = model.FirstName;
        LastName = model.LastName;
        Email = model.EmailAddress;
        MobileNumber = model.MobileNumber;
        Birthday = model.Birthday;
        // Keeps null as null and otherwise converts the value to long?.
        MobilePhoneCountryId = model.MobilePhoneCountryId is not null ? (long?) model.MobilePhoneCountryId : null;
    }

    public void UpdateFavouriteLocation(int? favouriteLocationId)
    {
        // Passing null clears the favourite location.
        FavouriteLocationId = favouriteLocationId;
    }

    public void UpdateReceivePromoAllowed(bool receivePromoAllowed)
    {
        ReceivePromoAllowed = receivePromoAllowed;
    }

    public void UpdateEmail(string email)
    {
        Email = email;
    }

    public void UpdateRedeemablePoints(decimal redeemablePoints)
    {
        // Delegates to the existing BalanceModel, and this class raises no notification of its own
        // here.
        BalanceModel.UpdateRedeemablePoints(redeemablePoints);
    }
    
    public void UpdateDiscountDollars(SolbeLioMemberDiscountDollars discountDollars)
    {
        DiscountDollars = discountDollars;
    }
    
    public void UpdateWalletBalance(SolbeLioMemberWalletBalance walletBalance)
    {
        WalletBalance = walletBalance;
    }

    public void UpdateNutritionalPreferences(IReadOnlyCollection<SolbeLioMemberNutritionalPreferenceModel> nutritionalPreferences)
    {
        NutritionalPreferences = nutritionalPreferences;
    }

    public void UpdateLoyaltyPrograms(IReadOnlyCollection<SolbeLioLoyaltyProgram> loyaltyPrograms)
    {
        LoyaltyPrograms = loyaltyPrograms;
    }

    /// <summary>
    /// Returns the live instance, including any edits made through the setters.
    /// </summary>
    public MemberAuthData GetAuthData()
    {
        return _memberAuthData;
    }

    public decimal? GetRedemptionRate()
    {
        return _redemptionRate;
    }

    /// <summary>
    /// Does not compare values, so each call notifies for all listed properties.
    /// </summary>
    private void SendMemberPropertiesChanged()
    {
        OnPropertyChanged(nameof(Id));
        OnPropertyChanged(nameof(CardNumber));
        OnPropertyChanged(nameof(IsEmailValidated));
        OnPropertyChanged(nameof(IsMemberLogged));
        OnPropertyChanged(nameof(Name));
        OnPropertyChanged(nameof(LastName));
        OnPropertyChanged(nameof(Email));
        OnPropertyChanged(nameof(MobileNumber));
        OnPropertyChanged(nameof(FavouriteLocationId));
        OnPropertyChanged(nameof(ReceivePromoAllowed));
        OnPropertyChanged(nameof(Birthday));
        OnPropertyChanged(nameof(LoyaltyPrograms));
        OnPropertyChanged(nameof(NutritionalPreferences));
    }
}
