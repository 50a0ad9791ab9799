/*
 * A base class that raises PropertyChanged for its own properties. SetProperty stores a value and
 * notifies only when object.Equals says it changed, and CallerMemberName supplies the property
 * name. The expression overload reads the name from a lambda such as () => Name.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Microsoft.Research.VisionTools.Toolkit
{
    public class Notifier : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] String propertyName = null)
        {
            if (!object.Equals(storage, value))
            {
                storage = value;
                NotifyPropertyChanged(propertyName);
                return true;
            }
            return false;
        }

        protected virtual void NotifyPropertyChanged([CallerMemberName] String propertyName = null)
        {
            // Copying the delegate first stops a handler removed between the check and the call
            // from leaving a null to invoke.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected void NotifyPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // A lambda whose result is converted, such as a value-type property read as object,
            // has a conversion node as its body and is rejected.
            var memberExpression = propertyExpression.Body as MemberExpression;
            if (memberExpression == null)
            {
                throw new ArgumentException("propertyExpression should represent access to a member");
            }
            var propertyName = memberExpression.Member.Name;

            NotifyPropertyChanged(propertyName);
        }
    }
}
