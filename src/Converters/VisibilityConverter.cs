/*
 * Decides visibility from a value and an optional invert flag, both read through BooleanConverter.
 */
using System;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class VisibilityConverter
    {
        public Boolean ShouldBeVisible(Object value, Object parameter)
        {
            // A value that fails to convert counts as visible; a parameter that fails means no
            // inversion.
            Boolean boolValue = booleanConverter.TryConvert(value, true);
            Boolean invert = booleanConverter.TryConvert(parameter, false);
            return boolValue ^ invert; //XOR to determine if visibility should be flipped
        }

        private BooleanConverter booleanConverter = new BooleanConverter();
    }
}
