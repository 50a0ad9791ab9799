/*
 * Thrown by the parser and the factory for bad binding text or names that cannot be resolved.
 */
using System;

namespace Microsoft.Research.VisionTools.Toolkit
{
    class BindingException : Exception
    {
        public BindingException(string message) : base(message)
        { }
    }
}
