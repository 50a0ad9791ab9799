/*
 * Keeps a target property in step with a source property and passes values through a converter.
 * The constructor checks that the two differ and pushes the source value to the target once. It
 * then subscribes according to the mode: OneTime stops after that push, OneWay follows source
 * changes, and TwoWay also copies target changes back through ConvertBack.
 */
using System;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class Binding
    {
        public BindableProperty SourceProperty { get; private set; }
        public BindableProperty TargetProperty { get; private set; }

        /// <summary>
        /// A converter can return this sentinel to skip the write. It is compared by reference.
        /// </summary>
        public static readonly Object DoNothing = new Object();

        private IValueConverter converter;
        private BindingMode mode;

        public Binding(BindableProperty source, BindableProperty target, IValueConverter converter = null,
            BindingMode mode = BindingMode.OneWay, BindableProperty updatesOn = null)
        {
            if (source == null) throw new ArgumentNullException("source");
            this.SourceProperty = source;
            if (target == null) throw new ArgumentNullException("target");
            this.TargetProperty = target;

            if (converter == null) converter = new DefaultValueConverter();
            this.converter = converter;
            this.mode = mode;

            this.EnsureValidBinding();

            // The first push runs before subscribing, so the target change it causes does not
            // reach this binding's handlers.
            ForceUpdate();
            SetupBindingEvents();
        }

        private void SetupBindingEvents()
        {
            if (this.mode != BindingMode.OneTime)
            {
                SourceProperty.ValueChanged += SourceProperty_ValueChanged;
                if (this.mode == BindingMode.TwoWay)
                {
                    TargetProperty.ValueChanged += TargetProperty_ValueChanged;
                }
            }
        }

        private void EnsureValidBinding()
        {
            this.EnsureSourceNotTarget();
        }

        private void EnsureSourceNotTarget()
        {
            if (SourceProperty.Equals(TargetProperty))
            {
                throw new ArgumentException("Source and Target must not represent the same instance of a property");
            }
        }

        ~Binding()
        {
            SourceProperty.ValueChanged -= SourceProperty_ValueChanged;
            TargetProperty.ValueChanged -= TargetProperty_ValueChanged;
        }

        /// <summary>
        /// Set while a target change is being copied back, so the source change this causes is not
        /// pushed to the target again. In TwoWay mode a source change still makes one round trip:
        /// the target write raises the target event, which writes the converted value back to the
        /// source once.
        /// </summary>
        private bool updatingSource = false;
        private void SourceProperty_ValueChanged(object sender, EventArgs e)
        {
            if (!updatingSource)
            {
                ForceUpdate();
            }
        }

        private void TargetProperty_ValueChanged(object sender, EventArgs e)
        {
            if (!updatingSource)
            {
                updatingSource = true;
                ForceSourceUpdate();
                updatingSource = false;
            }
        }

        public void ForceUpdate()
        {
            var sourceValue = SourceProperty.GetValue();
            // The converter gets the target property's type and null for its other two arguments.
            var targetValue = converter.Convert(sourceValue, TargetProperty.Type, null, null);
            if (targetValue != DoNothing)
            {
                TargetProperty.SetValue(targetValue);
            }
        }

        private void ForceSourceUpdate()
        {
            var targetValue = TargetProperty.GetValue();
            var sourceValue = converter.ConvertBack(targetValue, SourceProperty.Type, null, null);
            if (sourceValue != DoNothing)
            {
                SourceProperty.SetValue(sourceValue);
            }
        }
    }
}
