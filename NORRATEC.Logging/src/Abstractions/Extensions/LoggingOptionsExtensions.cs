using NORRATEC.Logging.Abstractions.Enums;

namespace NORRATEC.Logging.Abstractions.Extensions
{
    public static class LoggingOptionsExtensions
    {
        /// <summary>
        /// Bitwise test that is true when any bit of flag is set in value, without boxing as Enum.HasFlag does.
        /// </summary>
        public static bool HasFlagFast(this LoggingOptions value, LoggingOptions flag)
        {
            return (value & flag) != 0;
        }
    }
}
