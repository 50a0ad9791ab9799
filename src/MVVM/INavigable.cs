namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Defines an interface for a navigable object.
    /// </summary>
    public interface INavigable
    {
        /// <summary>
        /// Called when navigated to.
        /// </summary>
        /// <param name="args">List of navigation arguments.</param>
        void OnNavigatedTo(object[] args);

        /// <summary>
        /// Called when navigated from.
        /// </summary>
        void OnNavigatedFrom();
    }
}
