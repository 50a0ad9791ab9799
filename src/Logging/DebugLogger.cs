/*
 * Writes each log entry to the debug output as one line. The line holds the level, the type and
 * member that logged, the message, any extra info, the caller's file name and line, and the
 * current managed thread id. Log is virtual so subclasses can change the output, and the static
 * helpers format the extra info and cut a path down to its file name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Common class for outputting logs to a destination logging mechanism
    /// </summary>
    public class DebugLogger : ILoggerOutput
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DebugLogger()
        {
        }

        /// <summary>
        /// A logger that outputs with <see cref="Debug.WriteLine(string)"/>
        /// </summary>
        /// <param name="level"></param>
        /// <param name="callee"></param>
        /// <param name="message"></param>
        public virtual void Log(LogLevel level, Type callee, string message, Dictionary<string, Object> extraInfo, string memberName, string callerPath, int lineNum)
        {
            Debug.WriteLine(
                "{0}: {1}::{2} - {3} {4} ({5}: line {6}). Thread: {7}",
                level,
                callee.Name,
                memberName, message,
                GetExtraInfoString(extraInfo),
                Path.GetFileName(callerPath),
                lineNum,
                Environment.CurrentManagedThreadId);
        }

        protected static string GetExtraInfoString(Dictionary<string, object> extraInfo)
        {
            // A null dictionary adds nothing to the line rather than empty braces.
            if (extraInfo == null)
            {
                return String.Empty;
            }

            var info = new StringBuilder("{");
            foreach (var pair in extraInfo)
            {
                // Each pair is written as {key,value}; e.g. a single entry with key "id" and value
                // 7 gives "{{id,7}}".
                info.AppendFormat("{{{0},{1}}}", pair.Key, pair.Value);
            }
            info.Append("}");
            return info.ToString();
        }

        public static string GetFileName(string path)
        {
            // Matches the last slash or backslash and everything after it; e.g. "a/b\c.cs" matches
            // "\c.cs", and the Substring skips the separator to give "c.cs". A path with no
            // separator is returned unchanged.
            var matchForFileName = Regex.Match(path, @"[/\\][^/\\]*$");
            if (matchForFileName.Success)
            {
                path = path.Substring(matchForFileName.Index + 1);
            }
            return path;
        }
    }
}
