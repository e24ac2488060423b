/*
 * Shows a licence agreement and an optional country-specific clause as RTF text in two rich text
 * boxes, with the control bound to itself. The Eula property supplies the licences for the
 * language combo box, and each combo box's Loaded handler picks a first selection. That selection
 * fires the matching SelectionChanged handler, which loads the chosen file into its reader.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    [CoverageExclude]
    public sealed partial class LicenseAgreementControl
    {
        /// <summary>
        /// The Eula is read by cbxLanguage_Loaded to find a licence matching the UI culture, so it
        /// must be set before the combo box loads.
        /// </summary>
        public static readonly DependencyProperty EulaProperty = DependencyProperty.Register("Eula", typeof(Eula), typeof(LicenseAgreementControl), new FrameworkPropertyMetadata(null));
        /// <summary>
        /// Holds the number of country-specific clauses found when that combo box loads.
        /// </summary>
        public static readonly DependencyProperty SpecificClauseCountProperty = DependencyProperty.Register("SpecificClauseCount", typeof(int), typeof(LicenseAgreementControl), new FrameworkPropertyMetadata(null));

        public Eula Eula
        {
            get
            {
                return (Eula) GetValue(EulaProperty);
            }
            set
            {
                SetValue(EulaProperty, value);
            }
        }

        public int SpecificClauseCount
        {
            get { return (int) GetValue(SpecificClauseCountProperty); }
            set { SetValue(SpecificClauseCountProperty, value); }
        }

        public LicenseAgreementControl()
        {
            InitializeComponent();
            // Binding to the control itself lets the XAML bind straight to Eula and
            // SpecificClauseCount.
            DataContext = this;
        }

        private void cbxLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var license = cbxLanguage.SelectedItem as LicenseAgreement;

            // A non-licence selection, or a licence whose file no longer exists, leaves the
            // reader's current text in place.
            if ((license != null) && File.Exists(license.License.FullName))
            {
                // The range covers the whole document, so loading RTF into it replaces the earlier
                // licence text instead of appending to it.
                var textRange = new TextRange(rtbLicenseReader.Document.ContentStart, rtbLicenseReader.Document.ContentEnd);
                var fStream = new FileStream(license.License.FullName, FileMode.Open, FileAccess.Read);
                textRange.Load(fStream, DataFormats.Rtf);
                fStream.Close();
            }
        }

        private void cbxCountrySpecific_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var specificClause = cbxCountrySpecific.SelectedItem as SpecificClause;

            // The clause text is loaded into its own reader, in the same way as the licence text.
            if (specificClause != null && File.Exists(specificClause.Clause.FullName))
            {
                var textRange = new TextRange(rtbSpecificClauseReader.Document.ContentStart, rtbSpecificClauseReader.Document.ContentEnd);
                var fStream = new FileStream(specificClause.Clause.FullName, FileMode.Open, FileAccess.Read);
                textRange.Load(fStream, DataFormats.Rtf);
                fStream.Close();
            }
        }

        private void cbxLanguage_Loaded(object sender, RoutedEventArgs e)
        {
            if (cbxLanguage.Items.Count >= 0)
            {
                // The first licence whose culture equals the current thread's UI culture is
                // chosen. For example, with French and German licences under a German UI, the
                // German one is selected.
                foreach (LicenseAgreement license in Eula.Licenses)
                {
                    if (license.Culture.Equals(System.Threading.Thread.CurrentThread.CurrentUICulture))
                    {
                        cbxLanguage.SelectedValue = license;
                        break;
                    }
                }
                // When no licence matches the UI culture, the first item is selected instead.
                if (cbxLanguage.SelectedValue == null)
                {
                    cbxLanguage.SelectedIndex = 0;
                }
            }
        }

        private void cbxCountrySpecific_Loaded(object sender, RoutedEventArgs e)
        {
            // The count is taken from the combo box's items at load time, not from the Eula.
            SpecificClauseCount = cbxCountrySpecific.Items.Count;
            if (cbxCountrySpecific.Items.Count >= 0)
            {
                cbxCountrySpecific.SelectedIndex = 0;
            }
        }
    }
}
