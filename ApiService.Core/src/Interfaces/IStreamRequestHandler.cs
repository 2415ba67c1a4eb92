/*
 * Contract for downloads: a typed GET returning a NorratecFileResult wrapped in ServiceResult,
 * plus GETs by System.Uri or Flurl Url returning an IMitarelDownloadResult, all cancellable.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Common.Interfaces;
using ApiService.Core.Models;
using Flurl;

namespace ApiService.Core.Interfaces;

public interface IStreamRequestHandler
{
	Task<ServiceResult<NorratecFileResult>> GetFileAsync(
		GetRequestInfo<NorratecFileResult> requestInfo, CancellationToken cancellationToken);

	Task<IMitarelDownloadResult> GetAsync(Uri url, CancellationToken cancellationToken);

	Task<IMitarelDownloadResult> GetAsync(Url url, CancellationToken cancellationToken);
}
