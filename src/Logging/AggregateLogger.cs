using System;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Common class for outputting logs to a destination logging mechanism
    /// </summary>
    public class AggregateLogger : ILoggerOutput
    {
        public System.Collections.Generic.List<ILoggerOutput> loggers;

        /// <summary>
        /// Any entry that is not an ILoggerOutput, null included, makes the constructor throw
        /// ArgumentException.
        /// </summary>
        public AggregateLogger(params object[] loggers)
        {
            this.loggers = new System.Collections.Generic.List<ILoggerOutput>();
            foreach (object loggerOutput in loggers)
            {
                if (loggerOutput is ILoggerOutput)
                {
                    this.loggers.Add((ILoggerOutput)loggerOutput);
                }
                else
                {
                    throw new System.ArgumentException("Argument must be of type ILoggerOutput");
                }
            }
        }

        /// <summary>
        /// Passes the log on to every aggregated logger
        /// </summary>
        /// <param name="level"></param>
        /// <param name="callee"></param>
        /// <param name="message"></param>
        public void Log(LogLevel level, Type callee, string message, System.Collections.Generic.Dictionary<string, Object> extraInfo, string memberName, string callerPath, int lineNum)
        {
            // Loggers are called in list order, and an exception from one stops the later ones
            // from receiving that entry.
            foreach (var logger in this.loggers)
            {
                logger.Log(level, callee, message, extraInfo, memberName, callerPath, lineNum);
            }
        }
    }

}
