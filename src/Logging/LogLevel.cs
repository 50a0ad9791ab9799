/*
 * Defines log severities as power-of-two bit flags, rising in severity.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;

    [Flags]
    public enum LogLevel
    {
        Diagnostic = 1,
        Information = 2,
        Warning = 4,
        Error = 8
    }
}
