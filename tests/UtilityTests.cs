/*
 * Tests for the toolkit's small utilities. They cover parsing enum text, including flag names
 * joined by bars, and finding a public type by name in the assembly of a given type. They also
 * cover an awaitable mutex whose second acquirer waits until the first handle is disposed.
 */
using System;
using System.Threading.Tasks;
using Xunit;

namespace Microsoft.Research.VisionTools.Toolkit.Tests
{
    public class UtilityTests
    {
        [Fact]
        public void EnumParser_ParsesANameAndFlagsJoinedByBars()
        {
            var parser = new EnumParser();

            Assert.Equal(FlashMode.Auto, parser.Parse<FlashMode>("Auto"));
            // LogLevel values combine with a bitwise OR, so the two names parse to their union.
            Assert.Equal(LogLevel.Warning | LogLevel.Error, parser.Parse<LogLevel>("Warning|Error"));
        }

        [Fact]
        public void EnumParser_RefusesEmptyTextNonEnumsAndBarsWithoutFlags()
        {
            var parser = new EnumParser();

            Assert.Throws<ArgumentNullException>(() => parser.Parse<FlashMode>(""));
            Assert.Throws<ArgumentException>(() => parser.Parse<int>("1"));
            // Bars are accepted only for flags enums, so the test expects these two FlashMode
            // names joined by a bar to fail.
            Assert.ThrowsAny<Exception>(() => parser.Parse<FlashMode>("Auto|Enabled"));
        }

        [Fact]
        public void TypeSearcher_FindsAPublicTypeOfTheAssemblyByName()
        {
            // The searcher is given Command only to pick the assembly; Notifier is found there by
            // its simple name.
            Assert.Equal(typeof(Notifier), new TypeSearcher(typeof(Command)).FindType("Notifier"));
        }

        [Fact]
        public async Task AwaitableMutex_ASecondAcquirerWaitsForTheFirstToRelease()
        {
            var mutex = new AwaitableMutex();
            var first = await mutex.AquireMutexAsync();

            var second = mutex.AquireMutexAsync();
            // The first handle is still held, so the second acquisition stays pending; disposing
            // the first lets it complete.
            Assert.False(second.IsCompleted);

            first.Dispose();
            (await second).Dispose();
        }
    }
}
