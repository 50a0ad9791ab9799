namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;

    /// <summary>
    /// Defines a set of functions for view navigation.
    /// </summary>
    public interface INavigation
    {
        /// <summary>
        /// Navigates to the specified view.
        /// </summary>
        /// <param name="viewType">The type of the view to navigate to.</param>
        /// <param name="args">List of navigation arguments.</param>
        void Navigate(Type viewType, params object[] args);

        /// <summary>
        /// Navigates to the specified view.
        /// </summary>
        /// <param name="viewName">The name of the view to navigate to.</param>
        /// <param name="args">List of navigation arguments.</param>
        void Navigate(string viewName, params object[] args);

        /// <summary>
        /// Gets the command used to go back.
        /// </summary>
        Command GoBackCommand { get; }

        /// <summary>
        /// Goes back one item.
        /// </summary>
        void GoBack();

        /// <summary>
        /// Goes back a number of items.
        /// </summary>
        /// <param name="numberOfPages">The number of items to go back.</param>
        void GoBack(int numberOfPages);

        /// <summary>
        /// Checks if the previous view can be navigated to.
        /// </summary>
        /// <returns>Whether the previous view can be navigated to.</returns>
        bool CanGoBack();
    }
}
