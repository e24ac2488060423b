namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.ViewModel
{
    /// <summary>
    /// An option of the dialog for binding; IsExclusive picks its template (radio button or check box).
    /// </summary>
    public class DialogOptionViewModel
    {
        private readonly IDialogOptionItem option;
        private readonly bool isExclusive;

        public DialogOptionViewModel(IDialogOptionItem option, bool isExclusive)
        {
            this.option = option;
            this.isExclusive = isExclusive;
        }

        public string Caption
        {
            get { return this.option.Caption; }
        }

        public bool IsExclusive
        {
            get { return this.isExclusive; }
        }
    }
}
