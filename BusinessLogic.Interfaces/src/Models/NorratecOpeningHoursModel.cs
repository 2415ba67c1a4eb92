/*
 * Holds one opening and closing time pair; nothing checks that closing comes after opening.
 */
using System;

namespace BusinessLogic.Interfaces.Models;

public class NorratecOpeningHoursModel
{
    public DateTime OpeningTime { get; }
    public DateTime ClosingTime { get; }

    public NorratecOpeningHoursModel(
        DateTime openingTime,
        DateTime closingTime)
    {
        OpeningTime = openingTime;
        ClosingTime = closingTime;
    }
}
