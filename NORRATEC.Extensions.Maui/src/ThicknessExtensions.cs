/*
 * Converts between NorratecThickness and MAUI Thickness by passing left, top, right and bottom to
 * the other type's constructor in that order.
 */
using NORRATEC.Interfaces.Models;
using Microsoft.Maui;

namespace NORRATEC.Extensions.Maui;

public static class ThicknessExtensions
{
    public static Thickness ToThickness(this NorratecThickness norratecThickness)
    {
        return new Thickness(norratecThickness.Left, norratecThickness.Top, norratecThickness.Right, norratecThickness.Bottom);
    }

    public static NorratecThickness ToNorratecThickness(this Thickness thickness)
    {
        return new NorratecThickness(thickness.Left, thickness.Top, thickness.Right, thickness.Bottom);
    }
}
