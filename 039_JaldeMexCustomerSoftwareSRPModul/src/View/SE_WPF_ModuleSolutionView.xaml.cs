using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.ComponentModel;
using System.Windows.Data;
using System.IO;
using System.Windows.Threading;
using TXTextControl;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleSolution.View.Resources;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    public partial class SE_WPF_ModuleSolutionView : UserControl, ISE_WPF_ModuleSolutionView, IDisposable
    {
        /// <summary>
        /// Windows Forms text control hosted through the XamlSwitcher to show the preview
        /// read-only.
        /// </summary>
        private TXTextControl.TextControl textControl;

        public static ComponentResourceManager FBtreeViewResourceManager = new ComponentResourceManager(typeof(SE_WPF_ModuleSolutionViewResource));

        public Stream dpReportStream
        {
            get
            {
                return (Stream)this.GetValue(dpReportStreamProperty);
            }
            set
            {
                this.SetValue(dpReportStreamProperty, value);
            }
        }

        public static readonly DependencyProperty dpReportStreamProperty =
            DependencyProperty.Register("dpReportStream", typeof(Stream), typeof(SE_WPF_ModuleSolutionView), new FrameworkPropertyMetadata(
                null, new PropertyChangedCallback(OndpReportStreamChanged)));
        private static void OndpReportStreamChanged(DependencyObject d, DependencyPropertyChangedEventArgs ReportStream)
        {
            ((SE_WPF_ModuleSolutionView)d).OndpReportStreamChanged(ReportStream);
        }
        protected virtual void OndpReportStreamChanged(DependencyPropertyChangedEventArgs ReportStream)
        {       
            // The cast assumes the bound stream is a MemoryStream (or null); any other Stream type
            // throws here.
            UpdateStream((MemoryStream)ReportStream.NewValue);
        }

        public SE_WPF_ModuleSolutionView()
        {
            this.InitializeComponent();
            textControl = new TXTextControl.TextControl();
            // Forces creation of the control handle so the control can be used before it is placed
            // on screen.
            textControl.CreateControl();
            textControl.MouseEnter += new EventHandler(textControl_MouseEnter);
            textControl.MouseLeave += new EventHandler(textControl_MouseLeave);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The binding is created on Loaded, not in the constructor, because the DataContext is
            // available by then.
            Binding myBinding = new Binding();
            myBinding.Source = this.DataContext;
            myBinding.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            myBinding.Path = new PropertyPath("ReportStream");            
            this.SetBinding(dpReportStreamProperty, myBinding);

            textControl.ViewMode = ViewMode.PrintLayout;
            textControl.EditMode = EditMode.ReadOnly;
            textControl.Tables.GridLines = false;            
            XamlSwitcher.AddWinform(textControl);
        }

        void UpdateStream(MemoryStream report)
        {
            if (report == null)
            {
                textControl.Text = "";
                return;
            }
            // ToArray copies only the written length of the stream, without unused capacity.
            textControl.Load(report.ToArray(), TXTextControl.BinaryStreamType.InternalUnicodeFormat);
        }

        void textControl_MouseLeave(object sender, EventArgs e)
        {            
            // Handing focus back to this WPF control when the mouse leaves the hosted text control
            // keeps keyboard input out of the hidden control.
            this.Focus();
        }

        void textControl_MouseEnter(object sender, EventArgs e)
        {
            this.textControl.Focus();
        }


        private void LayoutRoot_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Focus is posted at Input priority so it runs after the current mouse processing
            // instead of during it.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Input,
            new Action(delegate()
            {
                LayoutRoot.Focus();
            }

            ));
        }

        #region Dispose
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                textControl.Dispose();
            }
        }
        #endregion
    }   
}
