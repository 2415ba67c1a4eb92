/*
 * Answers whether a given logging option is switched on.
 */
using MITAREL.Logging.Abstractions.Enums;

namespace MITAREL.Logging.Abstractions.Interfaces;

public interface ILoggingConfiguration
{
    bool HasOption(LoggingOptions option);
}
