using System;
using System.Windows.Data;

namespace TALBERO.Data.Converters
{
    /// <summary>
    /// Возвращает строку в ввиде Имя Канала(Обсервация)
    /// </summary>
    public class CanalNameWithObservationConverter :IValueConverter
    {
        #region Implements IValueConverter

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Anything that is not a Channel, null included, shows as an empty string.
            Channel canal = value as Channel;
            if (canal == null)            
                return string.Empty;

           string result = canal.Name;
            // A channel with no owning observation shows its bare name; otherwise the result is,
            // for example, "GR(Run1)".
            WellLog owner = DataQuery.FindObservationByCanal(canal);
            if (owner != null)
            {
                result += "(" + owner.Name + ")";              
            }

            return result;

        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion

    }
}
