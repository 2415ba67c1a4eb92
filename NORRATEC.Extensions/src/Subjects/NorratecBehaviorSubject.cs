using MITAREL.Core.Abstractions.Subjects;

namespace NORRATEC.Extensions.Subjects
{
    /// <summary>
    /// The framework's older name for a behavior subject: starts with a default value and replays
    /// the latest value to each new observer.
    /// </summary>
    public class NorratecBehaviorSubject<T> : MitarelBehaviorSubject<T>
    {
        public NorratecBehaviorSubject(T defaultValue) : base(defaultValue)
        {
        }
    }
}
