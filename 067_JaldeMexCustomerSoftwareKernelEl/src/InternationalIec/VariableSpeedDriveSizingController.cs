using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    /// <summary>
    /// Class that handle VariableSpeedDrive sizing depending on the standard
    /// </summary>
    public class VariableSpeedDriveSizingController : Kernel.ElectricalEquipmentSizing.VariableSpeedDriveSizingController
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VariableSpeedDriveSizingController"/> class.
        /// </summary>
        protected internal VariableSpeedDriveSizingController()
        {
            // A default result exists from the start, so the no-drive message can be added even
            // when no sizing ran.
            ComponentSizingResult = new VariableSpeedDriveSizingResult();
        }

        /// <summary>
        /// Sizes a variable speed drive and his upstream protection and store the result in ComponentSizingResult.
        /// </summary>
        /// <param name="wishes">The set of wishes that corresponds to the component.</param>
        /// <param name="theSizedComponentId">The id of the component that asks for a sizing.</param>
        /// <param name="theSizedFunctionalBlockName">The name of the sizing block which the sized component belongs to.</param>
        /// <param name="theSizedComponentName">The name of the component that asks for a sizing.</param>
        /// <returns>
        /// Always false.
        /// </returns>
        public override bool Size(SizingWishes wishes, System.Guid theSizedComponentId, string theSizedFunctionalBlockName, string theSizedComponentName, bool isFixedSizing)
        {
            VariableSpeedDriveSizingWishes vsdWishes = wishes as VariableSpeedDriveSizingWishes;

            if (vsdWishes != null)
            {
                // The cast works only when the stored list really is a List of MotorStarterData.
                List<MotorStarterData> msdList = vsdWishes.UpstreamProtectionMotorStarterSizingResult.SizingMotorStarterDataList;

                MotorStarterData selectedMsd = null;
                bool inductorRequired = false;

                // Order the list in order to sort by ascending performance
                msdList = msdList.OrderBy(msd => msd.VariableSpeedDriveIscMax).ThenBy(msd => msd.VariableSpeedDriveIscMaxWithInductor).ToList();

                // Find the appropriate couple MSD/VSD
                foreach (MotorStarterData msd in msdList)
                {
                    // The first starter in list order whose plain limit covers Ik3Max wins, with
                    // no inductor.
                    if (vsdWishes.Ik3Max <= msd.VariableSpeedDriveIscMax)
                    {
                        selectedMsd = msd;
                        break;
                    }
                    else if (vsdWishes.Ik3Max <= msd.VariableSpeedDriveIscMaxWithInductor)
                    {
                        selectedMsd = msd;
                        inductorRequired = true;
                        break;
                    }
                }

                if (selectedMsd != null)
                {
                    // Find best solutions
                    MotorStarterGroupSizingController.SizeMotorStarterComponents(vsdWishes.UpstreamProtectionMotorStarterSizingResult);

                    // The result is replaced by the one produced by the motor starter group
                    // sizing.
                    ComponentSizingResult = vsdWishes.UpstreamProtectionMotorStarterSizingResult.MotorStarterVariableSpeedDriveSizingResult;

                    if (ComponentSizingResult != null && ComponentSizingResult.CurrentSolution != null)
                    {
                        // Modify VSD solution with inductor
                        if (inductorRequired == true)
                        {
                            // The inductor choice is set after group sizing, so it overrides
                            // whatever the group sizing put on the current solution.
                            ComponentSizingResult.CurrentSolution.LineInductor = VariableSpeedDriveLineInductor.Internal;
                        }
                        else
                        {
                            ComponentSizingResult.CurrentSolution.LineInductor = VariableSpeedDriveLineInductor.None;
                        }
                    }
                }
                else
                {
                    // The message reports Ik3Max in kA, as no starter/drive pair withstands that
                    // short-circuit current.
                    ComponentSizingResult.SizingMessageCollection.Add(GenerateSizingMessage(Utilities.InternationalIecDictionaryAccessor.Instance, "Sizing.VariableSpeedDrive.Error.NoVariableSpeedDriveForIk3Max", theSizedComponentId, null, new INotifyingParameter[] { ElectricalPropertyBuilder.Build(vsdWishes.Ik3Max, Power10Ratio.k, MksaUnit.kA) }));
                }
            }

            // The outcome is carried by ComponentSizingResult, not by the return value.
            return false;
        }
    }
}
