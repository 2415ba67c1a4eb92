/*
 * Saves member data from a QR code URL, or removes it.
 */
using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IiOSWidgetService
    {
        Task SaveMemberDataAsync(string qrCodeUrl);

        void RemoveMemberData();
    }
}
