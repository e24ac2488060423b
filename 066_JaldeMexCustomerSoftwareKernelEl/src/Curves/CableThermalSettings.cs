using System;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
   /// <summary>
   /// 4 cable settings for phase, PE, Neutral and Pen conductors
   /// </summary>
   [Serializable]
   public class CableThermalSettings 
    {        
       /// <summary>
        /// Instance of phase cable settings
       /// </summary>
       CableSettings phaseSetting;
       /// <summary>
       /// Instance of pe cable settings
       /// </summary>
       CableSettings peSetting;
       /// <summary>
       /// Instance of Neutral cable settings
       /// </summary>
       CableSettings neutralseSetting;
       /// <summary>
       /// Instance of pen cable settings
       /// </summary>
       CableSettings penSetting;

       /// <summary>
       /// Constructor
       /// </summary>
        public CableThermalSettings()
        {            
            // Each conductor gets its own CableSettings with a short name: Ph, Pe, N or Pen.
            this.phaseSetting = new CableSettings();
            this.phaseSetting.Name = "Ph";
            this.peSetting = new CableSettings();
            this.peSetting.Name = "Pe";
            this.neutralseSetting = new CableSettings();
            this.neutralseSetting.Name = "N";
            this.penSetting = new CableSettings();
            this.penSetting.Name = "Pen";
        }
     
        /// <summary>
        /// Phase Setting
        /// </summary>
        public CableSettings PhaseSetting
        {
            get{return phaseSetting;}
        }

        /// <summary>
        /// Pe Setting
        /// </summary>
        public CableSettings PeSetting
        {
            get { return peSetting; }
        }

        /// <summary>
        /// Neutral Setting
        /// </summary>
        public CableSettings NeutralseSetting
        {
            get { return neutralseSetting; }
        }

        /// <summary>
        /// pen setting
        /// </summary>
        public CableSettings PenSetting
        {
            get { return penSetting; }
        }
    }
}
