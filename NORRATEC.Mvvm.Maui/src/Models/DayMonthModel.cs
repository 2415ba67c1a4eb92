namespace NORRATEC.Mvvm.Maui.Models;

/// <summary>
/// A day of a month with no year (a birthday); IsChanged tells whether it has been chosen.
/// </summary>
public class DayMonthModel
{
    public int Day { get; set; }

    public int Month { get; set; }

    public bool IsChanged { get; set; }
}
