/*
 * Formats TimeSpans as text and parses such text back, using the current culture's time and
 * decimal separators. The constructor builds one regex in which the hours, minutes, seconds and
 * fraction parts are all optional. ToTimeSpan reads its named groups, and ToText picks a layout by
 * the largest nonzero part among hours and minutes.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class TimeToTextConverter
    {
        private Regex timeSpanRegex;
        private string timeSeparator;

        public TimeToTextConverter()
        {
            // The "%:" custom format yields only the culture's time separator; escaping makes it
            // match literally inside the pattern.
            this.timeSeparator = Regex.Escape(DateTime.Now.ToString("%:", CultureInfo.CurrentCulture.DateTimeFormat));

            var decimalSeparator = Regex.Escape(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator); // culture-specific; '.' or ','

            // HH:MM:SS(.FFFFFFF); with all parts optional

            var timeSpanRegexString = String.Format(
                CultureInfo.InvariantCulture,
                @"^((?<hours>\d{{1,4}}){0})??((?<minutes>\d{{1,4}}){0})?(?<seconds>\d{{1,4}})?({1}(?<fraction>\d{{1,7}})?)?$", // invariant: this is generating .NET regex syntax
                timeSeparator, decimalSeparator
            );

            // Because the hours group is lazy, two parts such as 5:30 read as minutes and seconds;
            // a third part makes the regex backtrack and give the first part to hours.
            this.timeSpanRegex = new Regex(timeSpanRegexString);
        }

        public string ToText(TimeSpan time)
        {
            // Example: 1 h 2 min 3.45 s gives 01:02:03.450 with colon and dot separators.
            if (time.Hours > 0)
            {
                return String.Format(
                    CultureInfo.CurrentCulture, // time parts are culture specific
                    "{0:D2}{3}{1:D2}{3}{2:00.000}", // 00:00:00.000; leading hours, minutes zero
                    time.Hours, time.Minutes, time.Seconds + 0.001 * time.Milliseconds,
                    timeSeparator);
            }
            else if (time.Minutes > 0)
            {
                return String.Format(
                    CultureInfo.CurrentCulture, // time parts are culture specific
                    "{0:D2}{2}{1:00.000}", // 00:00.000; leading minutes zero
                    time.Minutes, time.Seconds + 0.001 * time.Milliseconds,
                    timeSeparator);
            }
            else
            {
                // Only one integer digit is forced here, so 3.007 s gives 3.007.
                return String.Format(
                    CultureInfo.CurrentCulture, // time parts are culture specific
                    "{0:0.000}", // 00.000
                    time.Seconds + 0.001 * time.Milliseconds
                );
            }
        }

        public TimeSpan? ToTimeSpan(String text)
        {
            // Null or empty text, and text that fails the pattern, return null.
            if (!string.IsNullOrEmpty(text))
            {
                var match = this.timeSpanRegex.Match(text);

                if (match.Success)
                {
                    var h = match.Groups["hours"].Success ? int.Parse(match.Groups["hours"].Value) : 0;
                    var m = match.Groups["minutes"].Success ? int.Parse(match.Groups["minutes"].Value) : 0;
                    var s = match.Groups["seconds"].Success ? int.Parse(match.Groups["seconds"].Value) : 0;

                    // DateTime ticks are 100ns; 10,000,000 = 1s

                    long ticks = 0;

                    if (match.Groups["fraction"].Success)
                    {
                        var capture = match.Groups["fraction"].Value;

                        // The fraction is right-padded to seven digits of 100 ns ticks, so "5"
                        // becomes 5,000,000 ticks, half a second.
                        ticks = int.Parse(capture);

                        for (int i = 0; i < (7 - capture.Length); ++i)
                        {
                            ticks *= 10;
                        }
                    }

                    // Example: 1:02:03.5 gives 3723 s times 10,000,000 plus 5,000,000 ticks.
                    ticks += ((h * 60 + m) * 60 + s) * TimeSpan.TicksPerSecond;

                    return new TimeSpan(ticks);
                }
            }

            return null;
        }
    }
}
