/*
 * Converts objects to booleans, returning the given default and logging a warning when conversion
 * throws.
 */
using System;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class BooleanConverter
    {
        public Boolean TryConvert(Object objectToConvert, Boolean defaultValue)
        {
            Boolean ret = defaultValue;
            try
            {
                // Null gives false, not the default, because Convert.ToBoolean returns false for
                // null without throwing.
                ret = Convert.ToBoolean(objectToConvert);
            }
            catch (Exception)
            {
                this.LogWarning(String.Format("Unable to convert {0} to a boolean value. Defaulting to {1}", objectToConvert, defaultValue));
            }

            return ret;
        }
    }
}
