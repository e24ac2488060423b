namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    /// <summary>
    /// Calls between BeginUpdate and EndUpdate are grouped into one update and should be paired.
    /// </summary>
    public interface IControlledUpdating
    {
        void BeginUpdate();

        void EndUpdate();
    }
}
