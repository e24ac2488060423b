/*
 * Shows a read-only rich text document chosen by culture from a combo box of improvement program
 * entries. When the combo box loads, it walks ImprovementPrograms and selects the first entry
 * whose culture equals the current UI culture, or the first item if none matched. When the
 * selection changes, the chosen entry's file is read as RTF and replaces the whole content of the
 * rich text box. The two dependency properties carry the entry list and an enabled flag for XAML
 * binding.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Threading;
using System.IO;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    using ImprovementProgram = JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit.ImprovementProgram;

    public partial class ImprovementProgramControl : UserControl
    {
        public ImprovementProgramControl()
        {
            InitializeComponent();
        }

        public IEnumerable<ImprovementProgram> ImprovementPrograms
        {
            get { return (IEnumerable<ImprovementProgram>)GetValue(ImprovementProgramsProperty); }
            set { this.SetValue(ImprovementProgramsProperty, value); }
        }

        /// <summary>
        /// Default is null, so CbxLanguageLoaded selects nothing until a list has been assigned.
        /// </summary>
        public static readonly DependencyProperty ImprovementProgramsProperty =
            DependencyProperty.Register("ImprovementPrograms", typeof(IEnumerable<ImprovementProgram>), typeof(ImprovementProgramControl),
            new UIPropertyMetadata(null));

        public bool ImprovementProgramEnabled
        {
            get { return (bool)this.GetValue(ImprovementProgramEnabledProperty); }
            set { this.SetValue(ImprovementProgramEnabledProperty, value); }
        }

        public static readonly DependencyProperty ImprovementProgramEnabledProperty =
            DependencyProperty.Register("ImprovementProgramEnabled", typeof(bool), typeof(ImprovementProgramControl),
            new UIPropertyMetadata(null));

        private void CbxLanguageSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
                // The as-cast gives null when nothing is selected or the item is another type; the
                // current text is then kept.
                ImprovementProgram selectedImprovementProgram = this.cbxLanguage.SelectedItem as ImprovementProgram;
                // A missing file leaves the previously shown text in place instead of letting the
                // FileStream constructor throw.
                if (selectedImprovementProgram != null && File.Exists(selectedImprovementProgram.ImprovementProgramFile.FullName))
                {
                    // User selects a valid culture in combobox, reset advised text.
                    TextRange documentTextRange = new TextRange(this.rtbImprovementProgramReader.Document.ContentStart, 
                                                                this.rtbImprovementProgramReader.Document.ContentEnd);
                    // Read-only access is enough because the stream is only loaded from, and the
                    // using block disposes it.
                    using (FileStream imprrovementFileStream    = new FileStream(selectedImprovementProgram.ImprovementProgramFile.FullName, FileMode.Open, FileAccess.Read))
                    {
                        // Loading into a range that spans ContentStart to ContentEnd replaces the
                        // entire document rather than appending to it.
                        documentTextRange.Load(imprrovementFileStream, DataFormats.Rtf);
                        imprrovementFileStream.Close();
                    }
            }
        }

        /// <summary>
        /// Event handler for combobox LOADED event
        /// Used to initialize combobox by the Culture attribute of ImprovementPrograms
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CbxLanguageLoaded(object sender, RoutedEventArgs e)
        {
            if ((ImprovementPrograms != null) && (this.cbxLanguage.Items.Count >= 0))
            {
                foreach (ImprovementProgram improvementProgram in ImprovementPrograms)
                {
                    // CultureInfo.Equals needs an exact culture match, so a UI culture of fr-FR
                    // does not match an entry whose culture is fr.
                    if (improvementProgram.Culture.Equals(Thread.CurrentThread.CurrentUICulture))
                    {
                        this.cbxLanguage.SelectedValue = improvementProgram;
                        break;
                    }
                }

                // Still null when no entry matched the UI culture, so the first item is chosen
                // instead.
                if (this.cbxLanguage.SelectedValue == null)
                {
                    // if UI Culture doesn't exist select first element of Improvement Program Culture
                    this.cbxLanguage.SelectedIndex = 0;
                }
            }
        }
    }
}
