/*
 * Sends log entries at or above a minimum level to an ITelemetryClient. Log copies the caller's
 * extra info and adds caller details under Logger_ keys. It then sends one event named by the
 * message, with every entry as a string property and double entries as metrics. Each Exception
 * value is then reported separately.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class TelemetryLogger : ILoggerOutput
    {
        private readonly ITelemetryClient client;
        private readonly LogLevel minLevel;

        /// <summary>
        /// A null client throws ArgumentNullException; the minimum level defaults to Information.
        /// </summary>
        public TelemetryLogger(ITelemetryClient telemetryClient, LogLevel minimumLogLevel = LogLevel.Information)
        {
            if (telemetryClient == null)
            {
                throw new ArgumentNullException("telemetryClient");
            }

            this.client = telemetryClient;
            this.minLevel = minimumLogLevel;
        }

        public void Log(LogLevel level, Type callee, string message, Dictionary<string, object> extraInfo, string memberName, string callerPath, int lineNum)
        {
            // Compares the underlying integers: with Information (2) as the minimum, Diagnostic
            // (1) is dropped, while a combined value such as Warning|Error (12) passes.
            if (level >= minLevel)
            {
                // Copying keeps the added Logger_ keys out of the caller's dictionary; a null
                // extraInfo starts an empty one.
                var info = extraInfo == null ? new Dictionary<string, object>() : new Dictionary<string, object>(extraInfo);

                info["Logger_LogLevel"] = level.ToString();
                // A null callee throws here.
                info["Logger_Class"] = callee.ToString();
                info["Logger_MemberName"] = memberName;
                info["Logger_CallerPath"] = DebugLogger.GetFileName(callerPath);
                info["Logger_LineNum"] = lineNum.ToString();

                // Only boxed doubles become metrics, prefixed with M_: Duration = 1.5 becomes
                // M_Duration = 1.5.
                var numbers = info.Where(p => p.Value is double).ToDictionary(p => string.Format("M_{0}", p.Key), p => (double)p.Value);
                var messageProperties = info.ToDictionary(p => p.Key, p => Convert.ToString(p.Value));

                this.client.Event(message, messageProperties, numbers);

                var exceptions = info.Where(p => p.Value is Exception).Select(p => (Exception)p.Value);

                // Exceptions are sent after the event, which also holds them as strings.
                foreach (var exception in exceptions)
                {
                    this.client.Exception(exception);
                }
            }
        }
    }
}
