using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Has the same single member as IHapticFeedbackService, but the two are separate contracts and
    /// not interchangeable by type.
    /// </summary>
    public interface IHapticService
    {
        /// <summary>
        /// Runs a haptic feedback
        /// </summary>
        void RunFeedback(HapticType hapticType);
    }
}
