namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Defines an interface for converting values.
    /// </summary>
    public interface IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The original value.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">An optional parameter to the conversion.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>The converted value.</returns>
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);

        /// <summary>
        /// Converts a value back to the original type.
        /// </summary>
        /// <param name="value">The converted value.</param>
        /// <param name="targetType">The type to convert to (the original).</param>
        /// <param name="parameter">An optional parameter to the conversion.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>The original value.</returns>
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }
}
