/*
 * Distinguishes the two runtime platforms, iOS as 0 and Android as 1.
 */
namespace NORRATEC.Interfaces.Enums
{
    public enum RuntimePlatformType
    {
        iOS = 0,
        Android = 1
    }
}
