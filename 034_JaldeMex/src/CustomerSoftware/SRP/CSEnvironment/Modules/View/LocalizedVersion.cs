/*
 * Holds a version entry with a key, a display name and a link, and announces its selection through
 * its own VersionSelected event. It also has a container that pairs lists of such versions with
 * lists of videos. OnPropertyChanged checks the property name in debug builds before raising
 * PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    public class LocalizedVersion : INotifyPropertyChanged
    {
        public LocalizedVersion(string key, string name, Uri url)
        {
            this.Key = key;
            this.Name = name;
            this.Url = url;
        }

        public string Key { get; set; }
        public string Name { get; set; }
        public Uri Url { get; set; }

        bool _isSelected;
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // The event fires on every assignment, even when the value is unchanged. It passes
                // null instead of an EventArgs instance, so handlers must not dereference their
                // args.
                _isSelected = value;
                if (VersionSelected != null)
                {
                    VersionSelected(this, null);
                }
            }
        }

        public event EventHandler<EventArgs> VersionSelected;

        
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Because of the Conditional attribute, calls to this method are dropped from non-DEBUG
        /// builds.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
                Debug.Fail("Invalid property name: " + propertyName);
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            VerifyPropertyName(propertyName);

            // Copying the delegate to a local keeps the null check and the call on the same
            // subscriber list.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
    }

    class ResultContext
    {
        public List<LocalizedVersion> Versions { get; set; }

        public List<Video> Videos { get; set; }
    }
}
