/*
 * Runs a bindable ICommand each time a given event fires on a source object. The constructor
 * subscribes at once. HandleEvent executes whatever command BindingTarget holds at that moment,
 * with a null parameter, and does nothing while none is set.
 */
using System;
using System.Reflection;
using System.Windows.Input;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class EventBindingAdaptor
    {
        private ICommand command;
        public ICommand BindingTarget
        {
            get { return command; }
            set { command = value; }
        }
        /// <summary>
        /// Gives back the reflected BindingTarget property, so a BindableProperty can write the
        /// command into this adaptor.
        /// </summary>
        public PropertyInfo BindingTargetInfo
        {
            get
            {
                return this.GetType().GetRuntimeProperty("BindingTarget");
            }
        }

        private EventInfo eventInfo;
        private Object sourceObject;

        public EventBindingAdaptor(EventInfo eventInfo, Object sourceObject)
        {
            if (eventInfo == null) throw new ArgumentNullException("eventInfo");
            this.eventInfo = eventInfo;
            if (sourceObject == null) throw new ArgumentNullException("sourceObject");
            this.sourceObject = sourceObject;
            CreateEventHandler();
        }

        private void CreateEventHandler()
        {
            // The handler is an EventHandler, so only events declared with that delegate type can
            // be attached through reflection.
            eventInfo.AddEventHandler(sourceObject, new EventHandler(HandleEvent));
        }

        public void HandleEvent(Object sender, EventArgs e)
        {
            if (command != null)
                command.Execute(null);
        }
    }
}
