namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Defines the front facing camera of a device.
    /// </summary>
    public interface IFrontFacingCamera : ICamera
    {
    }
}
