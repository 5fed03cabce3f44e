/*
 * Converts Unit objects to text for WPF bindings by passing ToString through Formatter.ToScripted,
 * and turns edited text back into a Unit. ConvertBack tries
 * PhysicalValue.UnitConverter.ConvertString on the raw text. When that returns null, it retries on
 * the text returned by Formatter.FromScripted.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

using Physics.Units;
using Physics.Values;
using Physics.Formatting;

#endregion

namespace Components.WPF.Physics
{
	/// <summary>
	///		Converter converting physical value and unit to string.
	/// </summary>
	[ValueConversion(typeof(Unit), typeof(string))]
	public class UnitValueConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(
				object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is Unit)
			{
				var unit = (Unit)value;
				string text = unit.ToString();
				text = Formatter.ToScripted(text);
				return text;
			}

			// Any other input, including null, throws here instead of returning a fallback value.
			throw new ArgumentException("Argument not Unit.");
		}

		public object ConvertBack(
				object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			string text = (string)value;
			string parsingError;
			var unit = PhysicalValue.UnitConverter.ConvertString(text, out parsingError);

			if (unit != null)
			{
				return unit;
			}

			// Try formating of characters			
			text = Formatter.FromScripted(text);
			unit = PhysicalValue.UnitConverter.ConvertString(text, out parsingError);

			if (unit != null)
			{
				return unit;
			}

			// Only the parsingError from the second attempt reaches the message, because it
			// overwrites the first one.
			throw new FormatException("String '" + text + "' has incorrect format." + System.Environment.NewLine + parsingError);
		}

		#endregion
	}
}
