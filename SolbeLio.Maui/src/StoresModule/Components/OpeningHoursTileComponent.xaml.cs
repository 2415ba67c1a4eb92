/*
 * A tile that shows ordering hours for one weekday: the bindable OrderingTimeInfo property calls a
 * change handler, which highlights the weekday and hours labels when the bound day is today.
 */
using ApiService.DTO.Location;
using NORRATEC.Mvvm.Maui.Extensions;
using System.Diagnostics.CodeAnalysis;
using SolbeLio.CoreModule.Resources;
using SolbeLio.Maui.CoreModule.Converters;
using SolbeLio.Maui.CoreModule.Toolbox;
using SolbeLio.Maui.StoresModule.Converters;

namespace SolbeLio.Maui.StoresModule.Components;

/// <summary>
/// Компонент плитки часов работы.
/// </summary>
public partial class OpeningHoursTileComponent
{
    #region Implementation

    /// <summary>
    /// Registers a one-way property that starts at null and runs the change handler after each new
    /// value is set.
    /// </summary>
    public static readonly BindableProperty OrderingTimeInfoProperty = 
        BindablePropertyExtensions.CreateBindableProperty<OpeningHoursTileComponent, LocationOrderingTimeInfoModel?>(
            propertyName: nameof(OrderingTimeInfo),
            defaultValue: default, 
            defaultBindingMode: BindingMode.OneWay, 
            propertyChanged: tuple => tuple.View.OnLocationOrderingTimeInfoModelChanged());

    /// <summary>Время работы для заказа</summary>
    public LocationOrderingTimeInfoModel? OrderingTimeInfo
    {
        get => (LocationOrderingTimeInfoModel?)GetValue(OrderingTimeInfoProperty);
        set => SetValue(OrderingTimeInfoProperty, value);
    }

    /// <summary>
    /// InitializeComponent builds the XAML labels that the handler restyles.
    /// </summary>
    public OpeningHoursTileComponent() => InitializeComponent();
    
    #endregion

    
    #region Handlers

    private void OnLocationOrderingTimeInfoModelChanged()
    {
        // Uses the device's local clock; a null model compares unequal, so the styles stay as they
        // are.
        if (DateTime.Now.DayOfWeek == OrderingTimeInfo?.DayOfWeek)
            WeekDayLabel.Style = HoursLabel.Style = Styles.OpeningHoursTileComponent.SelectedTextStyle;
    } // OnLocationOrderingTimeInfoModelChanged
	#endregion
} // OpeningHoursTileComponent
