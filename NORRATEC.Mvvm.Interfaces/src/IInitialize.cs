using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Initialize view model
    /// </summary>
    public interface IInitialize
    {
        /// <summary>
        /// Initialize
        /// </summary>
        Task InitializeAsync();
    }
}
