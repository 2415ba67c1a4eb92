using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.NutritionalPreferences;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Nutritional preferences service.
    /// </summary>
    public interface INutritionalPreferencesService
    {
        /// <summary>
        /// Gets the nutritional preferences request info.
        /// </summary>
        /// <returns>The nutritional preferences request info.</returns>
        GetRequestInfo<IEnumerable<MemberNutritionalPreference>> GetNutritionalPreferencesRequestInfo();

        /// <summary>
        /// Gets the nutritional preferences async.
        /// </summary>
        /// <returns>The nutritional preferences async.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        Task<ServiceResult<IEnumerable<MemberNutritionalPreference>>> GetNutritionalPreferencesAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Gets the update nutritional preferences request info.
        /// </summary>
        /// <returns>The update nutritional preferences request info.</returns>
        /// <param name="memberNutritionalPreferencesUpdateModel">Member nutritional preferences update model.</param>
        PostRequestInfo<bool> GetUpdateNutritionalPreferencesRequestInfo(MemberNutritionalPreferencesUpdateModel memberNutritionalPreferencesUpdateModel);

        /// <summary>
        /// Updates the nutritional preferences async.
        /// </summary>
        /// <returns>The nutritional preferences async.</returns>
        /// <param name="memberNutritionalPreferencesUpdateModel">Member nutritional preferences update model.</param>
        Task<ServiceResult<bool>> UpdateNutritionalPreferencesAsync(MemberNutritionalPreferencesUpdateModel memberNutritionalPreferencesUpdateModel);
    }
}
