/*
 * Declares asynchronous storage operations: create, check, delete and list directories, and open
 * files as streams for reading or for writing, where the caller chooses whether to append. Files
 * can also be deleted, checked and listed by search pattern.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    using System.Collections.Generic;
    using System.IO;
    using System.Threading.Tasks;

    /// <summary>
    /// Persistent storage class.
    /// </summary>
    public interface IPersistentStorage
    {
        Task CreateDirectory(string name);

        Task<bool> DirectoryExists(string name);

        Task DeleteDirectory(string name);

        Task<Stream> OpenFileForWrite(string filename, bool append);

        Task<Stream> OpenFileForRead(string filename);

        Task DeleteFile(string filename);

        Task<bool> FileExists(string filename);

        Task<IEnumerable<string>> GetDirectoryNames(string searchPattern);

        Task<IEnumerable<string>> GetFileNames(string searchPattern);
    }
}
