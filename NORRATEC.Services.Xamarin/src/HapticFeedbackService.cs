/*
 * Forwards haptic requests to a platform IHapticService resolved once from the Xamarin.Forms
 * DependencyService; when the field is null, each request is skipped.
 */
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using Xamarin.Forms;

namespace NORRATEC.Services.Xamarin
{
    public class HapticFeedbackService : IHapticFeedbackService
    {
        private readonly IHapticService? _hapticService;

        public HapticFeedbackService()
        {
            _hapticService = DependencyService.Resolve<IHapticService>();
        }

        public void RunFeedback(HapticType hapticType)
        {
            _hapticService?.RunFeedback(hapticType);
        }
    }
}
