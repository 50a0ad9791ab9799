namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Provides access to the underlying logging mechanism that must be set in the PageManager
    /// This also defines portable functions to wrap logging calls that allow for different log levels
    /// for help with debug/fine logging.
    /// </summary>
    public class Logger
    {
        /// <summary>
        /// Shared by every Logger instance. While it is null, every logging call below is dropped
        /// without error.
        /// </summary>
        public static ILoggerOutput LogOutput { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public Logger(ILoggerOutput output)
        {
            // The first output set wins. Later constructors leave it unchanged and report the
            // attempt through that first output.
            if (LogOutput != null)
            {
                Logger.Error<Logger>("LogOutput has already been set");
                return;
            }

            // Passing null leaves logging off, and a later constructor can still set an output.
            LogOutput = output;
        }

        /// <summary>
        /// A logger that outputs with levels Diagnostic
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        public static void Checkpoint<T>(
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string callerPath = "",
            [CallerLineNumber] int lineNum = 0)
        {
            // Every Log call in this class passes its level, and no call filters by level, so any
            // filtering is up to the output. DebugLogger writes every level. Callers should not
            // pass the caller-info arguments, which the compiler fills in at the call site.
            if (LogOutput != null)
            {
                // Only the level, T and the caller's location vary. The message is always
                // "Checkpoint" with no extra info.
                LogOutput.Log(LogLevel.Diagnostic, typeof(T), "Checkpoint", null, memberName, callerPath, lineNum);
            }
        }

        /// <summary>
        /// A logger that outputs with levels Diagnostic
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        public static void Diagnostic<T>(
            string message,
            Dictionary<string, Object> extraInfo = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string callerPath = "",
            [CallerLineNumber] int lineNum = 0)
        {
            if (LogOutput != null)
            {
                LogOutput.Log(LogLevel.Diagnostic, typeof(T), message, extraInfo, memberName, callerPath, lineNum);
            }
        }

        /// <summary>
        /// A logger that outputs with levels Information
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        public static void Info<T>(
            string message,
            Dictionary<string, Object> extraInfo = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string callerPath = "",
            [CallerLineNumber] int lineNum = 0)
        {
            if (LogOutput != null)
            {
                LogOutput.Log(LogLevel.Information, typeof(T), message, extraInfo, memberName, callerPath, lineNum);
            }
        }

        /// <summary>
        /// A logger that outputs with levels Warning
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        public static void Warning<T>(
            string message,
            Dictionary<string, Object> extraInfo = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string callerPath = "",
            [CallerLineNumber] int lineNum = 0)
        {
            if (LogOutput != null)
            {
                LogOutput.Log(LogLevel.Warning, typeof(T), message, extraInfo, memberName, callerPath, lineNum);
            }
        }

        /// <summary>
        /// A logger that outputs with levels Error
        /// </summary>
        /// <param name="level"></param>
        /// <param name="message"></param>
        public static void Error<T>(
            string message,
            Dictionary<string, Object> extraInfo = null,
            [CallerMemberName] string memberName = "",
            [CallerFilePath] string callerPath = "",
            [CallerLineNumber] int lineNum = 0)
        {
            if (LogOutput != null)
            {
                LogOutput.Log(LogLevel.Error, typeof(T), message, extraInfo, memberName, callerPath, lineNum);
            }
        }
    }
}
