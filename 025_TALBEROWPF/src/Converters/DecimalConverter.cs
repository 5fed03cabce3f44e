using System;
using System.Windows.Data;

namespace TALBERO.WPF.Converters
{
   /// <summary>
   /// Представляет методы для преобразования данных в десятичные дроби.
   /// </summary>
   [ValueConversion(typeof(int), typeof(decimal))]
   [ValueConversion(typeof(double), typeof(decimal))]
   public class DecimalConverter : IValueConverter
   {
      /// <summary>
      /// Преобразовывает значение. 
      /// </summary>
      /// <param name="value">Исходное значение.</param>
      /// <param name="targetType">Тип данных привязки.</param>
      /// <param name="parameter">Параметр конвертера.</param>
      /// <param name="culture">Культура для использования в конвертере.</param>
      /// <returns>
      /// Преобразованное значение.
      /// </returns>
      public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         // Strings are parsed with the binding culture, so "1,5" under ru-RU gives 1.5. A null
         // value gives 0.
         return System.Convert.ToDecimal(value, culture);
      }

      /// <summary>
      /// Преобразовывает значение. 
      /// </summary>
      /// <param name="value">Значение данных привязки.</param>
      /// <param name="targetType">Тип данных привязки.</param>
      /// <param name="parameter">Параметр конвертера.</param>
      /// <param name="culture">Культура для использования в конвертере.</param>
      /// <returns>
      /// Преобразованное значение.
      /// </returns>
      public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
      {
         // Converts back to the source type. For example, 2.5m bound to an int becomes 2 (round
         // half to even).
         return System.Convert.ChangeType(value, targetType, culture);
      }
   }
}
