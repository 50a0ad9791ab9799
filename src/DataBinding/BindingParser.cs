/*
 * Parses binding strings of the form {Binding Name=Value, ...} into a BindingExpression. The text
 * inside is split on commas and each argument on its first equals sign. Names are matched,
 * ignoring case, to Source, Target, Mode and DataContext, and a DataContext value is parsed again
 * as {Kind Source=Name}. Malformed input raises BindingException, while IsBinding only reports
 * whether the outer prefix and suffix are present.
 */
using System;
using System.Globalization;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class BindingParser
    {

        public BindingExpression Parse(string bindingString)
        {
            return ParseBindingString(bindingString);
        }

        public bool IsBinding(string bindingString)
        {
            var arguments = ExtractBindingArguments(bindingString);

            return arguments != null;
        }

        private static BindingExpression ParseBindingString(string bindingString)
        {
            var arguments = ExtractBindingArguments(bindingString);
            if (arguments == null)
            {
                throw new BindingException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Binding string must be of the format '{{Binding ... }}'. Actual value was '{0}'.",
                        bindingString));
            }

            return BuildBindingFromArguments(arguments);
        }

        /// <summary>
        /// Returns null unless the string starts with {Binding and ends with }, both checked
        /// ignoring case. Otherwise the prefix and the last character are cut off and the rest is
        /// trimmed. For example, {Binding Source=Name} yields Source=Name, and {Binding} yields an
        /// empty string, which leaves every property of the expression at its default.
        /// </summary>
        private static string ExtractBindingArguments(string bindingString)
        {
            const string bindingPrefix = "{Binding";
            const string bindingSuffix = "}";

            if (bindingString.StartsWith(bindingPrefix, StringComparison.OrdinalIgnoreCase)
                && bindingString.EndsWith(bindingSuffix, StringComparison.OrdinalIgnoreCase))
                return bindingString.Substring(bindingPrefix.Length, bindingString.Length - bindingPrefix.Length - 1).Trim();
            else return null;
        }

        private static BindingExpression BuildBindingFromArguments(string arguments)
        {
            var expression = new BindingExpression();

            // The split on commas ignores braces, so a comma inside a DataContext value also ends
            // that argument. Empty pieces between commas are dropped.
            var bindingArguments = arguments.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            foreach (var bindingArgument in bindingArguments)
            {
                // Splitting into at most two pieces keeps any later equals signs in the value.
                // Empty pieces are dropped, so Source= or =Name leaves one segment and is
                // rejected.
                var segments = bindingArgument.Split(new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (segments.Length != 2)
                    throw new BindingException(
                        string.Format(
                        CultureInfo.InvariantCulture,
                        "Binding argument must be of format Property=Value. Actual value was '{0}'.",
                        bindingArgument));

                ParseBindingArgument(expression, segments[0].Trim(), segments[1].Trim());
            }

            return expression;
        }

        private static void ParseBindingArgument(BindingExpression expression, string argName, string argValue)
        {
            
            // Names are lower-cased before matching, so SOURCE and source are the same. A repeated
            // name overwrites the earlier value.
            switch (argName.ToLower())
            {
                case "source":
                    expression.Source = argValue;
                    break;
                case "target":
                    expression.Target = argValue;
                    break;
                case "mode":
                    expression.Mode = ParseBindingMode(argValue);
                    break;
                case "datacontext":
                    expression.DataContext = ParseObjectExpression(argValue);
                    break;
                case "converter":
                    break;
                default:
                    Logger.Warning<BindingParser>(string.Format(
                        CultureInfo.InvariantCulture,
                        "Unknown binding argument '{0}'.", argName));
                    break;
            }
        }

        private static BindingMode ParseBindingMode(string argValue)
        {
            BindingMode mode;
            // Without the ignore-case flag, Enum.TryParse matches mode names exactly as cased, and
            // it also accepts numeric strings.
            if (Enum.TryParse<BindingMode>(argValue, out mode))
            {
                return mode;
            }
            throw new BindingException(
                string.Format(
                CultureInfo.InvariantCulture,
                "Binding mode not recognized. Value was {0}.",
                argValue));
        }

        private static ObjectExpression ParseObjectExpression(string argValue)
        {
            var expression = new ObjectExpression();

            // A DataContext value must be wrapped in braces, for example {ViewModel
            // Source=Camera}.
            if (!argValue.StartsWith("{") || !argValue.EndsWith("}"))
            {
                throw new BindingException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Unrecognized argument: {0}.", argValue));
            }

            var expressionString = argValue.Substring(1, argValue.Length - 2);
            // Splitting at the first space separates the kind from its arguments, here ViewModel
            // and Source=Camera. An empty {} leaves no parts and is rejected.
            var expressionParts = expressionString.Split(new char[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (expressionParts.Length == 0)
            {
                throw new BindingException("Empty argument expression");
            }
            var expressionType = expressionParts[0];

            ObjectExpressionKind kind;
            // The kind must match an ObjectExpressionKind member exactly as cased.
            if (!Enum.TryParse(expressionType, out kind))
            {
                throw new BindingException(
                    string.Format(
                        CultureInfo.InvariantCulture,
                        "Unrecognized sub argument type. Value was '{0}'.", expressionType));
            }
            expression.ExpressionKind = kind;

            if (expressionParts.Length > 1)
            {
                var subArguments = expressionParts[1].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var argument in subArguments)
                {
                    var segments = argument.Split(new char[] { '=' }, 2, StringSplitOptions.RemoveEmptyEntries);
                    if (segments.Length != 2)
                        throw new BindingException(
                            string.Format(
                            CultureInfo.InvariantCulture,
                            "Binding argument must be of format Property=Value. Actual value was '{0}'.",
                            argument));

                    // Only source is recognized among sub-arguments, and any other name is ignored
                    // with no warning.
                    switch (segments[0].Trim().ToLower())
                    {
                        case "source":
                            expression.Source = segments[1].Trim();
                            break;
                    }
                }
            }

            return expression;
        }
    }
}
