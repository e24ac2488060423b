using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows;
using Microsoft.Win32;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.Controller.ProjectUseCases;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Exceptions;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using JaldeMex.Kernel.ExportNeutralFile.Data;
using JaldeMex.Kernel.ExportNeutralFile.Utilities;
using ContactAddress = JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement.Address;
using ContactCompany = JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement.Company;
using ContactPerson = JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement.Person;
using NeutralAddress = JaldeMex.Kernel.ExportNeutralFile.Data.Address;
using NeutralCompany = JaldeMex.Kernel.ExportNeutralFile.Data.Company;
using NeutralPerson = JaldeMex.Kernel.ExportNeutralFile.Data.Person;
using ResourcesProvider = JaldeMex.CustomerSoftware.SRP.GUI.Controller.Resources.GuiControllerResource;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ExportUseCases
{
    /// <summary>
    /// ExportNeutralFile Usecase.
    /// </summary>
    public class GUIUseCaseExportNeutralFile : GUIUseCase
    {
        /// <summary>
        /// Customer person.
        /// </summary>
        private static NeutralPerson _customer;

        /// <summary>
        /// Contractor person.
        /// </summary>
        private static NeutralPerson _contractor;

        /// <summary>
        /// Contractor company.
        /// </summary>
        private static NeutralCompany _contractorCompany;

        /// <summary>
        /// Initializes a new instance of the <see cref="GUIUseCaseExportNeutralFile"/> class.
        /// </summary>
        /// <param name="theParentController">The parent controller.</param>
        public GUIUseCaseExportNeutralFile(GUIController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Chek the preconditions.
        /// </summary>
        /// <param name="LaunchParameters">The launch parameters.</param>
        /// <returns>Result precondition.</returns>
        protected override bool CheckPreConditions(params object[] LaunchParameters)
        {
            bool returnValue = true;
            // Export is allowed only while the current solution is valid.
            returnValue = Session.GuiController.SolutionValidity;
            return returnValue;
        }

        /// <summary>
        /// Checks the post conditions.
        /// </summary>
        /// <param name="LaunchParameters">The launch parameters.</param>
        /// <returns>Result precondition.</returns>
        protected override bool CheckPostConditions(params object[] LaunchParameters)
        {
            return true;
        }

        /// <summary>
        /// Uses the case treatment.
        /// </summary>
        /// <param name="LaunchParameters">The launch parameters.</param>
        /// <returns>use case result.</returns>
        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            bool returnValue = false;
            // The view is locked and the wait cursor started before the try, and the finally
            // always undoes both, even on cancel or failure.
            Session.GuiController.DisableView(true);
            WPFHelpers.StartWaitCursor();
            try
            {
                string saveFile = BrowseDialog();
                if (!string.IsNullOrEmpty(saveFile))
                {
                    // Contacts must be built before the description, because the description
                    // refers to the contractor and customer ids recorded by CreateContacts.
                    ElectricalProject project = new ElectricalProject();

                    project.Contacts = this.CreateContacts();
                    project.Description = CreateProjectDescription(project);

                    // If the kernel export use case is missing or of another type, the result
                    // stays false and the failure message is shown.
                    var exportUserCase = Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseExportNeutralFile) as UseCaseExportNeutralFile;
                    if (exportUserCase != null)
                    {
                        returnValue = exportUserCase.LaunchUseCase(saveFile, project);
                    }

                    //// Open an information messagebox dialog 
                    ShowMessage(returnValue ? ResourcesProvider.ExportToDxfSucceed : ResourcesProvider.ExportToDxfNotSucceed);
                }
            }
            catch (Exception)
            {
                //// Open an information messagebox dialog 
                ShowMessage(ResourcesProvider.ExportToDxfNotSucceed);
            }
            finally
            {
                WPFHelpers.StopWaitCursor();
                Session.GuiController.DisableView(false);
            }

            return returnValue;

        }

        private static void ShowMessage(string message)
        {
            DialogInformation dialogInformation = new DialogInformation
            {
                Title = ResourcesProvider.ExportToNeutral_Title,
                Content = null,
                Instruction = message,
                ExclusiveOptions = false,
                Icon = DialogIcon.Information
            };
            dialogInformation.AddButtonItem(new DialogButtonItem()
            {
                Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxOk", Session.GuiController.GuiResourceManager),
                Result = DialogButtonResult.OK
            });
            MessageDialogBox.ShowDialog(dialogInformation);
        }

        private object[] CreateContacts()
        {
            List<object> contacts = new List<object>();

            // These static fields carry state from CreateContacts to CreateProjectDescription and
            // are reset here so that ids from an earlier export are never reused.
            _contractor = null;
            _contractorCompany = null;
            _customer = null;

            Question<ContactPerson> userQuestion = Session.CurrentGuiProject.Settings.SingleQuestion<ContactPerson>(QuestionFormsId.UserFieldId);
            if (userQuestion.SelectedValues.Count > 0)
            {
                ContactPerson user = userQuestion.SelectedValues[0].Value;
                // A contractor is exported only when a user is selected and has a name; the
                // contractor's company is exported only alongside such a user.
                if (user != null && !string.IsNullOrEmpty(user.Name))
                {
                    Question<ContactCompany> companyQuestion = Session.CurrentGuiProject.Settings.SingleQuestion<ContactCompany>(QuestionFormsId.CompanyFieldId);
                    if (companyQuestion.SelectedValues != null && companyQuestion.SelectedValues.Count > 0)
                    {
                        ContactCompany company = companyQuestion.SelectedValues[0].Value;
                        if (company != null)
                        {
                            _contractorCompany = new NeutralCompany();
                            // Each company or person takes a new id from the generator, and the
                            // person's company reference uses the same id so the two can be linked
                            // in the file.
                            _contractorCompany.id = ReferenceIdGenerator.NextCompanyID;
                            _contractorCompany.Name = company.Name;
                            if (company.Website!=null)
                                _contractorCompany.Website = company.Website.Uri;

                            Question<Logo> companyLogoQuestion = Session.CurrentGuiProject.Settings.SingleQuestion<Logo>(QuestionFormsId.UserCompanyLogoFieldId);
                            if (companyLogoQuestion!=null
                                && companyLogoQuestion.SelectedValues!=null
                                && companyLogoQuestion.SelectedValues.Count>0
                                && companyLogoQuestion.SelectedValues[0].Value.OriginalImage!=null)
                            {
                                _contractorCompany.Logo = new CompanyLogo();
                                _contractorCompany.Logo.ContentType = QuestionFormHelper.GetImageMIME(companyLogoQuestion.SelectedValues[0].Value.OriginalImage);
                                _contractorCompany.Logo.Value = QuestionFormHelper.GetImageByteArray(companyLogoQuestion.SelectedValues[0].Value.OriginalImage);
                            }

                            if (company.AddressCollection != null && company.AddressCollection.Count>0 && company.AddressCollection.ContainsKey("WORK"))
                            {
                                // Only the "WORK" address is exported; it is omitted when the
                                // collection does not contain that key.
                                _contractorCompany.Address = this.CreateAddress(company.AddressCollection["WORK"]);
                            }

                            if (company.PhoneCollection!=null && company.PhoneCollection.Count>0)
                            {
                                _contractorCompany.PhoneNumbers = new PhoneNumberList();
                                List<PhoneNumberListPhone> phoneList = new List<PhoneNumberListPhone>();

                                foreach (KeyValuePair<string, PhoneNumber> phone in company.PhoneCollection)
                                {
                                    // Company phones with an empty number are skipped, so the list
                                    // can end up empty even when the collection is not.
                                    if (!string.IsNullOrEmpty(phone.Value.Number))
                                    {
                                        phoneList.Add(this.CreatePhoneNumber(phone));
                                    }
                                }
                                
                                _contractorCompany.PhoneNumbers.Phone = phoneList.ToArray();
                            }

                            contacts.Add(_contractorCompany);
                        }
                    }

                    _contractor = new NeutralPerson();
                    _contractor.id = ReferenceIdGenerator.NextPersonID;
                    _contractor.Title = user.Title;
                    _contractor.FirstName = user.FirstName;
                    _contractor.MiddleName = string.Empty;
                    _contractor.LastName = user.Name;
                    // The email is empty when the user has no "WORK" entry.
                    _contractor.Email = user.EmailCollection.ContainsKey("WORK") ? user.EmailCollection["WORK"].EmailAddress : "";
                    _contractor.Company = (_contractorCompany != null) ? new CompanyREF() { id = _contractorCompany.id } : null;

                    // Unlike the company, the user's address and email collections are read with
                    // no null check.
                    if (user.AddressCollection.Count > 0 && user.AddressCollection.ContainsKey("WORK"))
                    {
                        _contractor.Address = this.CreateAddress(user.AddressCollection["WORK"]);
                    }

                    if (user.PhoneCollection!=null && user.PhoneCollection.Count>0)
                    {
                        _contractor.PhoneNumbers = new PhoneNumberList();
                        // The array is sized to the whole collection and every phone is copied,
                        // including ones whose number is empty.
                        _contractor.PhoneNumbers.Phone = new PhoneNumberListPhone[user.PhoneCollection.Count];
                        int i = 0;
                        foreach (KeyValuePair<string, PhoneNumber> phone in user.PhoneCollection)
                        {
                            _contractor.PhoneNumbers.Phone[i] = this.CreatePhoneNumber(phone);
                            i++;
                        }
                    }

                    contacts.Add(_contractor);
                }
            }

            // The customer is exported as a person with only a last name, and only when a customer
            // name is set.
            if (!string.IsNullOrEmpty(Session.CurrentGuiProject.ProjectSettingsData.ProjectCustomerName))
            {
                _customer = new NeutralPerson();
                _customer.id = ReferenceIdGenerator.NextPersonID;
                _customer.LastName = Session.CurrentGuiProject.ProjectSettingsData.ProjectCustomerName;

                contacts.Add(_customer);
            }

            // The array holds, in order, the company, the contractor and the customer, each only
            // when it was created.
            return contacts.ToArray();
        }

        private NeutralAddress CreateAddress(ContactAddress address)
        {
            if (address != null)
            {
                return new NeutralAddress()
                           {
                               City = address.Locality,
                               Country = address.Country,
                               PostalCode = address.ZipCode,
                               State = address.Region,
                               Street = address.Street
                           };
            }

            return null;
        }

        private PhoneNumberListPhone CreatePhoneNumber(KeyValuePair<string, PhoneNumber> phoneNumber)
        {
            return new PhoneNumberListPhone()
            {
                Kind = ConvertPhoneNumberKind(phoneNumber.Key),
                Value = phoneNumber.Value.Number
            };
        }

        /// <summary>
        /// Keys are compared case-sensitively. "HOMEFAX" and "WORKFAX" both map to fax, and any
        /// other key maps to other.
        /// </summary>
        private PhoneNumberListPhoneKind ConvertPhoneNumberKind(string phoneCollectionKey)
        {
            if (phoneCollectionKey == "HOME")
            {
                return PhoneNumberListPhoneKind.home;
            }
            if (phoneCollectionKey == "HOMEFAX")
            {
                return PhoneNumberListPhoneKind.fax;
            }
            if (phoneCollectionKey == "MOBILE")
            {
                return PhoneNumberListPhoneKind.mobile;
            }
            if (phoneCollectionKey == "WORK")
            {
                return PhoneNumberListPhoneKind.work;
            }
            if (phoneCollectionKey == "WORKFAX")
            {
                return PhoneNumberListPhoneKind.fax;
            }

            return PhoneNumberListPhoneKind.other;
        }

        private ProjectDescription CreateProjectDescription(ElectricalProject project)
        {
            GuiProject guiProject = Session.CurrentGuiProject;

            ProjectDescription description = new ProjectDescription();

            // The contractor and customer are referenced by the ids assigned in CreateContacts;
            // they are left unset when that person was not exported.
            if (_contractor != null)
            {
                description.Contractor = new PersonREF() { id = _contractor.id };
            }

            if (_customer != null)
            {
                description.Customer = new PersonREF() { id = _customer.id };
            }

            if (!string.IsNullOrEmpty(guiProject.ProjectSettingsData.ProjectName))
            {
                description.Name = guiProject.ProjectSettingsData.ProjectName;
            }

            if (!string.IsNullOrEmpty(guiProject.ProjectSettingsData.ProjectRevision))
            {
                // The project revision is written as the description number.
                description.Number = guiProject.ProjectSettingsData.ProjectRevision;
            }

            if (!string.IsNullOrEmpty(guiProject.ProjectSettingsData.ProjectPlace))
            {
                // The project place is exported as a site address holding only the city.
                description.Site = new NeutralAddress() { City = Session.CurrentGuiProject.ProjectSettingsData.ProjectPlace };
            }

            // No start date is written in the exported description.
            description.StartDateSpecified = false;

            return description;
        }

        /// <summary>
        /// Gets the dialog information.
        /// </summary>
        /// <returns>an information dlg box.</returns>
        private static DialogInformation GetDialogInformation()
        {
            // Open an information messagebox dialog 
            DialogInformation dialogInformation = new DialogInformation
            {
                Title = "Export Neutral File",
                Content = "Are you ready to export",
                Instruction = "This is instruction",
                Icon = DialogIcon.Question
            };
            dialogInformation.AddButtonItem(new DialogButtonItem()
            {
                Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxOk", Session.GuiController.GuiResourceManager),
                Result = DialogButtonResult.OK
            });
            dialogInformation.AddButtonItem(new DialogButtonItem()
            {
                Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxCancel", Session.GuiController.GuiResourceManager),
                Result = DialogButtonResult.Cancel
            });

            return dialogInformation;
        }

        /// <summary>
        /// Browse a dialog box to save XML file.
        /// </summary>
        /// <returns>xml file name</returns>
        private static string BrowseDialog()
        {
            string returnValue = string.Empty;
            string parentDirectory = Environment.CurrentDirectory;

            // Configure save file dialog box 
            FileDialog dialog = new SaveFileDialog();

            string saveTitle = SeLocExtension.GetStringFromKey("SaveProject_SaveTitle", Session.GuiController.GuiResourceManager);
            string saveFilter = SeLocExtension.GetStringFromKey("SaveProject_SaveFilter", Session.GuiController.GuiResourceManager);
            
            string saveDefaultName;
            if (!string.IsNullOrEmpty(Session.GuiController.ProjectPathName))
            {
                 saveDefaultName = Path.GetFileNameWithoutExtension(Session.GuiController.ProjectPathName);
            }
            else
            {
                 saveDefaultName = SeLocExtension.GetStringFromKey("SaveProject_SaveDefaultName", Session.GuiController.GuiResourceManager);
            }

            dialog.Title = saveTitle;
            dialog.DefaultExt = string.Empty;                         // Default file extension
            dialog.FileName = saveDefaultName;
            dialog.Filter = saveFilter + "(*.xml)|*.xml";

            // Show save file dialog box
            bool? result = dialog.ShowDialog();

            // Process save file dialog box results 
            if (result == true)
            {
                // Save document 
                returnValue = dialog.FileName;

                // Test if file ends with .xml, otherwise add it
                if (!returnValue.ToLower(CultureInfo.CurrentCulture).EndsWith(".xml", StringComparison.OrdinalIgnoreCase))
                {
                    returnValue += ".xml";
                }
            }

            // The working directory is restored because the save dialog may have changed it,
            // whether the dialog was confirmed or cancelled.
            Environment.CurrentDirectory = parentDirectory;
            return returnValue;
        }

        /// <summary>
        /// Launch the use case.
        /// </summary>
        /// <param name="SaveProjectPath">Neutral Export path</param>
        /// <param name="IsUserAction">user action (used when logoff).</param>
        /// <param name="IsSaveAsAction">if true, the save file dialog box is opened and the save process canceled is restarted.</param>
        /// <returns>true if succeeded.</returns>
        public bool LaunchUseCase(string SaveProjectPath, bool IsUserAction, bool IsSaveAsAction)
        {
            // The launch path and flags are passed through to the base launcher; the treatment
            // takes its path from the save dialog instead.
            return this.LaunchUseCase(CheckPreConditions, UseCaseTreatment, null, SaveProjectPath, IsUserAction, IsSaveAsAction);
        }
    }
}
