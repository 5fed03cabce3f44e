/*
 * Converts ScalarValue objects to text for WPF bindings by passing ToString through
 * Formatter.ToScripted, and parses edited text back into a ScalarValue. ConvertBack parses the
 * text as given first. Only if that fails does it convert the text with Formatter.FromScripted and
 * parse again.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Data;
using System.Globalization;

using Physics.Values;
using Physics.Units;
using Physics.Formatting;

#endregion

namespace Components.WPF.Physics
{
	/// <summary>
	///		Converter converting physical value and unit to string.
	/// </summary>
	[ValueConversion(typeof(ScalarValue), typeof(string))]
	public class ScalarValueConverter : IValueConverter
	{
		#region IValueConverter Members

		public object Convert(
				object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			if (value is ScalarValue)
			{
				var scalar = (ScalarValue)value;
				string text = scalar.ToString();
				text = Formatter.ToScripted(text);
				return text;
			}

			throw new ArgumentException("Argument not Scalar Value.");
		}

		public object ConvertBack(
				object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// A value that is not a string makes this cast throw InvalidCastException before any
			// parsing.
			string text = (string)value;
			ScalarValue scalar;
			string errorMessage;

			if (ScalarValue.TryParse(text, out scalar, out errorMessage))
			{
				return scalar;
			}

			// Try formating of characters			
			text = Formatter.FromScripted(text);

			if (ScalarValue.TryParse(text, out scalar, out errorMessage))
			{
				return scalar;
			}

			// The message shows the text returned by FromScripted, not the text the user typed.
			throw new FormatException("String '" + text + "' has incorrect format.");			
		}

		#endregion
	}
}
