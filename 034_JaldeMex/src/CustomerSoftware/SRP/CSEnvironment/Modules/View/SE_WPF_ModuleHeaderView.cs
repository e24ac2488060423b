using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Resources;
using System.Windows.Controls.Primitives;

using JaldeMex.CustomerSoftware.SRP.CSEnvironment.Module;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;


namespace JaldeMex.CustomerSoftware.SRP.CSEnvironment.Modules.View
{
    /// <summary>
    /// Interaction logic for SE_WPF_ModuleHeaderView.xaml
    /// </summary>
    public partial class SE_WPF_ModuleHeaderView : UserControl, ISE_WPF_ModuleHeaderView, ISRPBaseModuleView
    {

        /// <summary>
        /// Dependency property, used for initialize the IsProjectDirty state of the control
        /// </summary>
        public static readonly DependencyProperty IsProjectDirtyProperty = DependencyProperty.Register("IsProjectDirty", typeof(bool),
                                                                                                    typeof(SE_WPF_ModuleHeaderView),
                                                                                                    new FrameworkPropertyMetadata((Boolean)false, OnIsProjectDirtyChanged));

        /// <summary>
        /// Gets or sets the IsProjectDirty of the control
        /// </summary>
        public bool IsProjectDirty
        {
            get { return (bool)GetValue(IsProjectDirtyProperty); }
            set { SetValue(IsProjectDirtyProperty, value); }
        }
        #region Event Handler

        /// <summary>
        /// Occurs when the <see cref="IsProjectDirty"/> has been changed.
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnIsProjectDirtyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((SE_WPF_ModuleHeaderView)d).OnIsProjectDirtyChanged(e);
        }

        /// <summary>
        /// Invoked when the <see cref="IsProjectDirty"/> property is changed.
        /// </summary>
        /// <param name="eventArgs">DependencyPropertyChangedEventArgs that contains the event data.</param>
        protected virtual void OnIsProjectDirtyChanged(DependencyPropertyChangedEventArgs eventArgs)
        {
            //Update the UI to display IsProjectDirty
            HeaderBar.IsProjectDirty = (bool)eventArgs.NewValue;

        }

        #endregion


        /// <summary>
        /// Set ressource files
        /// </summary>
        public static ComponentResourceManager HeaderViewResourceManager = new ComponentResourceManager(typeof(CustomerSoftware.SRP.CSEnvironment.Module.ModuleHeader.View.Resources.SE_WPF_ModuleHeaderResource));

        /// <summary>
        /// Constructor
        /// </summary>
        public SE_WPF_ModuleHeaderView()
        {
            // Creates HeaderBar. OnIsProjectDirtyChanged writes to it, so IsProjectDirty must not
            // change before this call.
            InitializeComponent();
        }


        /// <summary>
        /// Called when the control is loaded.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //Update the UI to display IsProjectDirty
            HeaderBar.IsProjectDirty = false;

            //Set the header Icon (Upper Left)
            HeaderBar.ApplicationIcon = (DrawingBrush)this.FindResource("SEShapeMyEcodialLIcon");

            //DataContext binding for IsProjectDirty update followed by the presenter
            Binding isProjectDirtyBind = new Binding();
            // The source is read from DataContext once, when the control loads. A DataContext
            // assigned or replaced later is not followed by this binding.
            isProjectDirtyBind.Source = this.DataContext;
            isProjectDirtyBind.UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged;
            isProjectDirtyBind.Path = new PropertyPath("IsProjectDirty");
            // Each value the presenter reports arrives through OnIsProjectDirtyChanged, which
            // copies it to HeaderBar. That callback fires only on a change, so a bound false would
            // never reach HeaderBar; this is why HeaderBar is reset explicitly at the top of this
            // method.
            SetBinding(IsProjectDirtyProperty, isProjectDirtyBind);

            // Routes HeaderBarControl.OpenStartPage, raised from inside the header bar, to
            // OpenStartPageExecute.
            CommandBindings.Add(new CommandBinding(HeaderBarControl.OpenStartPage, OpenStartPageExecute));
            // Avoid to be focused or be in tab stop in the UserControl.
            List<ContentPresenter> contentPresenterList = TreeHelper.FindVisualChildren<ContentPresenter>(this);
            // Visual children exist only after templates are applied, which is why this runs in
            // Loaded rather than in the constructor. Elements created after this point keep their
            // default focus and tab behaviour.
            foreach (ContentPresenter contentPresenter in contentPresenterList)
            {
                // Prevent ContentPresenters from being focusable or be in tab stop
                contentPresenter.Focusable = false;
                KeyboardNavigation.SetIsTabStop(contentPresenter, false);
            }
            List<TextBlock> textBlockList = TreeHelper.FindVisualChildren<TextBlock>(this);
            foreach (TextBlock textBlock in textBlockList)
            {
                // Prevent TextBlocks from being focusable or be in tab stop
                textBlock.Focusable = false;
                KeyboardNavigation.SetIsTabStop(textBlock, false);
            }
            List<System.Windows.Shapes.Rectangle> rectangleList = TreeHelper.FindVisualChildren<System.Windows.Shapes.Rectangle>(this);
            foreach (System.Windows.Shapes.Rectangle rectangle in rectangleList)
            {
                // Prevent Rectangles from being focusable or be in tab stop
                rectangle.Focusable = false;
                KeyboardNavigation.SetIsTabStop(rectangle, false);
            }
            List<ColumnDefinition> columnDefinitionList = TreeHelper.FindVisualChildren<ColumnDefinition>(this);
            foreach (ColumnDefinition columnDefinition in columnDefinitionList)
            {
                // Prevent ColumnDefinition from being focusable or be in tab stop
                columnDefinition.Focusable = false;
                KeyboardNavigation.SetIsTabStop(columnDefinition, false);
            }

        }

        #region Events


        /// <summary>
        /// DataContext must be a SE_WPF_ModuleHeaderPresenter. Any other object makes the cast
        /// throw, and a null DataContext makes the call throw.
        /// </summary>
        private void OpenStartPageExecute(object sender, ExecutedRoutedEventArgs re)
        {
            ((SE_WPF_ModuleHeaderPresenter)this.DataContext).OpenStartPageCommandDelegate.Execute(re);
        }
                
        void OnPasteExecuted(object sender, ExecutedRoutedEventArgs re)
        {
            
            ((SE_WPF_ModuleHeaderPresenter)this.DataContext).OpenStartPageCommandDelegate.Execute(re);
        }
        
        void OnCopyExecuted(object sender, ExecutedRoutedEventArgs re)
        {
            
            ((SE_WPF_ModuleHeaderPresenter)this.DataContext).OpenStartPageCommandDelegate.Execute(re);
        }

        #endregion

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // start dragging the window
            base.OnMouseLeftButtonDown(e);
            // Window.DragMove throws unless the left button is down, hence the ButtonState check.
            // DragMove blocks until the button is released, so the base handling above runs before
            // the drag starts.
            if (e.ButtonState == MouseButtonState.Pressed) Application.Current.MainWindow.DragMove();
            
        }
    }
}
