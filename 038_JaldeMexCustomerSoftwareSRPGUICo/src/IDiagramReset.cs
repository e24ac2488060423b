namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    /// <summary>
    /// This interface is implemented by 
    /// all the objects from the GraphicDiagramAPI that need to be reseted
    /// </summary>
    public interface IDiagramReset
    {
        /// <summary>
        /// Returns the object to its empty diagram state.
        /// </summary>
        void Reset();
    }
}
