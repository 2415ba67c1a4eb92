using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Saving is asynchronous, but RemoveMemberData is synchronous and returns nothing to await.
    /// </summary>
    public interface IWidgetService
    {
        /// <summary>
        /// Saves member data to IOS device for members app widget.
        /// </summary>
        Task SaveMemberDataAsync(string qrCodeUrl);

        /// <summary>
        /// Removes member data from IOS device for members app widget.
        /// </summary>
        void RemoveMemberData();
    }
}
