/*
 * Location ordering states; numbering starts at 1, so default 0 is unnamed.
 */
namespace BusinessLogic.Interfaces.Enums
{
  public enum LocationStatus
  {
    Open = 1, ClosingSoon = 2, Closed = 3, OrderingNotAvailable = 4
  }
}
