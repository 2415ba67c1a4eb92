/*
 * Mutable guest contact details whose every setter goes through SetProperty from the
 * NotifyPropertyChanged base, so listeners can observe edits. All four values are nullable and
 * start null, and nothing here validates or normalises them, so an empty or malformed email or
 * number is stored as given.
 */
using ApiService.DTO.LoyaltyApp;
using MITAREL.Agnostics.BaseObjects;

namespace BusinessLogic.Core.Models;

public class NorratecGuestDataModel : NotifyPropertyChanged
{
    private string? _email;
    public string? Email
    {
        get => _email;
        set => SetProperty(ref _email, value);
    }

    private string? _name;
    public string? Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    private string? _mobileNumber;
    public string? MobileNumber
    {
        get => _mobileNumber;
        set => SetProperty(ref _mobileNumber, value);
    }

    private LoyaltyAppCountryAssignmentModel? _countryAssignment;
    public LoyaltyAppCountryAssignmentModel? CountryAssignment
    {
        get => _countryAssignment;
        set => SetProperty(ref _countryAssignment, value);
    }
}
