/*
 * Carries diagnostic context for an error report: a causality chain of call sites, the navigation
 * flow history and an optional message. The copy constructor copies both collections into new
 * ones, so a copy can be extended without changing its source.
 */
using System.Collections.Generic;
using MITAREL.Agnostics.Collections.Concurrent;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Abstractions.Models;

namespace NORRATEC.Logging
{
    public class NorratecAppContext : IAppContext
    {
        private readonly List<Cause> _causalityChain;

        private readonly ConcurrentList<FlowChange> _navigationFlow;

        public IReadOnlyCollection<FlowChange> NavigationFlow => _navigationFlow;

        public IReadOnlyCollection<Cause> CausalityChain => _causalityChain;

        public string? AdditionalMessage { get; set; }

        public NorratecAppContext()
        {
            _causalityChain = new List<Cause>();

            _navigationFlow = new ConcurrentList<FlowChange>();
        }

        /// <summary>
        /// AdditionalMessage is not copied, so a copy starts with it null.
        /// </summary>
        public NorratecAppContext(IAppContext appContext) : this()
        {
            _causalityChain.AddRange(appContext.CausalityChain);

            _navigationFlow.AddRange(appContext.NavigationFlow);
        }

        public void AddCausalityChain(string member, string file, int line)
        {
            _causalityChain.Add(new Cause
            {
                File = file,
                Member = member,
                Line = line
            });
        }

        /// <summary>
        /// Replaces the whole flow rather than appending to it, because the subject publishes the
        /// full history each time.
        /// </summary>
        public void SetFlow(IReadOnlyCollection<FlowChange> flow)
        {
            _navigationFlow.ReplaceWith(flow);
        }
    }
}
