/*
 * Visual states of the date picker; Default is 0 and Success is 3.
 */
namespace SolbeLio.CoreModule.Enums;

public enum SolbeLioDatePickerState
{
    Default = 0,
    Focused = 1,
    Error = 2,
    Success = 3
}
