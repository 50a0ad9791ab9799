namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Enumerates the available hardware input buttons.
    /// </summary>
    public enum HardwareButton
    {
        /// <summary>
        /// A physical camera button on the device.
        /// </summary>
        CameraButton,

        /// <summary>
        /// Pressing the camera button half way.
        /// </summary>
        CameraButtonHalfPress,

        /// <summary>
        /// Releasing the camera button.
        /// </summary>
        CameraButtonRelease
    }
}
