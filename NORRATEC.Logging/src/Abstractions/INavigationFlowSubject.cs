using System;

namespace NORRATEC.Logging.Abstractions
{
    /// <summary>
    /// Takes the pages the user enters and leaves.
    /// </summary>
    public interface INavigationFlowSubject
    {
        void Push(Type pageType);

        void Pop(Type pageType);
    }
}
