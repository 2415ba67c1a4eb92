using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Initialize this view model with navigation data.
    /// </summary>
    public interface IInitializeWith<in T>
    {
        /// <summary>
        /// Initialize
        /// </summary>
        Task InitializeAsync(T navigationData);
    }
}
