/*
 * A named, observable, read-only value for display; subclasses supply RealtimeValue and raise
 * PropertyChanged when it changes.
 */
using System;
using System.ComponentModel;

namespace BrivoTo.BaseLibrary
{
    public abstract class RealtimePropertyBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public abstract object RealtimeValue { get; }
        private string _Name;
        public virtual string Name
        {
            get
            {
                return _Name;
            }
            protected set
            {
                // Set at construction or by a subclass; no change notification is raised.
                _Name = value;
            }
        }
        public virtual string FormattedValue
        {
            get
            {
                // Convert.ToString gives the default string form in the current culture, so an int
                // of 120 shows as 120 and null becomes an empty string.
                return Convert.ToString(RealtimeValue);
            }
        }

        public RealtimePropertyBase(string name)
        {
            Name = name;
        }
        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    
}
