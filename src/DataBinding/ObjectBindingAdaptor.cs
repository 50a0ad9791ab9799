/*
 * Exposes any object through a read-only BindingTarget property, so a whole data context can be
 * bound like a property. BindingTargetProperty supplies the reflected PropertyInfo for it.
 */
using System;
using System.Reflection;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class ObjectBindingAdaptor
    {
        private Object bindingTarget;
        public Object BindingTarget
        {
            get {
                return bindingTarget;
            }
        }
        public PropertyInfo BindingTargetProperty
        {
            get
            {
                return this.GetType().GetRuntimeProperty("BindingTarget");
            }
        }

        public ObjectBindingAdaptor(Object target)
        {
            bindingTarget = target;
        }
    }
}
