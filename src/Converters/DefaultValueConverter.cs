/*
 * Value converter whose two directions both delegate to one DefaultConverter, converting to the
 * requested target type and ignoring parameter and culture.
 */
using System;
using System.Globalization;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class DefaultValueConverter : IValueConverter
    {
        private DefaultConverter defaultConverter = new DefaultConverter();

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return defaultConverter.TryConvert(value, targetType);
        }

        /// <summary>
        /// Same call as Convert, so only targetType decides which way the value goes.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return defaultConverter.TryConvert(value, targetType);
        }
    }
}
