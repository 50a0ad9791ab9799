namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    /// Interface for managing user interface functions.
    /// </summary>
    public interface IUserInterface
    {
        /// <summary>
        /// Gets the string with the specified stringId from the string table.
        /// </summary>
        /// <param name="stringId">A string identifier.</param>
        /// <returns>The string in the string table that has the specified identifier.</returns>
        string GetLocalizedString(string stringId);

        /// <summary>
        /// Runs on the UI thread.
        /// </summary>
        /// <param name="a">The method to run.</param>
        /// <returns>Represents the async operation.</returns>
        Task RunOnUIThread(Action a);

        /// <summary>
        /// Displays the given message.
        /// </summary>
        /// <param name="title">The title of the dialog box that is displayed on the message box.</param>
        /// <param name="message">The text within the dialog box.</param>
        /// <returns>Represents the async operation.</returns>
        Task ShowMessage(string title, string message);

        /// <summary>
        /// Displays the given message, and returns OK or Cancel.
        /// </summary>
        /// <param name="title">The title of the dialog box that is displayed on the message box.</param>
        /// <param name="message">The text within the dialog box.</param>
        /// <returns>
        /// An enumeration value that indicates which button the user pressed in the message box.
        /// It can be one of the members of MessageBoxResult: OK or Cancel.
        /// </returns>
        Task<bool> ShowConfirmMessage(string title, string message);

        /// <summary>
        /// Gets device standard properties.
        /// </summary>
        /// <returns>The standard properties for the physical device.</returns>
        DeviceProperties GetPhysicalDeviceProperties();
    }
}
