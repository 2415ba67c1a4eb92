/*
 * Toaster outcomes, where Success is 0 and so the default value.
 */
namespace NORRATEC.Mvvm.Interfaces.Enums
{
    public enum ToasterMessageType
    {
        Success,
        Fail
    }
}
