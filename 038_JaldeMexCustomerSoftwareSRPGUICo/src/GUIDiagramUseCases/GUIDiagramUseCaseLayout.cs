using System;

using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.Diagram.Components;
using JaldeMex.CustomerSoftware.SRP.Diagram.Layout;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIDiagramUseCases
{
    /// <summary>
    /// Layout the diagram
    /// </summary>
    public class GUIDiagramUseCaseLayout : GUIUseCase
    {
        #region Constructor (1u)

        /// <summary>
        /// Constructor
        /// </summary>
        public GUIDiagramUseCaseLayout(GUIController theParentController)
            : base(theParentController)
        {

        }

        #endregion

        #region Methods (3)

        // Protected Methods (3) 

        /// <summary>
        /// Checks the pre conditions
        /// </summary>
        /// <param name="LaunchParameters">Launch parameters</param>
        /// <returns>true if the pre conditions have been successfully checked.</returns>
        protected override bool CheckPreConditions(params Object[] LaunchParameters)
        {
            return true;
        }

        /// <summary>
        /// Checks the post conditions
        /// </summary>
        /// <param name="LaunchParameters">Launch parameters</param>
        /// <returns>true if the post conditions have been successfully checked.</returns>
        protected override bool CheckPostConditions(params Object[] LaunchParameters)
        {
            bool lResult = true;

            return lResult;
        }

        /// <summary>
        /// Treats the use case.
        /// </summary>
        /// <param name="LaunchParameters">Launch parameters</param>
        /// <returns>true if the use case has been successfully treated.</returns>
        protected override bool UseCaseTreatment(params Object[] LaunchParameters)
        {
            bool lResult = false;

            if (this.ParentController != null)
            {
                // The layout works on the static current schematic, not on one reached through the
                // parent controller.
                DiagramLayout theDiagramLayout = new DiagramLayout(GUIController.CurrentShematic);
                // Rearranges the whole diagram from its root, whatever is selected.
                theDiagramLayout.LayoutDiagramRoot();

                // Reset after layout so the view fits the new arrangement rather than keeping the
                // old zoom.
                ParentController.RestoreDefaultSchematicZoomFactor();

                // Success depends only on a parent controller being present; the layout call
                // returns nothing to check.
                lResult = true;
            }
            return lResult;
        }

        /// <summary>
        /// Lays out the diagram.
        /// </summary>
        /// <returns>true if the layout operation has been successfully performed.</returns>
        public bool Layout()
        { 
            // No post condition delegate is passed, so CheckPostConditions is not handed to
            // LaunchUseCase here.
            return this.LaunchUseCase(new CheckPreConditionsDelegate(this.CheckPreConditions),
                                    new UseCaseTreatmentDelegate(this.UseCaseTreatment),
                                    null);
        }

        #endregion
    }
}
