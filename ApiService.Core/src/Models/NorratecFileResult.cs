/*
 * Holds file bytes in the array reference it is given; the array is not copied.
 */
namespace ApiService.Core.Models
{
	public class NorratecFileResult
	{
		public byte[] FileData { get; }

		public NorratecFileResult(byte[] fileData)
		{
			FileData = fileData;
		}
	}
}
