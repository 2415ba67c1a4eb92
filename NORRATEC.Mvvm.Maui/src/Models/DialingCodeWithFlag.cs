namespace NORRATEC.Mvvm.Maui.Models;

/// <summary>
/// An international dialing code and its country's flag (an emoji or an image file name).
/// </summary>
public class DialingCodeWithFlag
{
    public DialingCodeWithFlag(int dialingCode, string flagSymbol)
    {
        DialingCode = dialingCode;
        FlagSymbol = flagSymbol;
    }

    public int DialingCode { get; }

    public string FlagSymbol { get; }
}
