/*
 * Label subclass adding a plain, non-bindable line spacing and an optional maximum line height.
 */
namespace NORRATEC.Mvvm.Maui.Controls;

public class LineSpacingLabel : Label
{
    public double LineSpacing {get; set;}

    public double? MaximumLineHeight {get; set;}
}
