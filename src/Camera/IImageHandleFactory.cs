namespace Microsoft.Research.VisionTools.Toolkit
{
    using System.Threading.Tasks;

    /// <summary>
    /// Defines a factory that creates an IImageHandle instance.
    /// </summary>
    public interface IImageHandleFactory
    {
        /// <summary>
        /// Creates an image handle instance from a JPEG byte buffer
        /// </summary>
        /// <param name="data">JPEG data buffer.</param>
        /// <returns>The created image handle.</returns>
        Task<IImageHandle> CreateFromJpeg(byte[] data);
    }
}
