/*
 * Tests the text converters under the invariant culture, which the constructor sets and Dispose
 * restores. xUnit creates a fresh instance for each test and disposes it afterwards, so every test
 * here sees '.' as the decimal separator and leaves the culture as it found it.
 */
using System;
using System.Globalization;
using Xunit;

namespace Microsoft.Research.VisionTools.Toolkit.Tests
{
    public class ConverterTests : IDisposable
    {
        /// <summary>
        /// Captured before the constructor changes the culture, so Dispose can put it back.
        /// </summary>
        private readonly CultureInfo culture = CultureInfo.CurrentCulture;

        public ConverterTests()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            CultureInfo.CurrentCulture = this.culture;
        }

        [Fact]
        public void ByteSizeConverter_WritesTheLargestFittingUnit()
        {
            var converter = new ByteSizeConverter();

            // With 1024 bytes per KB, 1536 bytes is 1.5 KB; 3 × 1024 × 1024 bytes is 3 MB, written
            // without decimals because the value is whole.
            Assert.Equal("500 bytes", converter.Convert(500));
            Assert.Equal("1.5 KB", converter.Convert(1536));
            Assert.Equal("3 MB", converter.Convert(3 * 1024 * 1024));
        }

        [Fact]
        public void TimeToApproximateEstimateConverter_RoundsToAnEstimate()
        {
            var converter = new TimeToApproximateEstimateConverter();

            // 30 seconds is under a minute, 11 minutes is given as about 10, 3.2 hours as about 3,
            // 30 hours as over a day, and 20 days as a very long time.
            Assert.Equal("Less than a minute", converter.ConvertToApproximateString(TimeSpan.FromSeconds(30)));
            Assert.Equal("About 10 minutes", converter.ConvertToApproximateString(TimeSpan.FromMinutes(11)));
            Assert.Equal("About 3 hours", converter.ConvertToApproximateString(TimeSpan.FromHours(3.2)));
            Assert.Equal("Over a day", converter.ConvertToApproximateString(TimeSpan.FromHours(30)));
            Assert.Equal("A very long time", converter.ConvertToApproximateString(TimeSpan.FromDays(20)));
        }

        [Fact]
        public void TimeToTextConverter_WritesAndParsesSecondsMinutesAndHours()
        {
            var converter = new TimeToTextConverter();
            // The arguments are days, hours, minutes, seconds and milliseconds, giving 5.25 s, 3
            // min 5.25 s and 2 h 3 min 5.25 s.
            var seconds = new TimeSpan(0, 0, 0, 5, 250);
            var minutes = new TimeSpan(0, 0, 3, 5, 250);
            var hours = new TimeSpan(0, 2, 3, 5, 250);

            // Leading zero units are left out, so the text grows from s.fff to mm:ss.fff to
            // hh:mm:ss.fff, and ToTimeSpan reads each form back to the same span.
            Assert.Equal("5.250", converter.ToText(seconds));
            Assert.Equal("03:05.250", converter.ToText(minutes));
            Assert.Equal("02:03:05.250", converter.ToText(hours));
            Assert.Equal(seconds, converter.ToTimeSpan("5.250"));
            Assert.Equal(minutes, converter.ToTimeSpan("03:05.250"));
            Assert.Equal(hours, converter.ToTimeSpan("02:03:05.250"));
        }

        [Fact]
        public void TimeToTextConverter_GivesNullForEmptyOrUnmatchedText()
        {
            var converter = new TimeToTextConverter();

            // Empty text and text matching no form give null rather than throwing.
            Assert.Null(converter.ToTimeSpan(""));
            Assert.Null(converter.ToTimeSpan("five seconds"));
        }

        [Fact]
        public void VisibilityConverter_ShowsTheValueInvertedByTheParameter()
        {
            var converter = new VisibilityConverter();

            // The parameter inverts the value, and either one may be a bool or a string such as
            // "True" or "False".
            Assert.True(converter.ShouldBeVisible(true, null));
            Assert.False(converter.ShouldBeVisible(true, "True"));
            Assert.True(converter.ShouldBeVisible("False", true));
        }

        [Fact]
        public void BooleanConverter_GivesTheDefaultAndWarnsForAValueThatDoesNotConvert()
        {
            var log = RecordingLogger.Install();

            // A value that does not convert gives the default (true for visibility, the passed
            // false for TryConvert), and each such value logs one Warning.
            Assert.True(new VisibilityConverter().ShouldBeVisible("maybe", null));
            Assert.False(new BooleanConverter().TryConvert(new object(), false));
            Assert.All(log.Entries, e => Assert.Equal(LogLevel.Warning, e.Level));
            Assert.Equal(2, log.Entries.Count);
        }
    }
}
