/*
 * Lets callers run a possibly null command; Execute still checks CanExecute before running it.
 */
namespace Microsoft.Research.VisionTools.Toolkit
{
    public static class CommandExtensions
    {
        public static void ExecuteIfNotNull<T, U>(this CommandBase<T, U> command, U arg)
        {
            if (command != null)
            {
                command.Execute(arg);
            }
        }
    }
}
