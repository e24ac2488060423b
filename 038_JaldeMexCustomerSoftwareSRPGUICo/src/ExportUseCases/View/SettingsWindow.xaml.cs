using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ExportUseCases.View
{
    /// <summary>
    /// Interaction logic for SettingsWindow.xaml
    /// </summary>
    public partial class SettingsWindow : Window
    {
        #region Fields

        /// <summary>
        /// Set by any change event from the watched questions and never reset to false by this
        /// window.
        /// </summary>
        private bool _pendingChanges;
        /// <summary>
        /// True only when the window was closed with the OK button; closing it any other way leaves
        /// it false.
        /// </summary>
        private bool _ok;
        private ReportForm settings;

        #endregion

        #region Properties

        public bool PendingChanges
        {
            get { return _pendingChanges; }
            set
            {
                _pendingChanges = value;
            }
        }

        public bool Ok
        {
            get { return _ok; }
            set { _ok = value; }
        }

        #endregion

        #region Ctor

        public SettingsWindow(ReportForm settings)
        {
            this.settings = settings;

            InitializeComponent();

            // The control edits the caller's form directly, so nothing is copied back on OK.
            settingsControl.QuestionFormSource = settings;

            InitializeListeners();
        }

        /// <summary>
        /// Only the user, logo, company and the four project questions mark the window as changed;
        /// edits to other questions do not.
        /// </summary>
        private void InitializeListeners()
        {
            OkButton.Click += (sender, e) =>
                                  {
                                      Ok = true;
                                      Close();
                                  };

            CancelButton.Click += (sender, e) =>
                                  {
                                      Ok = false;
                                      Close();
                                  };

            // A missing question returns null here and is simply not watched.
            var question = settings.SingleQuestion<Person>(QuestionFormsId.UserFieldId);
            if (question != null)
            {
                question.PropertyChanged += question_PropertyChanged;
                question.SelectedValuesChanged += question_SelectedValuesChanged;

                // Values added after this point get no value-level handler, but adding them still
                // raises SelectedValuesChanged.
                foreach (var questionValue in question.SelectedValues)
                {
                    questionValue.Value.PropertyChanged += Value_PropertyChanged;
                }
            }

            var logo = settings.SingleQuestion<Logo>(QuestionFormsId.UserCompanyLogoFieldId);
            if (logo != null)
            {
                logo.PropertyChanged += question_PropertyChanged;
                logo.SelectedValuesChanged += question_SelectedValuesChanged;

                foreach (var questionValue in logo.SelectedValues)
                {
                    questionValue.Value.PropertyChanged += Value_PropertyChanged;
                }
            }

            var company = settings.SingleQuestion<Company>(QuestionFormsId.CompanyFieldId);
            if (company != null)
            {
                company.PropertyChanged += question_PropertyChanged;
                company.SelectedValuesChanged += question_SelectedValuesChanged;

                foreach (var questionValue in company.SelectedValues)
                {
                    questionValue.Value.PropertyChanged += Value_PropertyChanged;
                }
            }

            // The string questions only watch the question and its selection, not the properties
            // of each value.
            var projectName = settings.SingleQuestion<string>("Project_Name");
            if (projectName != null)
            {
                projectName.PropertyChanged += question_PropertyChanged;
                projectName.SelectedValuesChanged += question_SelectedValuesChanged;
            }

            var projectRevision = settings.SingleQuestion<string>("Project_Revision");
            if (projectRevision != null)
            {
                projectRevision.PropertyChanged += question_PropertyChanged;
                projectRevision.SelectedValuesChanged += question_SelectedValuesChanged;
            }

            var projectPlace = settings.SingleQuestion<string>("Project_Place");
            if (projectPlace != null)
            {
                projectPlace.PropertyChanged += question_PropertyChanged;
                projectPlace.SelectedValuesChanged += question_SelectedValuesChanged;
            }

            var projectCustomerName = settings.SingleQuestion<string>("Project_CustomerName");
            if (projectCustomerName != null)
            {
                projectCustomerName.PropertyChanged += question_PropertyChanged;
                projectCustomerName.SelectedValuesChanged += question_SelectedValuesChanged;
            }

            Closed += (sender, e) =>
                          {
                              foreach (Question watched in new Question[] { question, logo, company, projectName, projectRevision, projectPlace, projectCustomerName })
                              {
                                  if (watched != null)
                                  {
                                      watched.PropertyChanged -= question_PropertyChanged;
                                      watched.SelectedValuesChanged -= question_SelectedValuesChanged;
                                  }
                              }
                              // Only the user, logo and company values were given a value-level handler.
                              if (question != null)
                              {
                                  foreach (var questionValue in question.SelectedValues)
                                  {
                                      questionValue.Value.PropertyChanged -= Value_PropertyChanged;
                                  }
                              }
                              if (logo != null)
                              {
                                  foreach (var questionValue in logo.SelectedValues)
                                  {
                                      questionValue.Value.PropertyChanged -= Value_PropertyChanged;
                                  }
                              }
                              if (company != null)
                              {
                                  foreach (var questionValue in company.SelectedValues)
                                  {
                                      questionValue.Value.PropertyChanged -= Value_PropertyChanged;
                                  }
                              }
                          };
        }

        private void Value_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PendingChanges = true;
        }

        private void question_SelectedValuesChanged(object sender, System.EventArgs e)
        {
            PendingChanges = true;
        }

        private void question_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PendingChanges = true;
        }

        #endregion
    }
}
