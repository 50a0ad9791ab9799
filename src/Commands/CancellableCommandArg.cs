/*
 * A settable flag that callers can set to mark an operation as canceled.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    public class CancellableCommandArg
    {
        public bool Canceled { get; set; }
    }
}
