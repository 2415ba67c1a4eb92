/*
 * Marker attribute for classes only. It carries no data and no behaviour.
 */
using System;

namespace NORRATEC.Services.Helpers
{
	[AttributeUsage(AttributeTargets.Class)]
	public class MultipleParallelInstancesAttribute : Attribute
	{
		public MultipleParallelInstancesAttribute()
		{
		}
	}
}
