using System;
using System.Windows;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data
{
    /// <summary>
    /// Drawing item bound by WPF; Name and Contenu raise PropertyChanged so the view refreshes.
    /// </summary>
    public class MethodOfInstallationDrawingData : INotifyPropertyChanged
    {
        #region Variables

            private String name;
            private Object myStyle;
            private MethodOfInstallationDrawingData contenu;

        #endregion
        #region Evènements
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// The handler is read twice, so a listener removed between the check and the call can
            /// leave it null.
            /// </summary>
            protected void OnPropertyChanged(String propertyName)
            {
                if (PropertyChanged != null)
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        #endregion

        #region Propriétés
        /// <summary>
        /// Raises no change notice, so a binding will not see a new style set after binding.
        /// </summary>
        public Object MyStyle
        {
            get { return myStyle; }
            set { myStyle = value; }
        }
            /// <summary>
            /// Nom du MethodOfInstallation.
            /// </summary>
            public String Name
            {
                get { return name; }
                set 
                { 
                    name = value;
                    OnPropertyChanged("Name");
                }
            }

            public MethodOfInstallationDrawingData Contenu
            {
                get { return contenu; }
                set 
                {
                    // Raises the notice even when the value is unchanged.
                    contenu = value;
                    OnPropertyChanged("Contenu");
                }
            }
        #endregion
        #region Constructeurs
            public MethodOfInstallationDrawingData()
            {
                // Only the parameterless constructor sets a default name; the style constructor
                // leaves Name null.
                name = "Name of MethodOfInstallationDrawingData";
            }

            public MethodOfInstallationDrawingData(Object style)
            {
                this.MyStyle = style;
            }
        #endregion
    }
}
