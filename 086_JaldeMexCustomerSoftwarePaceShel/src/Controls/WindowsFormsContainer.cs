namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls
{
    using System.Windows;
    using System.Windows.Forms.Integration;

    /// <summary>
    /// Hosts a Windows Forms control. Windows Forms content is drawn above WPF content, so it is
    /// hidden while something (a dialog, a dragged panel) has to show over it, then restored.
    /// </summary>
    public class WindowsFormsContainer : WindowsFormsHost
    {
        private Visibility visibilityBeforeHide = Visibility.Visible;
        private bool isHidden;

        /// <summary>
        /// Hides the hosted control, remembering its visibility; hiding twice keeps the first one.
        /// </summary>
        public void Hide()
        {
            if (!this.isHidden)
            {
                this.visibilityBeforeHide = this.Visibility;
                this.isHidden = true;
            }

            this.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Gives back the visibility the control had before <see cref="Hide"/>.
        /// </summary>
        public void Restore()
        {
            if (this.isHidden)
            {
                this.Visibility = this.visibilityBeforeHide;
                this.isHidden = false;
            }
        }
    }
}
