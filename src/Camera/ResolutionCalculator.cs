/*
 * Picks the supported resolution that best fits a requested width and height. An exact match wins.
 * Otherwise the candidates shrink to those with the same aspect ratio, if there are any. Then a
 * walk in ascending shorter-edge order picks the one whose shorter edge is closest to the
 * requested shorter edge.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class ResolutionCalculator
    {
        public CameraResolution CalculateClosestResolution(IEnumerable<CameraResolution> resolutions, uint desiredWidth, uint desiredHeight)
        {
            this.LogCheckpoint();
            var desiredEdge = Math.Min(desiredWidth, desiredHeight);
            // OrderBy is deferred and stable, so this sequence is sorted again each time it is
            // enumerated below, and resolutions with equal shorter edges keep their input order.
            IEnumerable<CameraResolution> orderedResolutions = resolutions.OrderBy((s) => CalculateSmallestEdge(s));
            var perfectMatch = orderedResolutions.FirstOrDefault((p) => p.Width == desiredWidth && p.Height == desiredHeight);
            if (perfectMatch == null)
            {
                // Cross-multiplying tests ratio equality without division: for a 1280x720 request,
                // 960x540 qualifies because 960*720 and 540*1280 are both 691200.
                var ratioPreservingResolutions = orderedResolutions.Where((p) => p.Width * desiredHeight == p.Height * desiredWidth);
                if (ratioPreservingResolutions.Count() > 0)
                {
                    orderedResolutions = ratioPreservingResolutions;
                }
                // Each item below the target edge becomes the running choice, so an exhausted loop
                // returns the largest item.
                foreach (var item in orderedResolutions)
                {
                    if (CalculateSmallestEdge(item) >= desiredEdge)
                    {
                        if (perfectMatch == null)
                        {
                            perfectMatch = item;
                            break;
                        }
                        var previousEdgeOffPerfect = Math.Abs(CalculateSmallestEdge(perfectMatch) - desiredEdge);
                        var currentEdgeOffPerfect = Math.Abs(CalculateSmallestEdge(item) - desiredEdge);
                        // The first item at or above the target replaces the smaller running
                        // choice only when it is strictly closer, and ties keep the smaller one.
                        // With target edge 720, 960x540 is off by 180 and 1920x1080 by 360, so
                        // 960x540 is returned.
                        perfectMatch = previousEdgeOffPerfect > currentEdgeOffPerfect
                            ? item : perfectMatch;
                        break;
                    }
                    perfectMatch = item;
                }
            }
            this.LogDiagnostic(string.Format("Requested resolution of {0}x{1}, selected resolution of {2}x{3}",
                desiredWidth, desiredHeight, perfectMatch.Width, perfectMatch.Height));
            return perfectMatch;
        }

        private static double CalculateSmallestEdge(CameraResolution resolution)
        {
            return Math.Min(resolution.Width, resolution.Height);
        }
    }
}
