/*
 * Payment types as bit flags that combine, e.g. Card | Gift = 5.
 */
using System;

namespace BusinessLogic.Interfaces.Enums
{
  [Flags]
  public enum NorratecPaymentTypes
  {
    None = 0,
    Card = 1,
    Platform = 2,
    Gift = 4,
  }
}
