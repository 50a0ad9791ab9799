namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Defines the rear camera of a device.
    /// </summary>
    public interface IRearCamera : ICamera
    {
    }
}
