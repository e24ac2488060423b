using JaldeMex.Omega.Common.Controls;

namespace JaldeMex.Omega.UI.Services.Standalone
{
    /// <summary>
    /// Lets the user pick a bus interface; the host registers the implementation in DIHelper.
    /// </summary>
    public interface IInterfaceUIHelper
    {
        DialogButtonResult ShowInterfaceSelectionModal();
    }
}
