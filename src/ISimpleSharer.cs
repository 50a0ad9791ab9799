/*
 * Declares an asynchronous operation that shares one image handle.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    using System.Threading.Tasks;

    public interface ISimpleSharer
    {
        Task ShareImage(IImageHandle image);
    }
}
