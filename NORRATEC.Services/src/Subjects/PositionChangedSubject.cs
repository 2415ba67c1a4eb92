/*
 * Behavior subject that starts with null and skips a position when both are null, or when latitude
 * and longitude each differ from the current value by under 0.00001.
 */
using System;
using NORRATEC.Interfaces.Models;
using MITAREL.Core.Abstractions.Subjects;

namespace NORRATEC.Services.Subjects
{
	public sealed class PositionChangedSubject : MitarelBehaviorSubject<NorratecPosition>
	{
		public PositionChangedSubject()
			: base(default(NorratecPosition))
		{
		}

		public override void OnNext(NorratecPosition position)
		{
			// Example: longitude 10.000004 against 10.0 is skipped if latitude also matches
			// closely.
			if ((Value is null && position is null)
				|| (Value is not null && position is not null
							&& Math.Abs(position.Longitude - Value.Longitude) < 0.00001
							&& Math.Abs(position.Latitude - Value.Latitude) < 0.00001))
				return;

			base.OnNext(position);
		}
	}
}
