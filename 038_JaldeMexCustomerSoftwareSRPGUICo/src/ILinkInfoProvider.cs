using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    public interface ILinkInfoProvider
    {
        /// <summary>
        /// The link's point coordinates are returned as parallel X and Y lists.
        /// </summary>
        void LinkInfo(Guid guid, ref List<float> posX, ref List<float> posY);
    }
}
