using System;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// ViewModel base class
    /// </summary>
    public abstract class ViewModel : Notifier, INavigable
    {
        protected ViewModel(INavigation navigation, IUserInterface userInterface)
        {
            // Both services are required; a null for either throws ArgumentNullException naming
            // that parameter.
            if (navigation == null)
            {
                throw new ArgumentNullException("navigation");
            }
            this.Navigation = navigation;
            if (userInterface == null)
            {
                throw new ArgumentNullException("userInterface");
            }
            this.UserInterface = userInterface;
        }

        public INavigation Navigation { get; private set; }

        /// <summary>
        /// Only derived view models reach the user interface, while Navigation is readable from
        /// outside.
        /// </summary>
        protected IUserInterface UserInterface { get; private set; }

        /// <summary>
        /// Called Immediately after anything calls UI.Navigate. 
        /// May be called immediately before OnNavigated depending on the platform
        /// </summary>
        public virtual void OnNavigatedTo(object[] args) { }

        /// <summary>
        /// Virtual OnNavigatedFrom that has no effect.  
        ///
        /// Allows viewmodels to not override it and avoid bloated boilerplate code
        /// </summary>
        public virtual void OnNavigatedFrom() { }
    }
}
