namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Defines a factory class that creates an ICamera instance.
    /// </summary>
    public interface ICameraFactory
    {
        /// <summary>
        /// The constraint limits T to ICamera or a type implementing it.
        /// </summary>
        T GetCamera<T>() where T : ICamera;
    }
}
