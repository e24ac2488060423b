namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    public interface ISuspendNotifyPropertyChanged
    {
        /// <summary>
        /// Called with the name of a property whose change notification is to be released.
        /// </summary>
        void ReleasePropertyChange(string propertyName);
    }
}
