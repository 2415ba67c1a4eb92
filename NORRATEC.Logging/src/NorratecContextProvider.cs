/*
 * Keeps one app context whose navigation flow is replaced whenever NavigationFlowSubject
 * publishes. Callers get a copy, so their additions never reach the kept context.
 */
using System.Collections.Generic;
using MITAREL.Core.Extensions;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Abstractions.Models;
using NORRATEC.Logging.Subjects;

namespace NORRATEC.Logging
{
    public class NorratecContextProvider : IAppContextProvider
    {
        private readonly NorratecAppContext _appContext;

        public NorratecContextProvider(NavigationFlowSubject navigationFlowSubject)
        {
            _appContext = new NorratecAppContext();

            // Nothing here unsubscribes, so the subscription lasts as long as the subject keeps
            // it.
            navigationFlowSubject.AsyncSubscribe(UpdateContextWithFlowChanges);
        }

        public IAppContext GetAppContext()
        {
            return new NorratecAppContext(_appContext);
        }

        private void UpdateContextWithFlowChanges(IReadOnlyCollection<FlowChange> flow)
        {
            _appContext.SetFlow(flow);
        }
    }
}
