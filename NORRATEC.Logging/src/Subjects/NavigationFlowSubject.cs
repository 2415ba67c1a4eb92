/*
 * Records page navigation as a growing list of FlowChange entries and publishes the whole list
 * after each addition. Push records entering a page and Pop records leaving it. The subject starts
 * with an empty list as its value.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using MITAREL.Agnostics.Collections.Concurrent;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Abstractions.Enums;
using NORRATEC.Logging.Abstractions.Models;

namespace NORRATEC.Logging.Subjects
{
    public class NavigationFlowSubject : NorratecBehaviorSubject<IReadOnlyList<FlowChange>>, INavigationFlowSubject
    {
        private readonly ConcurrentList<FlowChange> _data;

        public NavigationFlowSubject() : base(new List<FlowChange>().AsReadOnly())
        {
            _data = new ConcurrentList<FlowChange>();
        }
        
        /// <summary>
        /// Example: Push(A), Push(B), Pop(B) publishes lists of one, two and three entries; no
        /// entry is ever removed.
        /// </summary>
        public void OnNext(FlowChange value)
        {
            _data.Add(value);

            base.OnNext(_data.AsReadOnly());
        }

        [PublicAPI]
        public void Pop(Type pageType)
        {
            OnNext(new FlowChange(pageType, Flow.Leaving));
        }
        
        [PublicAPI]
        public void Push(Type pageType)
        {
            OnNext(new FlowChange(pageType, Flow.Entering));
        }
    }
}
