/*
 * Has three values. Cancel is 0, so a default MapsAnswer is Cancel.
 */
namespace NORRATEC.Services.Enums
{
	public enum MapsAnswer
	{
		Cancel,
		AppleMaps,
		GoogleMaps,
	}
}
