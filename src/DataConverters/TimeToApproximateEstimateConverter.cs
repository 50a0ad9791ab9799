/*
 * Maps a duration to a rough phrase by testing bands from shortest to longest, so each duration
 * gets the first band it stays under. The minute bands end halfway between the quoted values, so 8
 * minutes reads About 10 minutes.
 */
using System;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class TimeToApproximateEstimateConverter
    {
        public string ConvertToApproximateString(TimeSpan time)
        {
            // Zero and negative spans also land here.
            if (time.TotalMinutes < 1)
            {
                return "Less than a minute";
            }
            else if (time.TotalMinutes < 5)
            {
                return "Less than 5 minutes";
            }
            else if (time.TotalMinutes < 7.5)
            {
                return "About 5 minutes";
            }
            else if (time.TotalMinutes < 12.5)
            {
                return "About 10 minutes";
            }
            else if (time.TotalMinutes < 22.5)
            {
                return "About 15 minutes";
            }
            else if (time.TotalMinutes < 37.5)
            {
                return "About 30 minutes";
            }
            else if (time.TotalMinutes < 52.5)
            {
                return "About 45 minutes";
            }
            else if (time.TotalHours < 1)
            {
                return "Less than an hour";
            }
            else if (time.TotalHours <= 1.5)
            {
                return "About an hour";
            }
            else if (time.TotalHours <= 24)
            {
                // Math.Round rounds halves to even by default, so 2.5 hours reads About 2 hours
                // and 3.5 hours reads About 4 hours. Because this bound uses <=, exactly 24 hours
                // still reads About 24 hours.
                return string.Format("About {0} hours", Math.Round(time.TotalHours));
            }
            else if (time.TotalHours <= 36)
            {
                return "Over a day";
            }
            else if (time.TotalDays < 7)
            {
                return "Several days";
            }
            else if (time.TotalDays < 14)
            {
                return "Over a week";
            }
            else
            {
                return "A very long time";
            }
        }
    }
}
