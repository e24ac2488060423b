/*
 * Wraps each NetLVSwitchboard in an item with a check flag that a list can bind to. returnList
 * builds that list with every item checked, and setting IsChecked raises PropertyChanged so bound
 * check boxes refresh when code changes the flag.
 */
using System.Collections.Generic;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ExportUseCases
{
    public class CheckableNetLVSwitchboard : INotifyPropertyChanged
    {
        public bool IsChecked
        {
            get { return _isChecked; }
            set
            {
                _isChecked = value;
                NotifyPropertyChanged("IsChecked");
            }
        }

        public NetLVSwitchboard Switch { get; set; }

        /// <summary>
        /// Starts true, so a wrapper built without setting IsChecked counts as selected.
        /// </summary>
        private bool _isChecked = true;

        /// <summary>
        /// Keeps the input order and makes one item per switchboard. An empty input gives an empty
        /// list, and a null input throws when the foreach enumerates it.
        /// </summary>
        public static List<CheckableNetLVSwitchboard> returnList(List<NetLVSwitchboard> input)
        {
            List<CheckableNetLVSwitchboard> output = new List<CheckableNetLVSwitchboard>();

            foreach (NetLVSwitchboard lvSwitchboard in input)
            {
                output.Add(new CheckableNetLVSwitchboard { IsChecked = true, Switch = lvSwitchboard });
            }

            return output;
        }

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        #endregion
    }
}
