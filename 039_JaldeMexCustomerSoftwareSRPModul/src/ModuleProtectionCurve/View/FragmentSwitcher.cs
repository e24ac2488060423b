using System.Collections.ObjectModel;
using System.Collections.Specialized;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System.Windows;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View
{
    /// <summary>
    /// Pairs a selected index with the list of choices shown for one curve section.
    /// ModuleCollection may be null, and the view then has nothing to list.
    /// </summary>
    public class FragmentSwitcher
    {
        public IntegerElectricalProperty SelectedModuleIndex { get; set; }
        public ObservableCollection<IFragmentModuleLabel> ModuleCollection { get; private set; }        
        /// <summary>
        /// Used when the section has no choice list to show, such as the short delay section when
        /// I2T applies.
        /// </summary>
        public FragmentSwitcher(IntegerElectricalProperty selectedModuleIndex)
        {
           ModuleCollection = null;
           SelectedModuleIndex = selectedModuleIndex;
        }
        /// <summary>
        /// Shares the given collection as it is, with no copy and no change tracking.
        /// </summary>
        public FragmentSwitcher(ObservableCollection<IFragmentModuleLabel> collection, IntegerElectricalProperty selectedModuleIndex)
        {
            ModuleCollection = collection;
            SelectedModuleIndex = selectedModuleIndex;
        }

        /// <summary>
        /// Copies a FragmentModule collection into a list of labels and keeps the copy in step. A
        /// null collection leaves ModuleCollection null and only the index is stored.
        /// </summary>
        public FragmentSwitcher(ObservableCollection<FragmentModule> collection, IntegerElectricalProperty selectedModuleIndex)
        {
            if (collection != null)
            {
                ModuleCollection = new ObservableCollection<IFragmentModuleLabel>();
                // Subscribes before the first fill, so the copy follows the source from then on.
                // The handler keeps this switcher alive as long as the source collection lives,
                // because it is never unsubscribed.
                collection.CollectionChanged += new NotifyCollectionChangedEventHandler(collection_CollectionChanged);
                updateCollection(collection);
            }
             
            SelectedModuleIndex = selectedModuleIndex;
        }

        /// <summary>
        /// Rebuilds the whole list on every change rather than applying each change. This keeps the
        /// order and content equal to the source at the cost of a full refresh.
        /// </summary>
        private void updateCollection(ObservableCollection<FragmentModule> collection)
        {
            ModuleCollection.Clear();
            foreach (FragmentModule item in collection)
            {
                ModuleCollection.Add(item);
            }
        }

        private void collection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The sender is the source collection subscribed in the constructor, so the cast holds
            // for that subscription.
            updateCollection((ObservableCollection<FragmentModule>)sender);            
        }
    }
}
