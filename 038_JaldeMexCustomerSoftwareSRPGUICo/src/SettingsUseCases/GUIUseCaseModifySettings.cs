using System;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.Kernel.ExportRapsodie.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.Pace.QuestionFormsGui;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ExportUseCases.View;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Resources;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.SettingsUseCases
{
    public class GUIUseCaseModifySettings : GUIUseCase
    {
        public GUIUseCaseModifySettings(GUIController theParentController) : base(theParentController)
        {
        }

        protected override bool CheckPreConditions(params object[] LaunchParameters)
        {
            bool result = true;

            return result;
        }

        protected override bool CheckPostConditions(params object[] LaunchParameters)
        {
            bool result = true;

            return result;
        }

        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            bool result = false;

            try
            {
                // Labels are refreshed before the window is built, so the dialog displays them in the
                // current UI culture and its change watch does not count them as edits.
                UpdateProjectTranslations(Session.CurrentGuiProject.Settings);
                // The window binds to the same Settings object that is saved below, so edits in
                // the dialog change the project's settings in place whether or not OK is pressed.
                var window = new SettingsWindow(Session.CurrentGuiProject.Settings);

                // The main view is disabled while the modal dialog is open and re-enabled after
                // the try block, so it is released on success and on failure alike.
                Session.GuiController.DisableView(true);

                // Any wait cursor set by the caller is replaced so the dialog can be used; the
                // wait cursor is stopped again once the dialog closes.
                Mouse.OverrideCursor = Cursors.Arrow;

                window.ShowDialog();

                // Saving needs both an OK click and a recorded change; OK with no edits leaves the
                // project unmodified.
                if (window.Ok && window.PendingChanges)
                {
                    QuestionFormHelper.SaveSettings(Session.CurrentGuiProject.Settings, Session.CurrentGuiProject);

                    Session.IsCurrentProjectModified = true;
                }
                // Runs whether the dialog was accepted or cancelled, so project settings are
                // reinitialised in both cases.
                Session.CurrentGuiProject.InitProjectSettings();

                result = true;
            }
            catch (Exception ex)
            {
                // Any failure is only logged, and the use case then reports false instead of
                // rethrowing.
                var exceptionLog = new ExportException(
                    "ExportException_Error",
                    ExportExceptionDictionaryAccessor.Instance,
                    ElectricalPropertyBuilder.Build(ex.Message));
                MessagesNotifier.Instance.Notify(MessageBehavior.LogError, exceptionLog.LocalizedMessage);
            }

            WPFHelpers.StopWaitCursor();
            Session.GuiController.DisableView(false);

            return result;
        }

        /// <summary>
        /// Relies on the form layout: chapter 2, section 0 must hold the four project questions for
        /// the current region, or indexing throws and the caller logs the error.
        /// </summary>
        private static void UpdateProjectTranslations(ReportForm reportForm)
        {
            //Update translations
            var resourceManager = new ResourceManager("JaldeMex.CustomerSoftware.SRP.GUI.Controller.Resources.GuiControllerResource",
                                                      typeof(GuiControllerResource).Assembly);
            // Each label is replaced with a value for the current culture only, taken from the
            // controller's resource file.
            reportForm.Chapters[2].Sections[0].Questions[RegionInfo.CurrentRegion]["Project_Name"].Name = new GlobalObject<string>(CultureInfo.CurrentCulture,
                                                                                                             resourceManager.GetString("ProjectSettings_ProjectName", CultureInfo.CurrentCulture));
            reportForm.Chapters[2].Sections[0].Questions[RegionInfo.CurrentRegion]["Project_Place"].Name = new GlobalObject<string>(CultureInfo.CurrentCulture,
                                                                                                             resourceManager.GetString("ProjectSettings_ProjectPlace", CultureInfo.CurrentCulture));
            reportForm.Chapters[2].Sections[0].Questions[RegionInfo.CurrentRegion]["Project_CustomerName"].Name = new GlobalObject<string>(CultureInfo.CurrentCulture,
                                                                                                                     resourceManager.GetString("ProjectSettings_ProjectCustomerName",
                                                                                                                                               CultureInfo.CurrentCulture));
            reportForm.Chapters[2].Sections[0].Questions[RegionInfo.CurrentRegion]["Project_Revision"].Name = new GlobalObject<string>(CultureInfo.CurrentCulture,
                                                                                                                resourceManager.GetString("ProjectSettings_ProjectRevision",
                                                                                                                                          CultureInfo.CurrentCulture));
        }

        public bool LaunchUseCase()
        {
            // Post-conditions are not passed to the launcher.
            return base.LaunchUseCase(CheckPreConditions, UseCaseTreatment, null);
        }
    }
}
