/*
 * Asks the current schematic to change the visible cable state of one functional block, identified
 * by Guid. ChangeVisibleCableSate passes the Guid as the single launch parameter. The treatment
 * applies the change between BeginUpdate and EndUpdate on the parent controller and marks the
 * project as modified.
 */
using System;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIDiagramUseCases
{
    public class GUIDiagramUseCaseChangeVisibleCableSate : GUIUseCase
    {
        #region Constructeur

        public GUIDiagramUseCaseChangeVisibleCableSate(GUIController theParentController)
            : base(theParentController)
        {
        }

        #endregion

        #region Methodes protegees redefinies

        protected override bool CheckPreConditions(params object[] LaunchParameters)
        {
            bool Result = true;

            return Result;
        }


        protected override bool CheckPostConditions(params object[] LaunchParameters)
        {
            return true;
        }


        /// <summary>
        /// LaunchParameters[0] must be a boxed Guid, otherwise the cast throws. The method returns
        /// true once the change has been applied.
        /// </summary>
        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            bool Result = false;

            // With no parent controller nothing is changed and false is returned.
            if (ParentController != null)
            {
                Guid functionalBlockGuid = (Guid)LaunchParameters[0];

                // BeginUpdate and EndUpdate enclose both the schematic change and the setting of
                // the modified flag.
                ParentController.BeginUpdate();

                Session.CurrentShematic.ChangeVisibleCableState(functionalBlockGuid);

                Session.IsCurrentProjectModified = true;
                ParentController.EndUpdate();
                Result = true;
            }

            return Result;
        }

        #endregion

        #region Méthodes publiques redéfinies

        public bool ChangeVisibleCableSate(Guid functionalBlockGuid)
        {
            return LaunchUseCase(CheckPreConditions, UseCaseTreatment, null, functionalBlockGuid);
        }

        #endregion
    }
}
