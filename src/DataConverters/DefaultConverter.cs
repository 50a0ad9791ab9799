/*
 * Best-effort conversion. Null stays null, matching types pass through, strings come from ToString
 * and parseable text becomes int. Anything else comes back unchanged, so abc requested as int
 * stays the string abc.
 */
using System;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class DefaultConverter
    {
        public object TryConvert(Object value, Type targetType)
        {
            if (value == null) return null;
            if (targetType == value.GetType()) return value;

            if (targetType == typeof(String)) return value.ToString();

            int intValue;
            if (targetType == typeof(int) && int.TryParse(value.ToString(), out intValue)) return intValue;

            return value;
        }
    }
}
