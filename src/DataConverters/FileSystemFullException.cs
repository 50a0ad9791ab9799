/*
 * An exception type that carries only a message and adds no members.
 */
using System;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class FileSystemFullException : Exception
    {
        public FileSystemFullException(string message)
            : base(message)
        {
        }
    }
}
