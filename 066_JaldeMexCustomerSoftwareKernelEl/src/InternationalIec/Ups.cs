using System;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec
{
    /// <summary>
    /// Defines a generic Ups.
    /// </summary>
    /// <remarks>
    /// <para>
    /// When a Ups is instantiated, one of the coherence mode must be chosen. The available coherence modes are :
    /// <list type="unordered">
    /// <item><description><b>CoherenceMode.Default:</b> This is the default mode.</description></item>
    /// <item><description><b>CoherenceMode.Detailed:</b> </description></item>
    /// </list>
    /// </para>
    /// </remarks>
	[Serializable]
    public class Ups : Kernel.ElectricalEquipment.Ups
    {
        #region Constructor

        /// <summary>
        /// Constructor of an instance of <see cref="Ups"/>.
        /// </summary>
        protected internal Ups() : base() {}

    	#endregion

        /// <summary>
        /// Sets the coherence mode of the <see cref="Ups"/>.
        /// </summary>
        /// <param name="coherenceMode">The coherence mode to use.</param>
        protected override void SetCoherenceMode(string coherenceMode)
        {
        }
	}
}
