using System.Collections.Generic;
using NORRATEC.Logging.Abstractions.Models;

namespace NORRATEC.Logging.Abstractions
{
    /// <summary>
    /// What the app was doing when an error was logged: the pages visited and the call sites.
    /// </summary>
    public interface IAppContext
    {
        IReadOnlyCollection<FlowChange> NavigationFlow { get; }

        IReadOnlyCollection<Cause> CausalityChain { get; }

        string? AdditionalMessage { get; set; }

        void AddCausalityChain(string member, string file, int line);
    }
}
