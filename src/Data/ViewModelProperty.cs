using System;
using System.ComponentModel;
using System.Reflection;

namespace Microsoft.Research.VisionTools.Toolkit
{
    /// <summary>
    /// Provides a bindable property to UI binding which notifies changes on value updates in the associated view model. ViewModel must implement INotifyPropertyChanged.
    /// </summary>
    public class ViewModelProperty : BindableProperty
    {
        /// <summary>
        /// Initializes a new instance of the ViewModelProperty class.
        /// </summary>
        /// <param name="propertyInfo">The PropertyInfo for the bound value.</param>
        /// <param name="notifiableInstance">The bound object to which the captured PropertyInfo value belongs.</param>
        public ViewModelProperty(PropertyInfo propertyInfo, INotifyPropertyChanged notifiableInstance)
            : base(propertyInfo, notifiableInstance)
        {
            this.notifiableInstance = notifiableInstance;
            // This subscription keeps this object reachable for as long as notifiableInstance is.
            this.notifiableInstance.PropertyChanged += Instance_PropertyChanged;
        }

        ~ViewModelProperty()
        {
            notifiableInstance.PropertyChanged -= Instance_PropertyChanged;
        }

        /// <summary>
        /// Sets the value stored in the bound ViewModel.
        /// </summary>
        /// <param name="value">The new Value.</param>
        public override sealed void SetValue(object value)
        {
            // The flag suppresses the PropertyChanged echo the view model raises while
            // base.SetValue writes, so the UI is not notified of its own change.
            propertyUpdating = true;
            base.SetValue(value);
            propertyUpdating = false;
        }

        //ViewModel value is being updating and needs to notify the UI
        private void Instance_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A null or whitespace name means all properties changed, so it also triggers a
            // refresh of this binding.
            if (e.PropertyName == property.Name || String.IsNullOrWhiteSpace(e.PropertyName))
            {
                if (!propertyUpdating)
                    RaisePropertyChanged();
            }
        }

        private INotifyPropertyChanged notifiableInstance;
        private Boolean propertyUpdating;
    }
}
