namespace Microsoft.Research.VisionTools.Toolkit
{
    using System.Threading.Tasks;

    /// <summary>
    /// Defines an interface for a class that provides a link to a Camera's saved library.
    /// </summary>
    public interface ICameraRoll
    {
        /// <summary>
        /// Saves the image to device's camera roll.
        /// </summary>
        /// <param name="image">The image that should be saved.</param>
        /// <returns>Represents the async operation.</returns>
        Task SaveToCameraRoll(IImageHandle image);

        /// <summary>
        /// Saves the image to device's camera roll.
        /// </summary>
        /// <param name="image">The image that should be saved.</param>
        /// <param name="name">The name with which the image should be saved.</param>
        /// <returns>Represents the async operation.</returns>
        Task SaveToCameraRoll(IImageHandle image, string name);
    }
}
