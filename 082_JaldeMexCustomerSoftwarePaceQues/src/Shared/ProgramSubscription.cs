/*
 * Keeps a reference to a program file and whether it was accepted. Each property setter raises
 * PropertyChanged, even when the new value equals the old one. For custom serialization,
 * GetObjectData writes both values under fixed keys and the protected constructor reads them back
 * through the setters. No handlers are attached yet while the constructor runs, so restoring the
 * values notifies nobody.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared
{
    [Serializable]
    public class ProgramSubscription : INotifyPropertyChanged, ISerializable
    {
        #region Fields

        FileInfo program = null;
        bool accepted = false;

        #endregion Fields

        #region Constructors

        public ProgramSubscription()
        {
        }

        protected ProgramSubscription(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
                throw new ArgumentNullException("info");

            // The key strings must match those written in GetObjectData. If a key is renamed on
            // one side only, data that was already serialized can no longer be read.
            this.Program = info.GetValue("ProgramSubscription.Program", typeof(FileInfo)) as FileInfo;
            this.Accepted = info.GetBoolean("ProgramSubscription.Accepted");
        }

        #endregion Constructors

        #region Events

        /// <summary>
        /// The field target applies the attribute to the event's backing delegate, so subscribers
        /// are left out of the serialized data.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;        

        #endregion Events

        #region Properties

        public bool Accepted
        {
            get
            {
                return this.accepted;
            }
            set
            {
                this.accepted = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Accepted"));
            }
        }

        public FileInfo Program
        {
            get
            {
                return this.program;
            }
            set
            {
                this.program = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("Program"));
            }
        }

        #endregion Properties

        #region Methods

        void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            // With no subscribers the delegate is null, and the event is skipped.
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }

        #region ISerializable Members

        /// <summary>
        /// LinkDemand checks only that the immediate caller holds serialization formatter
        /// permission.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            info.AddValue("ProgramSubscription.Program", this.Program, typeof(FileInfo));
            info.AddValue("ProgramSubscription.Accepted", this.Accepted, typeof(bool));
        }

        #endregion

        #endregion Methods
    }
}
