namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIExportToDWGUseCase
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Resources;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media;
    using Helpers;
    using Infrastructure.CommonTools;
    using CompositeApplication.Infrastructure.Data;
    using CompositeApplication.Infrastructure.Helpers;
    using Kernel.Controller.ProjectUseCases;
    using Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.Kernel.ExportNeutralFile.Data;
    using JaldeMex.Kernel.ExportNeutralFile.Utilities;
    using Kernel.Notifying;
    using Newtonsoft.Json;
    using Pace.QuestionForms.Shared;
    using Resources;
    using RestSharp;
    using Pace.ShellToolkit.Controls.DialogBox;
    using ViewModel;
    using View;
    using GuiUseCaseExceptions;
    using IdqsFoundations.ContactManagement;
    using Kernel.Controller;
    using System.Windows.Threading;
    using System.Xml;
    using Address = JaldeMex.Kernel.ExportNeutralFile.Data.Address;
    using Company = JaldeMex.Kernel.ExportNeutralFile.Data.Company;
    using CompanyLogo = JaldeMex.Kernel.ExportNeutralFile.Data.CompanyLogo;
    using ElectricalProject = JaldeMex.Kernel.ExportNeutralFile.Data.ElectricalProject;
    using Person = JaldeMex.Kernel.ExportNeutralFile.Data.Person;

    public class GUIUseCaseExportToDWG : GUIUseCase
    {
        /// <summary>
        /// These three fields carry state from CreateContacts to CreateProjectDescription within
        /// one export. Because they are static, they are shared by every instance of this use case.
        /// </summary>
        private static Person _customer;
        private static Person _contractor;
        private static Company _contractorCompany;
        private DialogWindow _exportDetailsWindow;
        private ProgressBar _calculationProgressBar;
        private AdornerLayer _mainAdornerLayer;
        private DialogAdorner _dailogAdorner;
        /// <summary>
        /// A new worker and a new progress window are created for each export request. These fields
        /// always point to the most recent ones.
        /// </summary>
        private BackgroundWorker _workerProcess;       
        private DialogWindow _progressWindow;

        public GUIUseCaseExportToDWG(GUIController theParentController)
            : base(theParentController)
        {
        }

        protected override bool CheckPreConditions(params object[] LaunchParameters)
        {
            bool success = true;
            // The use case runs only when the current solution is valid, as reported by the GUI
            // controller.
            success = Session.GuiController.SolutionValidity;
            return success;
        }

        protected override bool CheckPostConditions(params object[] LaunchParameters)
        {
            return true;
        }

        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            // The view is disabled while the details dialog is modal. A started export keeps it
            // disabled until the worker's completed handler re-enables it.
            Session.GuiController.DisableView(true);

            try
            {
                ExportToDWGViewModel model = CreateModel();
                ShowExportDetailsDialog(model);
            }
            catch (Exception generalException)
            {
                ShowMessage(new GuiUseCaseException(GuiUseCaseExceptionCodeEnumeration.UnknownException, GuiUseCaseExceptionDictionaryAccessor.Instance, new StringParameter(generalException.Message)));
            }
            finally
            {
                if (_workerProcess == null || !_workerProcess.IsBusy)
                {
                    Session.GuiController.DisableView(false);
                }
            }

            return true;
        }

        public bool LaunchUseCase()
        {
            return base.LaunchUseCase(CheckPreConditions, UseCaseTreatment, CheckPostConditions);
        }

        private void ShowExportDetailsDialog(ExportToDWGViewModel userInformation)
        {
            var exportDialog = new ExportDWG();
            exportDialog.ExportRequested += exportDialog_ExportRequested;
            exportDialog.CloseRequested += exportDialog_CloseRequested;
            exportDialog.DataContext = userInformation;

            var information = GetDialogInformation(exportDialog);
            
            _exportDetailsWindow = new DialogWindow(Application.Current.MainWindow, information);
            _exportDetailsWindow.ShowDialog();
        }

        private void exportDialog_CloseRequested(object sender, EventArgs e)
        {
            CloseExportDetailsWindow();
        }

        private void CloseExportDetailsWindow()
        {
            if (_exportDetailsWindow != null)
            {
                _exportDetailsWindow.Close();
            }
        }

        private void exportDialog_ExportRequested(object sender, ExportEventArguments e)
        {
            // The details dialog is closed before the background request starts, so the modal
            // ShowDialog call returns and the progress window takes its place.
            CloseExportDetailsWindow();
            // Each request gets a unique file name, for example "<temp>\3f2a...c1.xml", so
            // concurrent or repeated exports never overwrite each other's neutral file.
            var saveProjectPath = Path.GetTempPath() + System.Guid.NewGuid().ToString() + ".xml";
            string serviceUrl = GetServiceUrl();

            InitializeBackGroundWorker();
            // CurrentUICulture is read here, on the UI thread, and passed along. Reading it later
            // inside the worker would give the worker thread's culture instead.
            InitializeProgressWindow(new WorkerData(saveProjectPath, serviceUrl, e.ExportData, CultureInfo.CurrentUICulture));
        }

        private static string GetServiceUrl()
        {
            try
            {
                var doc = new XmlDocument();
                doc.Load(ElectricalResourcesResources.ParametersDirectory + "SyndicationUris.xml");
                XmlNode node;
                // The Prod or Integ entry is chosen by the session's services switch. Both entries
                // must exist in SyndicationUris.xml under Datas/Foliotage/Url.
                if (Session.UseProductionServices)
                {
                    node = doc.SelectSingleNode("Datas/Foliotage/Url[@Server='Prod']");
                }
                else
                {
                    node = doc.SelectSingleNode("Datas/Foliotage/Url[@Server='Integ']");
                }
                return node.InnerText;
            }
            catch (Exception)
            {
                // Any failure to read the parameters file or find the node yields an empty URL.
                // The error then surfaces later, when the request is posted, and the catch in
                // GenerateFoliotage reports it as an unknown exception.
                return string.Empty;
            }
        }

        private static WorkerResult GenerateFoliotage(ExportToDWGViewModel model, string saveProjectPath, string serviceUrl, CultureInfo uiCulture)
        {
            bool exportSuccessFull = ExportNeutralFile(saveProjectPath);
            GuiUseCaseException exception = null;
            // Both a failed export and a missing output file are reported as NoNeutral_Data. The
            // file check guards against a use case that reports success without writing anything.
            if (exportSuccessFull)
            {
                if (File.Exists(saveProjectPath))
                {
                    try
                    {
                        // The worker thread does not inherit the UI thread's culture, so the
                        // culture captured on the UI thread is applied here. CreateRequestHeader
                        // then sends the user's UI language, for example "fr-FR", and not the
                        // worker's default.
                        Thread.CurrentThread.CurrentUICulture = uiCulture;
                        Thread.CurrentThread.CurrentCulture = uiCulture;
                        var restClient = new RestClient(serviceUrl);
                        ConversionRequest conversionRequest = CreateRequestHeader(model, saveProjectPath);
                        var postValidateRequest = PostRequest(conversionRequest);
                        // Every outcome, including success, comes back as a GuiUseCaseException. A
                        // Created status yields the RequestSent code, so the completed handler
                        // shows a message whether or not the request was accepted.
                        exception = HandleResponse(restClient, postValidateRequest);

                        // The temporary file is deleted once the request was sent. If the
                        // service call throws, the catch below deletes it as well.
                        DeleteTempFile(saveProjectPath);
                    }
                    catch (Exception generalException)
                    {
                        exception = new GuiUseCaseException(GuiUseCaseExceptionCodeEnumeration.UnknownException, GuiUseCaseExceptionDictionaryAccessor.Instance, new StringParameter(generalException.Message));
                        DeleteTempFile(saveProjectPath);
                    }
                }
                else
                {
                    exception = new GuiUseCaseException(GuiUseCaseExceptionCodeEnumeration.NoNeutral_Data, GuiUseCaseExceptionDictionaryAccessor.Instance, null);
                }
            }
            else
            {
                exception = new GuiUseCaseException(GuiUseCaseExceptionCodeEnumeration.NoNeutral_Data, GuiUseCaseExceptionDictionaryAccessor.Instance, null);
            }
            // The success flag is true even when the export or the request failed. The outcome is
            // carried only by the exception code.
            return new WorkerResult(true, exception);
        }

        private static void DeleteTempFile(string saveProjectPath)
        {
            try
            {
                if (File.Exists(saveProjectPath))
                {
                    File.Delete(saveProjectPath);
                }
            }
            catch
            {
                Trace.WriteLine("Unable to delete file.");
            }
        }

        private static GuiUseCaseException HandleResponse(RestClient restClient, RestRequest postValidateRequest)
        {
            IRestResponse response = restClient.Post(postValidateRequest);
            GuiUseCaseException exception = null;
            // Only HTTP 201 Created counts as accepted. Any other status, including 200 OK, is
            // reported as not completed.
            if (response.StatusCode == HttpStatusCode.Created)
            {
                exception = new GuiUseCaseException(GuiUseCaseExceptionCodeEnumeration.RequestSent, GuiUseCaseExceptionDictionaryAccessor.Instance, null);
            }
            else if (response.StatusDescription == null)
            {
                exception = new GuiUseCaseException(GuiUseCaseExceptionCodeEnumeration.ExportDwg_ServiceError, GuiUseCaseExceptionDictionaryAccessor.Instance, null);
            }
            else
            {
                exception = new GuiUseCaseException(GuiUseCaseExceptionCodeEnumeration.RequestNotCompleted, GuiUseCaseExceptionDictionaryAccessor.Instance, new StringParameter(response.StatusDescription));
            }
            return exception;
        }

        private static RestRequest PostRequest(ConversionRequest conversionRequest)
        {
            var submitMailService = new RestRequest(Method.POST);
            submitMailService.RequestFormat = RestSharp.DataFormat.Json;
            // The body is serialized with Json.NET and added as a raw request body. Its content
            // type is the one named here, "text/json".
            submitMailService.AddParameter("text/json", JsonConvert.SerializeObject(conversionRequest), ParameterType.RequestBody);
            return submitMailService;
        }

        private static ConversionRequest CreateRequestHeader(ExportToDWGViewModel model, string saveProjectPath)
        {
            return new ConversionRequest
            {
                Company = model.CompanyName,
                FirstName = model.FirstName,
                Language = Thread.CurrentThread.CurrentUICulture.Name,
                LastName = model.LastName,
                MailAddress = model.EmailAddress,
                ProjectName = model.ProjectName,
                Website = model.Website,
                NeutralFile = Base64Encoder.EncodeTo64(File.ReadAllText(saveProjectPath))
            };
        }

        private static ExportToDWGViewModel CreateModel()
        {
            var model = new ExportToDWGViewModel();
            GuiProject project = Session.CurrentGuiProject;
            // An empty project name leaves the model's default in place instead of overwriting it
            // with an empty string.
            if (!string.IsNullOrEmpty(project.ProjectSettingsData.ProjectName))
            {
                model.ProjectName = project.ProjectSettingsData.ProjectName;
            }
            var contact = Session.CurrentGuiProject.Settings.SingleQuestion<IdqsFoundations.ContactManagement.Person>(QuestionFormsId.UserFieldId);
            if (contact.SelectedValues.Count > 0)
            {
                var person = contact.SelectedValues[0].Value;
                if (person != null)
                {
                    var companies = Session.CurrentGuiProject.Settings.SingleQuestion<IdqsFoundations.ContactManagement.Company>(QuestionFormsId.CompanyFieldId);
                    if (companies.SelectedValues != null && companies.SelectedValues.Count > 0)
                    {
                        var company = companies.SelectedValues[0].Value;
                        if (company != null)
                        {
                            if (!string.IsNullOrEmpty(company.Name))
                            {
                                model.CompanyName = company.Name;
                            }
                            if (company.Website != null)
                            {
                                model.Website = company.Website.Uri;
                            }
                        }
                    }

                    if (!string.IsNullOrEmpty(person.FirstName))
                    {
                        model.FirstName = person.FirstName;
                    }
                    // The e-mail is taken only from the work entry. A person who has only other
                    // e-mail kinds gets an empty address.
                    if (person.EmailCollection.Count > 0)
                    {
                        model.EmailAddress = person.EmailCollection.ContainsKey(Keys.WorkTypeKey) ? person.EmailCollection[Keys.WorkTypeKey].EmailAddress : "";
                    }
                }
            }
            return model;
        }

        private static bool ExportNeutralFile(string saveProjectPath)
        {
            bool requestSuccessFull = false;
            try
            {
                var project = new JaldeMex.Kernel.ExportNeutralFile.Data.ElectricalProject();
                // Contacts must be built before the description: CreateContacts fills the static
                // _contractor and _customer fields that CreateProjectDescription reads to set its
                // references. Swapping these two lines would export a description with no
                // contractor or customer reference.
                project.Contacts = CreateContacts();
                project.Description = CreateProjectDescription();
                // If the kernel does not return an export use case of the expected type, nothing
                // is written and the export is treated as failed.
                var useCase = Session.KernelController.GetUseCase(KernelUseCaseTypeEnumeration.UseCaseExportNeutralFile) as UseCaseExportNeutralFile;
                if (useCase != null)
                {
                    requestSuccessFull = useCase.LaunchUseCase(saveProjectPath, project);
                }
            }
            catch
            {
                requestSuccessFull = false;
            }
            return requestSuccessFull;
        }

        private static DialogInformation GetDialogInformation(object exportList)
        {
            var dialogInformation = new DialogInformation
            {
                Title = GuiControllerResource.ExportDwg_Title,
                Content = null,
                Instruction = null,
                ExclusiveOptions = false,
                Icon = DialogIcon.Information,
                CustomContent = exportList
            };
            return dialogInformation;
        }

        private static object[] CreateContacts()
        {
            var contactElements = new List<object>();

            //reset references
            _contractor = null;
            _contractorCompany = null;
            _customer = null;

            var contactQuestion = Session.CurrentGuiProject.Settings.SingleQuestion<IdqsFoundations.ContactManagement.Person>(QuestionFormsId.UserFieldId);
            if (contactQuestion.SelectedValues.Count > 0)
            {
                var person = contactQuestion.SelectedValues[0].Value;
                // A contractor is exported only when a person is selected and has a last name. A
                // company without such a person is never exported.
                if (person != null && !string.IsNullOrEmpty(person.Name))
                {
                    var companyQuestion = Session.CurrentGuiProject.Settings.SingleQuestion<IdqsFoundations.ContactManagement.Company>(QuestionFormsId.CompanyFieldId);
                    if (companyQuestion.SelectedValues != null && companyQuestion.SelectedValues.Count > 0)
                    {
                        var company = companyQuestion.SelectedValues[0].Value;
                        if (company != null)
                        {
                            _contractorCompany = new Company();

                            _contractorCompany.id = ReferenceIdGenerator.NextCompanyID;
                            _contractorCompany.Name = company.Name;

                            if (company.Website != null)
                            {
                                _contractorCompany.Website = company.Website.Uri;
                            }

                            var exportLogo = Session.CurrentGuiProject.Settings.SingleQuestion<Logo>(QuestionFormsId.UserCompanyLogoFieldId);
                            if (exportLogo != null && (exportLogo.SelectedValues != null && (exportLogo.SelectedValues.Count > 0 && exportLogo.SelectedValues[0].Value.OriginalImage != null)))
                            {
                                _contractorCompany.Logo = new CompanyLogo
                                                              {
                                                                  ContentType = QuestionFormHelper.GetImageMIME(exportLogo.SelectedValues[0].Value.OriginalImage),
                                                                  Value = QuestionFormHelper.GetImageByteArray(exportLogo.SelectedValues[0].Value.OriginalImage)
                                                              };
                            }
                            if (company.AddressCollection != null && company.AddressCollection.Count > 0)
                            {
                                _contractorCompany.Address = CreateAddress(company.AddressCollection[Keys.WorkTypeKey]);
                            }
                            if (company.PhoneCollection != null && company.PhoneCollection.Count > 0)
                            {
                                _contractorCompany.PhoneNumbers = new PhoneNumberList();

                                var exportPhoneNumbers = new List<PhoneNumberListPhone>();
                                foreach (var phoneNumber in company.PhoneCollection)
                                {
                                    // Company phone entries with an empty number are skipped, so
                                    // the exported array can be shorter than the collection.
                                    if (!string.IsNullOrEmpty(phoneNumber.Value.Number))
                                    {
                                        exportPhoneNumbers.Add(CreatePhoneNumber(phoneNumber));
                                    }
                                }
                                _contractorCompany.PhoneNumbers.Phone = exportPhoneNumbers.ToArray();
                            }

                            // The company is added before the person, so it precedes the person
                            // that references it.
                            contactElements.Add(_contractorCompany);
                        }
                    }

                    _contractor = new Person();

                    _contractor.id = ReferenceIdGenerator.NextPersonID;
                    _contractor.Title = person.Title;
                    _contractor.FirstName = person.FirstName;
                    _contractor.MiddleName = string.Empty; 
                    _contractor.LastName = person.Name;
                    _contractor.Email = person.EmailCollection.ContainsKey(Keys.WorkTypeKey) ? person.EmailCollection[Keys.WorkTypeKey].EmailAddress : "";
                    // The person points to the company by id only. The company must be added to
                    // the contact list so that this reference resolves in the neutral file.
                    _contractor.Company = _contractorCompany != null ? new CompanyREF { id = _contractorCompany.id } : null;
                    if (person.AddressCollection.Count > 0)
                    {
                        _contractor.Address = CreateAddress(person.AddressCollection[Keys.WorkTypeKey]);
                    }

                    if (person.PhoneCollection != null && person.PhoneCollection.Count > 0)
                    {
                        _contractor.PhoneNumbers = new PhoneNumberList();
                        // Person phones are copied one for one, empty numbers included, so this
                        // array always has exactly as many entries as the collection.
                        _contractor.PhoneNumbers.Phone = new PhoneNumberListPhone[person.PhoneCollection.Count];
                        int index = 0;
                        foreach (var phoneNumber in person.PhoneCollection)
                        {
                            _contractor.PhoneNumbers.Phone[index] = CreatePhoneNumber(phoneNumber);
                            index++;
                        }
                    }
                    contactElements.Add(_contractor);
                }
            }

            // The customer exists only as a last name taken from the project settings. No other
            // contact details are exported for it.
            if (!string.IsNullOrEmpty(Session.CurrentGuiProject.ProjectSettingsData.ProjectCustomerName))
            {
                _customer = new Person();

                _customer.id = ReferenceIdGenerator.NextPersonID;
                _customer.LastName = Session.CurrentGuiProject.ProjectSettingsData.ProjectCustomerName;

                contactElements.Add(_customer);
            }
            return contactElements.ToArray();
        }

        private static PhoneNumberListPhone CreatePhoneNumber(KeyValuePair<string, PhoneNumber> phoneNumber)
        {
            return new PhoneNumberListPhone
                       {
                           Kind = ConvertPhoneNumberKind(phoneNumber.Key),
                           Value = phoneNumber.Value.Number
                       };
        }

        private static PhoneNumberListPhoneKind ConvertPhoneNumberKind(string phoneCollectionKey)
        {
            if (phoneCollectionKey == Keys.HomeTypeKey)
            {
                return PhoneNumberListPhoneKind.home;
            }

            // The home fax and the work fax both map to the same fax kind, so the distinction
            // between them is lost in the export. Any key not listed here becomes other.
            if (phoneCollectionKey == Keys.HomeFaxTypeKey)
            {
                return PhoneNumberListPhoneKind.fax;
            }

            if (phoneCollectionKey == Keys.MobileTypeKey)
            {
                return PhoneNumberListPhoneKind.mobile;
            }

            if (phoneCollectionKey == Keys.WorkTypeKey)
            {
                return PhoneNumberListPhoneKind.work;
            }

            if (phoneCollectionKey == Keys.WorkFaxTypeKey)
            {
                return PhoneNumberListPhoneKind.fax;
            }

            return PhoneNumberListPhoneKind.other;
        }

        private static Address CreateAddress(JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement.Address address)
        {
            if (address != null)
            {
                // Field names differ between the two models: Locality maps to City, ZipCode to
                // PostalCode and Region to State.
                return new Address { City = address.Locality, Country = address.Country, PostalCode = address.ZipCode, State = address.Region, Street = address.Street };
            }
            return null;
        }

        private static ProjectDescription CreateProjectDescription()
        {
            var project = Session.CurrentGuiProject;
            var description = new ProjectDescription();

            if (_contractor != null)
            {
                description.Contractor = new PersonREF { id = _contractor.id };
            }

            if (_customer != null)
            {
                description.Customer = new PersonREF { id = _customer.id };
            }

            if (!string.IsNullOrEmpty(project.ProjectSettingsData.ProjectName))
            {
                description.Name = project.ProjectSettingsData.ProjectName;
            }
            if (!string.IsNullOrEmpty(project.ProjectSettingsData.ProjectRevision))
            {
                description.Number = project.ProjectSettingsData.ProjectRevision;
            }
            if (!string.IsNullOrEmpty(project.ProjectSettingsData.ProjectPlace))
            {
                description.Site = new Address { City = Session.CurrentGuiProject.ProjectSettingsData.ProjectPlace };
            }
            // No start date is exported. The flag stops the serializer from writing the date
            // field.
            description.StartDateSpecified = false;

            return description;
        }

        private void InitializeBackGroundWorker()
        {
            _workerProcess = new BackgroundWorker();

            _workerProcess.DoWork += WorkerProcessDoWork;
            _workerProcess.RunWorkerCompleted += WorkerProcessRunWorkerCompleted;

            _workerProcess.WorkerReportsProgress = false;
            _workerProcess.WorkerSupportsCancellation = true;
        }

        private void InitializeProgressWindow(WorkerData data)
        {
            _progressWindow = null;

            Window mainWindow = Application.Current.MainWindow;
            var mainElement = (FrameworkElement)mainWindow.Content;

            // The main view stays disabled until the worker completes. The completed handler
            // re-enables it, as does ProgressWindowClosing once the worker is idle.
            Session.GuiController.DisableView(true);

            _mainAdornerLayer = AdornerLayer.GetAdornerLayer(mainElement);
            _dailogAdorner = new DialogAdorner(mainElement);
            _mainAdornerLayer.Add(_dailogAdorner);

            string text = CompositeApplication.Infrastructure.CommonTools.SeLocExtension.GetStringFromKey("RDA_MessageDWGRequest", Session.GuiController.GuiResourceManager);
            _calculationProgressBar = new ProgressBar
            {
                Minimum = 0,
                Maximum = 100,
                Width = 300,
                Margin = new Thickness(0, 20, 0, 20),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                IsIndeterminate = true
            };

            var dialogInformation = new DialogInformation
            {
                Title = GuiControllerResource.ExportDwg_Title,
                Instruction = text,
                Icon = DialogIcon.Wait,
                CustomContent = _calculationProgressBar
            };

            _progressWindow = new DialogWindow(mainWindow, dialogInformation);

            _progressWindow.Closing += ProgressWindowClosing;

            _progressWindow.Show();

            // The dispatcher is allowed to render the progress window before the worker starts, so
            // the wait dialog is visible while the request runs.
            WPFHelpers.WaitForPriority(DispatcherPriority.Background);
            WPFHelpers.StartWaitCursor();
            
            _workerProcess.RunWorkerAsync(data);
        }

        private void WorkerProcessDoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                var data = e.Argument as WorkerData;

                if (data != null)
                {
                    // Without a WorkerData argument, no result is set and the completed handler
                    // shows no message.
                    e.Result = GenerateFoliotage(data.ViewModel, data.FilePath, data.ServiceUrl, data.ExportCulture);
                }
            }
            catch (Exception generalException)
            {
                // Unlike GenerateFoliotage, an unexpected failure here is flagged false. The
                // message shown still comes from the exception.
                e.Result = new WorkerResult(false, new GuiUseCaseException(GuiUseCaseExceptionCodeEnumeration.UnknownException, GuiUseCaseExceptionDictionaryAccessor.Instance, new StringParameter(generalException.Message)));
            }
        }

        private void WorkerProcessRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // This handler runs on the UI thread, so the cursor, the view and the windows are
            // restored here rather than in DoWork.
            WPFHelpers.StopWaitCursor();
            Session.GuiController.DisableView(false);

            if (_progressWindow != null)
            {
                // The adorner that dims the main window is removed together with the progress
                // window. Only one of each is tracked per export.
                _mainAdornerLayer.Remove(_dailogAdorner);
                _progressWindow.Close();
            }

            if (e.Result != null)
            {
                var result = e.Result as WorkerResult;

                ShowMessage(result.Result);
            }
        }

        private void ProgressWindowClosing(object sender, CancelEventArgs e)
        {
            // The progress window cannot be closed while the worker is busy. It closes only from
            // WorkerProcessRunWorkerCompleted, once the work is done.
            if (_workerProcess.IsBusy)
            {
                e.Cancel = true;
                return;
            }

            e.Cancel = false;
            Session.GuiController.DisableView(false);
            WPFHelpers.StopWaitCursor();
        }

        private static void ShowMessage(GuiUseCaseException exception)
        {
            MessagesNotifier.Instance.Notify(MessageBehavior.Display, exception.LocalizedMessage);
        }
    }
}
