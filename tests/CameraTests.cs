/*
 * Checks ResolutionCalculator.CalculateClosestResolution against a fixed list of two 4:3 and two
 * 16:9 resolutions, which Closest passes along with the wanted size.
 */
using System.Collections.Generic;
using Xunit;

namespace Microsoft.Research.VisionTools.Toolkit.Tests
{
    public class CameraTests
    {
        private static readonly List<CameraResolution> Resolutions = new List<CameraResolution>
        {
            new CameraResolution(2048, 1536),
            new CameraResolution(640, 480),
            new CameraResolution(1920, 1080),
            new CameraResolution(1280, 720),
        };

        private static CameraResolution Closest(uint width, uint height)
        {
            return new ResolutionCalculator().CalculateClosestResolution(Resolutions, width, height);
        }

        [Fact]
        public void ResolutionCalculator_ChoosesAnExactMatch()
        {
            Assert.Same(Resolutions[3], Closest(1280, 720));
        }

        [Fact]
        public void ResolutionCalculator_PrefersTheSameAspectRatioThenTheClosestSmallestEdge()
        {
            // 1024x768 is 4:3, like 2048x1536 and 640x480; its smallest edge 768 is 288 from 480
            // and 768 from 1536, so 640x480 wins.
            Assert.Same(Resolutions[1], Closest(1024, 768));
            // 2000x1125 is 16:9; its smallest edge 1125 is 45 from 1080 and 405 from 720.
            Assert.Same(Resolutions[2], Closest(2000, 1125));
            // 1000x1000 matches no ratio, so all four entries compete; smallest edges 1536, 480,
            // 1080 and 720 lie 536, 520, 80 and 280 away, and 1920x1080 wins.
            Assert.Same(Resolutions[2], Closest(1000, 1000));
        }
    }
}
