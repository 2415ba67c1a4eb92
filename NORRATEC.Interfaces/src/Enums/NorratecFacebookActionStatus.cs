/*
 * Outcome of an action, numbered 0 to 3: canceled, unauthorized, completed or error.
 */
namespace NORRATEC.Interfaces.Enums
{
    public enum NorratecFacebookActionStatus
    {
        Canceled = 0,
        Unauthorized = 1,
        Completed = 2,
        Error = 3
    }
}
