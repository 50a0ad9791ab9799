namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Specifies the flash setting for a camera.
    /// </summary>
    public enum FlashMode
    {
        /// <summary>
        /// Flash is enabled.
        /// </summary>
        Enabled,

        /// <summary>
        /// Flash is disabled.
        /// </summary>
        Disabled,

        /// <summary>
        /// Flash is set to automatically enable when needed.
        /// </summary>
        Auto,

        /// <summary>
        /// Flash is always on.
        /// </summary>
        Continuous
    }
}
