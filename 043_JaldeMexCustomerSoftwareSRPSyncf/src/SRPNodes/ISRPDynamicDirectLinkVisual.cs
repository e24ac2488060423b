namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes
{
    /// <summary>
    /// This interface will add a method thanks to which 
    /// the components can change their visual type.
    /// </summary>
    internal interface ISRPDynamicDirectLinkVisual
    {
        /// <summary>
        /// Will redraw the component according to the given visual type.
        /// </summary> 
        /// <param name="visualDirectLink">The visual type.</param>         
        void ApplyVisualType(JaldeMex.CustomerSoftware.SRP.Diagram.VisualDirectLink visualDirectLink);
    }
}
