namespace Microsoft.Research.VisionTools.Toolkit
{
    using System.Threading.Tasks;

    /// <summary>
    /// Interface representing an image.
    /// </summary>
    public interface IImageHandle
    {
        /// <summary>
        /// Gets the width of the image.
        /// </summary>
        uint Width { get; }

        /// <summary>
        /// Gets the height of the image.
        /// </summary>
        uint Height { get; }

        /// <summary>
        /// Gets the image in as a jpeg byte-array.
        /// </summary>
        /// <returns>A jpeg byte-array of the image.</returns>
        Task<byte[]> GetAsJpeg();
    }
}
