using TALBERO.Data;
using System;
using System.Collections.Generic;
using System.Windows.Data;
using System.Windows.Media;

namespace TALBERO.Data.Converters
{
    [ValueConversion(typeof(Object), typeof(ImageSource))]
    public class DataDomainToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (this.Images == null || value == null)
                return null;

            ImageSource res = null;

            // considering special conversion case for channels, corresponding to
            // channel types:
            // all 2D channel types are converted to channel2D image;
            // all other channel types and curves are converted to curve image

            if (value is int) // this is channel type case
            {
                // Channel type values above 1 map to the 2D channel image, and all others map to
                // the curve image.
                if ((int)value > 1)
                {
                    // A throwaway instance is created only to obtain its type. If no image is
                    // found, the code falls through to the later checks.
                    if (this.Images.TryGetValue(new Channel2D().GetType(), out res)) return res;
                }
                else
                {
                    if (this.Images.TryGetValue(new Curve().GetType(), out res)) return res;
                }
            }
            else if (value is bool) // this is channel2D channel kind case
            {
                if ((bool)value)
                {
                    if (this.Images.TryGetValue(new Channel2D().GetType(), out res)) return res;
                }
                else
                {
                    if (this.Images.TryGetValue(new Curve().GetType(), out res)) return res;
                }
            }

            if (value is CanalKind) // this is channel kind case
                if (this.Images.TryGetValue(value.GetType(), out res)) return res;

            Channel canal = value as Channel;
            // A channel whose kind has an image uses that image ahead of the image for the
            // channel's own type.
            if (canal != null && canal.Kind != null) // this is a direct channel kind case
                if (this.Images.TryGetValue(canal.Kind.GetType(), out res)) return res;

            // this is a normal conversion
            if (this.Images.TryGetValue(value.GetType(), out res)) return res;

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Left null, the converter returns null for every value.
        /// </summary>
        public TypeToImageSourceDictionary Images { get; set; }
    }

    public class TypeToImageSourceDictionary : Dictionary<Type, ImageSource>
    {

    }
}
