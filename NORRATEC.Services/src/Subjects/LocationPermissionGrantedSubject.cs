/*
 * Behavior subject that starts with all three GeolocationInfo flags false and drops any value
 * equal to the current one.
 */
using NORRATEC.Interfaces.Models;
using MITAREL.Core.Abstractions.Subjects;

namespace NORRATEC.Services.Subjects
{
	public class LocationPermissionGrantedSubject : MitarelBehaviorSubject<GeolocationInfo>
	{
		public LocationPermissionGrantedSubject()
			: base(new GeolocationInfo(false, false, false))
		{
		}

		public override void OnNext(GeolocationInfo value)
		{
			// Equality here is GeolocationInfo's == operator.
			if (Value == value)
				return;

			base.OnNext(value);
		}
	}
}
