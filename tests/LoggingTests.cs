/*
 * Tests the logging pipeline. Logger holds a static LogOutput that extensions such as LogInfo and
 * LogError write to, and each entry carries the level, the calling type, the message, optional
 * extra information and the caller's member, file and line. The other tests check loggers that can
 * serve as that output: DebugLogger writes one formatted line, AggregateLogger fans out to several
 * loggers, and TelemetryLogger turns entries into telemetry calls. Because LogOutput is static,
 * these tests replace it and read what the newest output recorded.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace Microsoft.Research.VisionTools.Toolkit.Tests
{
    public class LoggingTests
    {
        [Fact]
        public void Logger_SetsItsOutputOnceAndPassesEachEntryOn()
        {
            // Clearing LogOutput lets the first Logger constructed here set it.
            Logger.LogOutput = null;
            var log = new RecordingLogger();
            new Logger(log);
            // A second Logger does not replace the output; it leaves an Error entry in it, which
            // is why the info entry sits at index 1.
            new Logger(new RecordingLogger());

            this.LogInfo("hello");
            // The generic form takes the calling type as a type argument instead of an instance.
            Logger.Info<LoggingTests>("typed");

            Assert.Same(log, Logger.LogOutput);
            Assert.Equal(LogLevel.Error, log.Entries[0].Level);
            var entry = log.Entries[1];
            // Callee is the type of the object the extension was called on, and MemberName,
            // CallerPath and LineNum describe the calling line.
            Assert.Equal((LogLevel.Information, typeof(LoggingTests), "hello", "Logger_SetsItsOutputOnceAndPassesEachEntryOn"),
                (entry.Level, entry.Callee, entry.Message, entry.MemberName));
            Assert.EndsWith("LoggingTests.cs", entry.CallerPath);
            Assert.True(entry.LineNum > 0);
            Assert.Equal("typed", log.Entries[2].Message);
        }

        [Fact]
        public void LoggerExtensions_LogAtTheirOwnLevels()
        {
            var log = RecordingLogger.Install();

            // LogCheckpoint logs at Diagnostic with the message Checkpoint.
            this.LogCheckpoint();
            this.LogDiagnostic("d");
            this.LogWarning("w");
            this.LogError("e");

            Assert.Equal(new[] { LogLevel.Diagnostic, LogLevel.Diagnostic, LogLevel.Warning, LogLevel.Error }, log.Entries.Select(e => e.Level));
            Assert.Equal("Checkpoint", log.Entries[0].Message);
        }

        [Fact]
        public void DebugLogger_WritesOneLineThroughDebug()
        {
            var text = new StringWriter();
            var listener = new TextWriterTraceListener(text);
            // Captures the logger's output with a text listener on Trace.Listeners, and the
            // finally block removes it so later tests do not write into it.
            Trace.Listeners.Add(listener);
            try
            {
                new DebugLogger().Log(LogLevel.Warning, typeof(LoggingTests), "careful", new Dictionary<string, object> { { "k", 1 } }, "Member", "/a/b/File.cs", 7);
                listener.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            // The line holds the level, the type's short name, the member, the message, the extra
            // information as {{k,1}}, the file name without its folder and the line number; the
            // thread part is not checked.
            Assert.StartsWith("Warning: LoggingTests::Member - careful {{k,1}} (File.cs: line 7). Thread:", text.ToString());
        }

        [Fact]
        public void AggregateLogger_PassesEachEntryToEveryLoggerAndRefusesOthers()
        {
            var first = new RecordingLogger();
            var second = new RecordingLogger();

            // One entry reaches both loggers.
            new AggregateLogger(first, second).Log(LogLevel.Error, typeof(LoggingTests), "both", null, "m", "p", 1);

            Assert.Equal("both", Assert.Single(first.Entries).Message);
            Assert.Single(second.Entries);
            // An argument that is not a logger is refused with ArgumentException.
            Assert.Throws<ArgumentException>(() => new AggregateLogger(first, "not a logger"));
        }

        [Fact]
        public void TelemetryLogger_SendsEntriesAtOrAboveItsLevelAsEvents()
        {
            // CallRecorder.Create gives an ITelemetryClient whose calls are recorded by method
            // name and arguments; the cast through object reaches that record.
            var client = CallRecorder.Create<ITelemetryClient>();
            var calls = ((CallRecorder)(object)client).Calls;
            // With the threshold at Warning, the info entry below is dropped.
            Logger.LogOutput = new TelemetryLogger(client, LogLevel.Warning);
            var failure = new InvalidOperationException();

            this.LogInfo("quiet");
            this.LogError("failed", new Dictionary<string, object> { { "Seconds", 2.5 }, { "Failure", failure } });

            // The error becomes an Event named by its message. Its string properties hold the
            // level, class, member and caller path cut to the file name, and numeric extra
            // information goes into metrics under an M_ prefix. The exception value is also sent
            // through Exception.
            Assert.Equal(new[] { "Event", "Exception" }, calls.Select(c => c.Method));
            Assert.Equal("failed", calls[0].Args[0]);
            var properties = (IDictionary<string, string>)calls[0].Args[1];
            Assert.Equal("Error", properties["Logger_LogLevel"]);
            Assert.Equal(typeof(LoggingTests).ToString(), properties["Logger_Class"]);
            Assert.Equal("TelemetryLogger_SendsEntriesAtOrAboveItsLevelAsEvents", properties["Logger_MemberName"]);
            Assert.Equal("LoggingTests.cs", properties["Logger_CallerPath"]);
            Assert.Equal(2.5, Assert.Single((IDictionary<string, double>)calls[0].Args[2]).Value);
            Assert.True(((IDictionary<string, double>)calls[0].Args[2]).ContainsKey("M_Seconds"));
            Assert.Same(failure, calls[1].Args[0]);

            // A null value becomes an empty string, and Logger_LineNum is a key the logger also
            // writes. Logging the same dictionary twice leaves it with its 2 entries and sends two
            // more events, 4 calls in all.
            var extraInfo = new Dictionary<string, object> { { "Optional", null }, { "Logger_LineNum", "0" } };
            this.LogWarning("twice", extraInfo);
            this.LogWarning("twice", extraInfo);
            Assert.Equal(2, extraInfo.Count);
            Assert.Equal(4, calls.Count);
            Assert.Equal("", ((IDictionary<string, string>)calls[3].Args[1])["Optional"]);
        }

        [Fact]
        public void TelemetryLogger_NeedsAClient()
        {
            Assert.Throws<ArgumentNullException>(() => new TelemetryLogger(null));
        }
    }
}
