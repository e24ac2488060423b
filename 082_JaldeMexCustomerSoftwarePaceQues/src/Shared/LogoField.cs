namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared {
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// The field containing the logo.
    /// </summary>
    [Serializable]
    public class LogoField : Question<Logo> {
        /// <summary>
        /// Indicates that the trademark should be inserted with the Logo
        /// </summary>
        private bool useZallanexTrademark;

        /// <summary>
        /// Indicates if the current image can be used to display the trademark
        /// </summary>
        private bool canUseZallanexTrademark;

        /// <summary>
        /// Gets or sets a value indicating whether [use trademark].
        /// </summary>
        /// <value>
        /// <c>true</c> if [use trademark]; otherwise, <c>false</c>.
        /// </value>
        public bool UseZallanexTrademark {
            get {
                // The value is read from the single selected logo, not from the backing field.
                // With no selection, or a selected value that is not a Logo, it reads false.
                if (this.SelectedValues.Count == 1) {
                    Logo logo = this.SelectedValuesCollection[0].Value as Logo;
                    if (logo != null) {
                        return logo.UseZallanexTrademark;
                    }
                }

                return false;
            }

            set {
                // The change check uses the backing field. That field only moves when exactly one
                // value is selected, so with no selection the event is raised on every differing
                // assignment.
                if (this.useZallanexTrademark != value) {
                    if (this.SelectedValues.Count == 1) {
                        Logo logo = this.SelectedValuesCollection[0].Value as Logo;
                        if (logo != null) {
                            // The flag is pushed into the Logo, which re-merges its image.
                            logo.UseZallanexTrademark = value;
                        }

                        // The backing field is kept in step with the logo, so the change check
                        // above matches what the getter returns.
                        this.useZallanexTrademark = value;
                    }

                    this.OnPropertyChanged(new PropertyChangedEventArgs("UseZallanexTrademark"));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [can use trademark].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [can use trademark]; otherwise, <c>false</c>.
        /// </value>
        public bool CanUseZallanexTrademark {
            // This flag is held on the field only and is never copied to the Logo's own
            // CanUseZallanexTrademark.
            get { return this.canUseZallanexTrademark; }
            set {
                if (this.canUseZallanexTrademark != value) {
                    this.canUseZallanexTrademark = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("CanUseZallanexTrademark"));
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogoField"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        public LogoField(string id)
            : base(id) {
            this.IsRequired = true;
            this.IsRestricted = false;
            this.IsVisible = true;
            // A single-valued field means at most one logo, which the trademark property relies on
            // when it reads the first selected value.
            this.IsMultiValued = false;
            // Keeps the trademark flag in step with whatever logo gets selected, including a value
            // loaded from storage.
            this.SelectedValuesCollectionChanged += new NotifyCollectionChangedEventHandler(this.LogoField_SelectedValuesCollectionChanged);
        }

        #region Serialization
        /// <summary>
        /// Initializes a new instance of the <see cref="LogoField"/> class.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.ArgumentNullException">The info parameter is null. </exception>
        protected LogoField(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            // The handler is attached again here so that deserialized fields also sync the flag
            // when their values change.
            this.SelectedValuesCollectionChanged += new NotifyCollectionChangedEventHandler(this.LogoField_SelectedValuesCollectionChanged);
        }
        #endregion

        /// <summary>
        /// Handles the SelectedValuesCollectionChanged event of the LogoField control.
        /// </summary>
        /// <remarks>Handled in order to to have the is trademark set when reloading the value from database.</remarks>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void LogoField_SelectedValuesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            if (this.SelectedValues.Count > 0) {
                // The loaded logo's flag is copied into the field. With no value selected the
                // field keeps its previous state.
                this.UseZallanexTrademark = this.SelectedValues[0].Value.UseZallanexTrademark;
            }
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission. </exception>
        /// <PermissionSet>
        /// 	<IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter"/>
        /// </PermissionSet>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            base.GetObjectData(info, context);
        }
    }
}
