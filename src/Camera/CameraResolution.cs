/*
 * A width and height pair, set only in the constructor, which the resolution calculator compares
 * and returns.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    public class CameraResolution
    {
        public CameraResolution(uint width, uint height)
        {
            Width = width;
            Height = height;
        }
        public uint Width { get; private set; }
        public uint Height { get; private set; }
    }
}
