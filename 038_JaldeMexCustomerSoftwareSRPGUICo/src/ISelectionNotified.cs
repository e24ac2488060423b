using System;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    public interface ISelectionNotified
    {
        /// <summary>
        /// Selects diagram objects by guid, grouped as components, circuits and switchboards.
        /// </summary>
        void SelectObjects(Collection<Guid> components, Collection<Guid> circuits, Collection<Guid> switchBoards);
    }
}
