// Stand-in for the phone's time picker dialog: what the app's ExtendedTimePicker opens through its platform handler on Android.
using HarmonyLib;
using NORRATEC.Mvvm.Interfaces.Maui;
using NORRATEC.Mvvm.Maui.Controls;

namespace PhoneHost;

/// <summary>
/// The dialog an ExtendedTimePicker opens (Open) and closes (Dismiss): a day and a time among the
/// picker's selectable spans, as two pickers; Done hands the chosen day and time to the picker's
/// SelectedDateTime, Cancel or back leaves it as it was.
/// </summary>
public sealed class PhoneTimePickerDialog
{
    private readonly List<(DateTime Date, IReadOnlyList<TimeSpan> Times)> _days;

    public PhoneTimePickerDialog(ExtendedTimePicker owner)
    {
        Owner = owner;
        _days = (owner.SelectableSpans ?? []).Where(span => span.AvailableSpans.Count > 0)
            .Select(span => (span.Date.Date, (IReadOnlyList<TimeSpan>)span.AvailableSpans.ToList())).ToList();
        Day = new Picker { Title = "Day", ItemsSource = _days.Select(day => day.Date.ToString("ddd d MMM")).ToList() };
        Time = new Picker { Title = "Time" };
        Day.SelectedIndexChanged += (_, _) => ShowTimes();
        // Opens on the picker's current choice when it is among the spans, else on the first time.
        var current = _days.FindIndex(day => day.Date == owner.SelectedDateTime.Date && day.Times.Contains(owner.SelectedDateTime.TimeOfDay));
        Day.SelectedIndex = _days.Count == 0 ? -1 : Math.Max(current, 0);
        Time.SelectedIndex = current < 0 ? Time.SelectedIndex : _days[current].Times.ToList().IndexOf(owner.SelectedDateTime.TimeOfDay);
    }

    public ExtendedTimePicker Owner { get; }

    public Picker Day { get; }

    public Picker Time { get; }

    /// <summary>The chosen day and time, if both are chosen.</summary>
    public DateTime? Chosen => Day.SelectedIndex >= 0 && Time.SelectedIndex >= 0
        ? _days[Day.SelectedIndex].Date + _days[Day.SelectedIndex].Times[Time.SelectedIndex]
        : null;

    private void ShowTimes()
    {
        Time.ItemsSource = Day.SelectedIndex < 0 ? [] : _days[Day.SelectedIndex].Times.Select(time => DateTime.Today.Add(time).ToString("HH:mm")).ToList();
        Time.SelectedIndex = Day.SelectedIndex < 0 ? -1 : 0;
    }

    internal static void Install(Harmony harmony)
    {
        harmony.Patch(typeof(ExtendedTimePicker).GetMethod(nameof(ExtendedTimePicker.Open)), prefix: new HarmonyMethod(typeof(PhoneTimePickerDialog), nameof(Open)));
        harmony.Patch(typeof(ExtendedTimePicker).GetMethod(nameof(ExtendedTimePicker.Dismiss)), prefix: new HarmonyMethod(typeof(PhoneTimePickerDialog), nameof(Dismiss)));
    }

    /// <summary>A picker with a platform handler of its own opens that; else the phone's dialog opens.</summary>
    private static bool Open(ExtendedTimePicker __instance)
    {
        if (__instance.Handler is IExtendedTimePickerHandler)
        {
            return true;
        }

        if (!PhoneDialogs.Open.OfType<PhoneTimePickerDialog>().Any(dialog => dialog.Owner == __instance))
        {
            PhoneDialogs.Open.Add(new PhoneTimePickerDialog(__instance));
        }

        return false;
    }

    private static bool Dismiss(ExtendedTimePicker __instance)
    {
        if (__instance.Handler is IExtendedTimePickerHandler)
        {
            return true;
        }

        PhoneDialogs.Open.RemoveAll(dialog => dialog is PhoneTimePickerDialog picker && picker.Owner == __instance);
        return false;
    }
}
