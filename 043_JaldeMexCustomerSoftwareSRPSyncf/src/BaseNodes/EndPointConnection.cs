using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// This class pairs a port with a collection of end points.
    /// </summary>
    internal class EndPointConnection
    {
        #region Members
        public ConnectionPoint Port;
        public EndPointCollection EndPoints; 
        #endregion

    }
}
