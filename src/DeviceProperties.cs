/*
 * Holds the screen width and height passed to the constructor; both are read-only from outside the
 * class.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    public class DeviceProperties
    {
        public DeviceProperties(double screenWidth, double screenHeight)
        {
            this.ScreenWidth = screenWidth;
            this.ScreenHeight = screenHeight;
        }

        public double ScreenWidth { get; private set; }
        public double ScreenHeight { get; private set; }
    }
}
