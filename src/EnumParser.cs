namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Helper functions for parsing enum 
    /// </summary>
    public class EnumParser
    {
        /// <summary>
        /// Typed function that converts a string value into an enum.  The string can be
        /// a list or bitwise operators (using the '|' operator).
        /// </summary>
        /// <typeparam name="T">Enum type</typeparam>
        /// <param name="enumString">String to parse into an enum</param>
        /// <returns>String as an enum</returns>
        public T Parse<T>(string enumString) where T : struct
        {
            if (string.IsNullOrWhiteSpace(enumString))
            {
                // Null, empty and whitespace-only input all throw here.
                throw new ArgumentNullException("enumString");
            }
            if (!typeof(T).GetTypeInfo().IsEnum)
            {
                throw new ArgumentException("Type T must be an enum type", "T");
            }

            string[] args = enumString.Split('|');
            // A single name parses for any enum; only a '|' list needs the Flags attribute.
            if (args.Length > 1)
            {
                if (typeof(T).GetTypeInfo().GetCustomAttribute<FlagsAttribute>() == null)
                {
                    throw new Exception("Cannot parse a bitwise or for an enum that doesnt have the 'Flags' attribute");
                }
            }
            T result = (T)Enum.Parse(typeof(T), args[0]);
            for (int i = 1; i < args.Length; i++)
            {
                // Perform a bit-wise combination of the enum values and return the result.
                int first = Convert.ToInt32(result);
                int second = Convert.ToInt32(Enum.Parse(typeof(T), args[i]));
                result = (T)Enum.ToObject(typeof(T), first | second);
            }
            return result;
        }
    }
}
