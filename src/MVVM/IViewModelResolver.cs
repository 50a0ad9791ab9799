namespace Microsoft.Research.VisionTools.Toolkit
{
    using System;

    /// <summary>
    /// Interface for constructing the viewmodel associated with a view.
    /// </summary>
    public interface IViewModelResolver
    {
        /// <summary>
        /// Registers a (view, viewmodel) pair.
        /// </summary>
        /// <param name="view">The type of the view.</param>
        /// <param name="viewModel">The type of the view's view model.</param>
        void Register(Type view, Type viewModel);

        /// <summary>
        /// Registers a (view, viewmodel) pair.
        /// </summary>
        /// <param name="view">The type of the view.</param>
        /// <param name="viewModel">The type of the view's viewmodel.</param>
        /// <param name="isSingleton">Should the viewmodel be treated as a singleton.</param>
        void Register(Type view, Type viewModel, bool isSingleton);

        /// <summary>
        /// Instantiates or retrieves viewmodel for a view.
        /// </summary>
        /// <param name="view">The type of the view to retrieve a viewmodel for.</param>
        /// <returns>The instantiating viewmodel, or singleton if the viewmodel has been marked as such.</returns>
        object Resolve(Type view);
    }
}
