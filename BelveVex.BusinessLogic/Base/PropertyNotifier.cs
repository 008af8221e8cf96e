/*
 * Raises property-changing and property-changed notifications through delegate fields that the
 * event accessors update directly, so derived classes can announce a property name before and
 * after it changes. Clone copies an instance without its subscribers.
 */
using System.ComponentModel;

namespace BelveVex.BusinessLogic.Base
{
    public abstract class PropertyNotifier : INotifyPropertyChanging, INotifyPropertyChanged
    {
        /// <summary>
        /// Keeping the handlers in plain fields lets Clone clear them on the copy.
        /// </summary>
        private PropertyChangingEventHandler _propertyChanging;
        private PropertyChangedEventHandler _propertyChanged;

        #region PropertyChanging
        public event PropertyChangingEventHandler PropertyChanging
        {
            add { _propertyChanging += value; }
            remove { _propertyChanging -= value; }
        }

        public virtual void OnPropertyChanging(string info)
        {
            // With no subscribers, nothing is raised.
            if (_propertyChanging != null)
                _propertyChanging(this, new PropertyChangingEventArgs(info));
        }
        #endregion
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged
        {
            add { _propertyChanged += value; }
            remove { _propertyChanged -= value; }
        }

        public virtual void OnPropertyChanged(string info)
        {
            if (_propertyChanged != null)
            {
                _propertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }
        #endregion

        // A member-wise copy that carries none of this object's subscribers
        public T Clone<T>() where T : PropertyNotifier
        {
            PropertyNotifier clone = (PropertyNotifier)MemberwiseClone();
            // Without these two lines the copy would share the original's delegate lists, and its
            // changes would notify the original's listeners.
            clone._propertyChanging = null;
            clone._propertyChanged = null;
            // The cast throws InvalidCastException unless T is the runtime type of this instance
            // or one of its base types.
            return (T)clone;
        }
    }
}
