/*
 * Whether logging is on, and whether App Center logging is on.
 */
namespace NORRATEC.Logging.Abstractions
{
    public interface ILoggingConfiguration
    {
        bool IsAppCenterLoggingEnabled { get; }

        bool IsLoggingEnabled { get; }
    }
}
