/*
 * Declares the single method that receives a log entry, with its caller's member, file and line.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;
    using System.Collections.Generic;

    public interface ILoggerOutput
    {
        void Log(LogLevel level, Type callee, string message, Dictionary<string, object> extraInfo, string memberName, string callerPath, int lineNum);
    }
}
