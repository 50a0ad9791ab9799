/*
 * Turns a parsed BindingExpression into a live Binding: the Target name is resolved on the target
 * object and the Source name on the data context. A name is tried first as a dotted,
 * case-insensitive property path, then as an event name. An empty source name binds the data
 * context object itself through an ObjectBindingAdaptor. An event is wrapped in an
 * EventBindingAdaptor whose ICommand property becomes the bindable, so the bound source value is
 * the command that runs when the event fires.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class BindingFactory
    {
        public Binding CreateBinding(BindingExpression bindingExpression, Object dataContext, Object target)
        {
            ValidateExpression(bindingExpression);

            var targetBindableProperty = GetBindable(bindingExpression.Target, target);
            var sourceBindableProperty = GetBindable(bindingExpression.Source, dataContext);
            // No converter is passed, so the Binding uses its default converter, and the mode
            // comes from the expression.
            return new Binding(sourceBindableProperty, targetBindableProperty, mode: bindingExpression.Mode);
        }

        /// <summary>
        /// Objects that implement INotifyPropertyChanged get a ViewModelProperty wrapper instead of
        /// the plain one. The method is virtual so that subclasses can pick other wrappers.
        /// </summary>
        protected virtual BindableProperty BuildBindableProperty(PropertyInfo property, Object sourceObject)
        {
            if (sourceObject is INotifyPropertyChanged)
            {
                return new ViewModelProperty(property, (INotifyPropertyChanged)sourceObject);
            }
            else
            {
                return new BindableProperty(property, sourceObject);
            }
        }

        private BindableProperty GetBindable(string propertyName, Object sourceObject)
        {
            if (string.IsNullOrWhiteSpace(propertyName))
            {
                return BuildObjectBindingAdaptor(sourceObject);
            }

            var foundProperty = TryFindProperty(propertyName, sourceObject);
            if (foundProperty != null) return foundProperty;

            Type type = sourceObject.GetType();
            var events = type.GetRuntimeEvents();
            foreach (var eventInfo in events)
            {
                // The first event whose name matches, ignoring case, is used. Properties are tried
                // before events, so if a property and an event share a name, the property wins.
                if (eventInfo.Name.ToLower() == propertyName.ToLower())
                {
                    return BuildEventBindingAdaptor(eventInfo, sourceObject);
                }
            }
            throw new BindingException(string.Format(CultureInfo.InvariantCulture, "Could not find a property named '{0}' on object of type {1}.", propertyName, sourceObject.GetType().Name));
        }

        /// <summary>
        /// Walks a dotted path such as Camera.Resolution. Each leading segment's value is read
        /// once, here, and becomes the object searched for the next segment, so the binding
        /// attaches to whatever object the path reached at this moment. Returns null when a segment
        /// is not found.
        /// </summary>
        private BindableProperty TryFindProperty(string propertyName, Object sourceObject)
        {
            var names = propertyName.Split(new char[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < names.Length; ++i)
            {
                var name = names[i];
                Type type = sourceObject.GetType();
                var properties = type.GetRuntimeProperties();
                bool foundProperty = false;
                foreach (var property in properties)
                {
                    if (property.Name.ToLower() == name.ToLower())
                    {
                        if (i == names.Length - 1)
                        {
                            return BuildBindableProperty(property, sourceObject);
                        }
                        else
                        {
                            sourceObject = property.GetValue(sourceObject);
                            foundProperty = true;
                            break;
                        }
                    }
                }
                if (!foundProperty)
                {
                    return null;
                }
            }

            // Reached only when the path has no non-empty segments, such as a name made only of
            // dots.
            return null;
        }

        private BindableProperty BuildObjectBindingAdaptor(Object sourceObject)
        {
            var binding = new ObjectBindingAdaptor(sourceObject);

            return new BindableProperty(binding.BindingTargetProperty, binding);
        }

        private BindableProperty BuildEventBindingAdaptor(EventInfo e, Object sourceObject)
        {
            var eventExecutor = new EventBindingAdaptor(e, sourceObject);

            return new BindableProperty(eventExecutor.BindingTargetInfo, eventExecutor);
        }

        private void ValidateExpression(BindingExpression expression)
        {
            if (String.IsNullOrWhiteSpace(expression.Target))
            {
                throw new ArgumentException("Argument 'Target' is required by binding");
            }
        }
    }
}
