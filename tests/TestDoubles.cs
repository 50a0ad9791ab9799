using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

// Logger.LogOutput is static: the tests must not run in parallel with each other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Microsoft.Research.VisionTools.Toolkit.Tests
{
    /// <summary>
    /// A logger output that keeps every entry it is given.
    /// </summary>
    public class RecordingLogger : ILoggerOutput
    {
        /// <summary>
        /// Keeps every argument but the extra info.
        /// </summary>
        public List<(LogLevel Level, Type Callee, string Message, string MemberName, string CallerPath, int LineNum)> Entries { get; } =
            new List<(LogLevel, Type, string, string, string, int)>();

        public void Log(LogLevel level, Type callee, string message, Dictionary<string, object> extraInfo, string memberName, string callerPath, int lineNum)
        {
            this.Entries.Add((level, callee, message, memberName, callerPath, lineNum));
        }

        /// <summary>
        /// Makes a new recorder the logger output, in place of any earlier one.
        /// </summary>
        public static RecordingLogger Install()
        {
            var recorder = new RecordingLogger();
            // Logger.LogOutput is static, so this replaces the output for every later entry in the
            // process.
            Logger.LogOutput = recorder;
            return recorder;
        }
    }

    /// <summary>
    /// Implements any interface the app hands in, recording each call and returning default values.
    /// </summary>
    public class CallRecorder : DispatchProxy
    {
        public List<(string Method, object[] Args)> Calls { get; } = new List<(string, object[])>();

        public static T Create<T>()
        {
            // The proxy returned derives from CallRecorder, so tests can cast it back to read
            // Calls.
            return DispatchProxy.Create<T, CallRecorder>();
        }

        protected override object Invoke(MethodInfo targetMethod, object[] args)
        {
            this.Calls.Add((targetMethod.Name, args));
            var returnType = targetMethod.ReturnType;
            // Value types get a boxed default so callers unboxing the result never meet null; void
            // and reference types get null.
            return returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
        }
    }
}
