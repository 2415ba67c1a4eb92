/*
 * Marks a property with a fixed display string, kept in Text.
 */
using System;

namespace NORRATEC.Mvvm.Attributes
{
	[AttributeUsage(AttributeTargets.Property)]
	public class DisplayTextAttribute : Attribute
	{
		public string Text { get; }

		public DisplayTextAttribute(string displayText)
		{
			Text = displayText;
		}
	}
}
