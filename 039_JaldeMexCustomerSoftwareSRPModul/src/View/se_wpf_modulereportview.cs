using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms;
using System.Xml.XPath;
using TXTextControl;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleReport.View.Resources;
using Binding = System.Windows.Data.Binding;
using DataFormats = System.Windows.DataFormats;
using MessageBox = System.Windows.MessageBox;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;
using PropertyChangedEventHandler = System.ComponentModel.PropertyChangedEventHandler;
using UserControl = System.Windows.Controls.UserControl;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
	public partial class SE_WPF_ModuleReportView : UserControl, ISE_WPF_ModuleReportView, ISRPBaseModuleView, IDisposable
	{
		public SE_WPF_ModuleReportView()
		{
			InitializeComponent();

			textControl = new TextControl();
			textControl.CreateControl();

			textControl.MouseEnter += textControl_MouseEnter;
			textControl.MouseLeave += textControl_MouseLeave;
			textControl.PreviewKeyDown += textControl_PreviewKeyDown;
			textControl.DocumentLinkClicked += textControl_DocumentLinkClicked;
		}

		public static ComponentResourceManager ReportViewResourceManager = new ComponentResourceManager(typeof(SE_WPF_ModuleReportViewResource));

		private readonly TextControl textControl;

		public static readonly DependencyProperty dpReportStreamProperty = DependencyProperty.Register("dpReportStream", typeof(Stream), typeof(SE_WPF_ModuleReportView), new FrameworkPropertyMetadata(null, OndpReportStreamChanged));

		public Stream dpReportStream {
			get { return (Stream)GetValue(dpReportStreamProperty); }
			set { SetValue(dpReportStreamProperty, value); }
		}

		private static void OndpReportStreamChanged(DependencyObject d, DependencyPropertyChangedEventArgs ReportStream)
		{
			((SE_WPF_ModuleReportView)d).OndpReportStreamChanged(ReportStream);
		}

		protected virtual void OndpReportStreamChanged(DependencyPropertyChangedEventArgs ReportStream)
		{
			// The cast assumes the bound value is a MemoryStream; any other Stream type throws
			// here, while null reaches UpdateStream and clears the view.
			UpdateStream((MemoryStream)ReportStream.NewValue);
		}

		void textControl_DocumentLinkClicked(object sender, DocumentLinkEventArgs e)
		{
			try {
				// Clicks on links whose target is missing throw NullReferenceException; they are
				// ignored so the click does nothing.
				e.DocumentLink.DocumentTarget.ScrollTo();
			} catch (NullReferenceException) {
			}
		}
		void textControl_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (e.KeyCode == Keys.PageDown) {
				// Page Down moves two page heights, not one, from the current vertical scroll
				// position.
				textControl.ScrollLocation = new System.Drawing.Point(textControl.ScrollLocation.X, textControl.ScrollLocation.Y + 2 * textControl.PageSize.Height);
			}
			if (e.KeyCode == Keys.PageUp) {
				textControl.ScrollLocation = new System.Drawing.Point(textControl.ScrollLocation.X, textControl.ScrollLocation.Y - 2 * textControl.PageSize.Height);
			}
		}
		/// <summary>
		/// Returning focus to the WPF control when the mouse leaves lets keyboard input reach the
		/// rest of the view again.
		/// </summary>
		void textControl_MouseLeave(object sender, System.EventArgs e)
		{
			Focus();
		}
		void textControl_MouseEnter(object sender, System.EventArgs e)
		{
			textControl.Focus();
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// The binding is made on Loaded rather than in the constructor because DataContext is
			// only available once the control is loaded.
			var binding = new Binding {
				Source = DataContext,
				UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
				Path = new PropertyPath("ReportStream")
			};
			SetBinding(dpReportStreamProperty, binding);


			textControl.ViewMode = ViewMode.Print;
			textControl.EditMode = EditMode.ReadOnly | EditMode.Draggable;
			textControl.AcceptsTab = false;

			// The hosted control is handed to the switcher only after its view and edit modes are
			// set.
			XamlSwitcher.AddWinform(textControl);

			(DataContext as SE_WPF_ModuleReportPresenter).PropertyChanged += SE_WPF_ModuleReportView_PropertyChanged;
		}

		void SE_WPF_ModuleReportView_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "LastReport") {
				reportListBox.ScrollIntoView((DataContext as SE_WPF_ModuleReportPresenter).LastReport);
			}
		}

        private void UpdateStream(MemoryStream report)
        {
            if (report == null)
            {
                textControl.Text = "";
                return;
            }
            try
            {
                // ToArray copies only the written data, not the whole internal buffer, which may
                // be longer.
                textControl.Load(report.ToArray(), BinaryStreamType.MSWord);
            }
            catch (Exception)
            {
                //Error
                textControl.Text = SE_WPF_ModuleReportViewResource.Report_No_Preview;
            }

            // Links whose target start is -1 are gathered first and removed in a second loop,
            // because removing while enumerating DocumentLinks would change the collection being
            // walked.
            var DocumentLinkArr = new List<TXTextControl.DocumentLink>();
            foreach (TXTextControl.DocumentLink DocumentLink in textControl.DocumentLinks)
            {
                // Put the DocumentLink not linked to a TextField in a Array
                if (DocumentLink.DocumentTarget.Start == -1)
                {
                    DocumentLinkArr.Add(DocumentLink);
                }
            }

            // Now remove all those DocumentLinks
            foreach (var DocumentLink in DocumentLinkArr)
            {
                textControl.DocumentLinks.Remove(DocumentLink, true);
            }
            DocumentLinkArr.Clear();

            // Shown after loading so the hosted control appears with the new content or the
            // no-preview message.
            XamlSwitcher.ShowWinform();
            this.UpdateLayout();
        }

        #region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Only the hosted text control is released; there is no finalizer-only cleanup.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing) {
				textControl.Dispose();
			}
		}
		#endregion
	}
}
