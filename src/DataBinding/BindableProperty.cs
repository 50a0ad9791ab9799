/*
 * Pairs one reflected property with the object that owns it, so binding code can read it, write it
 * and learn its type. Construction rejects nulls and any property that is not among the instance's
 * runtime properties. SetValue writes through reflection and then raises ValueChanged, the event
 * Binding listens to.
 */
using System;
using System.Linq;
using System.Reflection;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class BindableProperty
    {
        protected PropertyInfo property;
        protected Object instance;

        public BindableProperty(PropertyInfo property, Object instance)
        {
            if (property == null) throw new ArgumentNullException("property");
            this.property = property;
            if (instance == null) throw new ArgumentNullException("instance");
            this.instance = instance;

            ValidatePropertyValue();
        }

        public Type Type
        {
            get { return property.PropertyType; }
        }

        /// <summary>
        /// Membership is tested by PropertyInfo equality against the runtime properties of the
        /// instance's actual type.
        /// </summary>
        private void ValidatePropertyValue()
        {
            var values = instance.GetType().GetRuntimeProperties();

            var valid = values.Contains(property);
            if(!valid)
            {
                throw new ArgumentException("Property must be a valid property on instance");
            }
        }

        public event EventHandler<EventArgs> ValueChanged;

        public virtual Object GetValue()
        {
            return property.GetValue(instance);
        }

        public virtual void SetValue(Object value)
        {
            property.SetValue(instance, value);
            RaisePropertyChanged();
        }

        /// <summary>
        /// Protected so that derived wrappers can signal changes that did not come through
        /// SetValue.
        /// </summary>
        protected void RaisePropertyChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }
        
        /// <summary>
        /// Two wrappers are equal when they wrap the same property on equal instances, and Binding
        /// relies on this to reject a source that is also its target.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is BindableProperty)
            {
                var target = (BindableProperty)obj;
                return property.Equals(target.property) && instance.Equals(target.instance);
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
