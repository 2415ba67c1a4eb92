/*
 * Backs a country picker popup: it lists the names from GeographicalConstants.Countries, narrows
 * them as SearchText changes, and closes with the chosen name and its dictionary key. Countries is
 * always a view over the one _allCountries sequence, so the order follows the dictionary's values.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using SolbeLio.CoreModule.NavigationModels;
using SolbeLio.CoreModule.Toolbox;

namespace SolbeLio.CoreModule.ViewModels;

/// <summary>
/// Shows a popup that allows the user to select country
/// </summary>
public class CountrySelectorViewModel : NorratecPopupViewModelBase<CountrySelectionResultModel>
{
	#region Properties

	/// <summary>
	/// A deferred Select, so each enumeration of Countries reads the dictionary again.
	/// </summary>
	private readonly IEnumerable<string> _allCountries;

	private string _searchText;

	public string SearchText
	{
		get => _searchText;
		set => SetProperty(ref _searchText, value, OnSearchTextChanged);
	}

	private IEnumerable<string> _countries;

	public IEnumerable<string> Countries
	{
		get => _countries;
		private set => SetProperty(ref _countries, value);
	}

	#endregion

	#region Getters

	public ICommand CountrySelectedCommand { get; }

	public ICommand ClearSearchCommand { get; }

	#endregion

	#region Constructors

	/// <summary>
	/// Creates a new instance of the <see cref="CountrySelectorViewModel"/>
	/// </summary>
	/// <param name="navigationService"></param>
	/// <param name="popupService"></param>
	public CountrySelectorViewModel(IAppNavigationService navigationService, IPopupService popupService)
		: base(navigationService, popupService)
	{
		_allCountries = GeographicalConstants.Countries.Select(keyValuePair => keyValuePair.Value);
		Countries = _allCountries;
		CountrySelectedCommand = new RelayCommand<string>(OnCountrySelectedCommand);
		ClearSearchCommand = new RelayCommand(OnClearSearchCommand);
	}
	#endregion

	#region Event handler methods

	private void OnClearSearchCommand()
	{
		// SearchText starts as null, which is not string.Empty, so the first clear still runs.
		if (SearchText == string.Empty)
		{
			return;
		}

		// Setting the text refilters with an empty string, which IndexOf matches at 0, so every
		// country passes anyway.
		SearchText = string.Empty;
		Countries = _allCountries;
	}

	/// <summary>
	/// Case-insensitive substring match: "ger" keeps both "Germany" and "Algeria".
	/// </summary>
	private void OnSearchTextChanged()
	{
		// Filter the results but preserves the original sequence from the GeographicalConstants.Countries dictionary values.
		Countries = _allCountries.Where(countries => countries.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0);
	}

	private void OnCountrySelectedCommand(string country)
	{
		// If two keys share a name the first wins; an unknown name yields the default pair, so the
		// result carries a null name.
		var firstKeyValuePair = GeographicalConstants.Countries.FirstOrDefault(keyValuePair => keyValuePair.Value == country);

		ClosePopup(new CountrySelectionResultModel(firstKeyValuePair.Value, firstKeyValuePair.Key));
	}
	#endregion
}
