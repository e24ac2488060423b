using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModulePropertiesSelectorWizard.View.Resources

{
    /// <summary>
    /// Lazily created single instance that maps wizard attribute keys to online help topic
    /// identifiers.
    /// </summary>
    public class MotorWizardOnlineHelpResources
    {
        private static MotorWizardOnlineHelpResources instance;
        private Dictionary<string, string> resources = new Dictionary<string, string>();


        private MotorWizardOnlineHelpResources()
        {
            // Dictionary.Add throws on a duplicate key, so each attribute key may appear only
            // once.
            Resources.Add("EC.ASMFB.ATT.CoordinationTypeOf", "35-DisjCon");
            Resources.Add("EC.SWG.ATT.StartingClass", "36-ClassDem");
            Resources.Add("EC.ASM.ATT.ILRSubDividedByIr", "37-IsdsurIn");
            Resources.Add("EC.VSD.ATT.PermissibleTransientOvertorque", "38-Torque");
        }

        public static MotorWizardOnlineHelpResources Instance
        {
            get { return instance ?? (instance = new MotorWizardOnlineHelpResources()); }
        }
        public Dictionary<string, string> Resources
        {
            get { return resources; }
            set { resources = value; }
        }
    }
}
