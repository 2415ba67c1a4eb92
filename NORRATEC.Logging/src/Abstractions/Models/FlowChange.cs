using System;
using NORRATEC.Logging.Abstractions.Enums;

namespace NORRATEC.Logging.Abstractions.Models
{
    /// <summary>
    /// One navigation step: the page entered or left, by its type name.
    /// </summary>
    public class FlowChange
    {
        public string SenderName { get; }

        public Flow Flow { get; }

        public FlowChange(Type senderType, Flow flow)
        {
            SenderName = senderType.Name;
            Flow = flow;
        }
    }
}
