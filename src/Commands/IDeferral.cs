namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Defines an interface for a deferral.
    /// </summary>
    public interface IDeferral
    {
        /// <summary>
        /// Completes the deferral action.
        /// </summary>
        void Complete();
    }
}
