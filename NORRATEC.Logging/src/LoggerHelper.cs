/*
 * Supplies the two extra payloads Logger sends with each error. One is the connectivity properties
 * from IConnectivityInfoProvider. The other is a JSON snapshot of the app context from
 * IAppContextProvider, extended with the call site and message.
 */
using System.Collections.Generic;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using Newtonsoft.Json;

namespace NORRATEC.Logging
{
    public class LoggerHelper : ILoggerHelper
    {
        private readonly IAppContextProvider _appContextProvider;

        private readonly IConnectivityInfoProvider _connectivityInfoProvider;

        public LoggerHelper(IAppContextProvider appContextProvider, IConnectivityInfoProvider connectivityInfoProvider)
        {
            _appContextProvider = appContextProvider;

            _connectivityInfoProvider = connectivityInfoProvider;
        }

        public IDictionary<string, string> GenerateLogData()
        {
            return _connectivityInfoProvider.GetInfo();
        }

        /// <summary>
        /// Changes whatever context the provider returns. NorratecContextProvider hands out a fresh
        /// copy on each call, so the shared context never gathers call sites or messages.
        /// </summary>
        public string GetSerializedAppContext(string? message, string? member, string? file, int line)
        {
            var appContext = _appContextProvider.GetAppContext();

            appContext.AddCausalityChain(member, file, line);

            appContext.AdditionalMessage = message;

            return JsonConvert.SerializeObject(appContext);
        }
    }
}
