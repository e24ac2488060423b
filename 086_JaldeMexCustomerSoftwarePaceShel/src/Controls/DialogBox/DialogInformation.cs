/*
 * Holds the settings for one dialog: title, texts, icon, display mode and flags as settable
 * properties, plus buttons and options that are built up in order through the two add methods.
 */
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    public class DialogInformation : IDialogInformation
    {
        /// <summary>
        /// Created once in the constructor and never replaced; Buttons returns this same list
        /// rather than a copy, so items added later also appear through an earlier reference.
        /// </summary>
        private readonly List<IDialogButtonItem> buttons;
        private readonly List<IDialogOptionItem> options;

        public DialogDisplayMode DisplayMode { get; set; }

        public string Title { get; set; }

        public string Instruction { get; set; }

        public DialogIcon Icon { get; set; }

        public bool NotifyOpen { get; set; }

        public bool NotifyClose { get; set; }

        public bool ExclusiveOptions { get; set; }

        public object CustomContent { get; set; }

        public string Content { get; set; }

        public IDialogHelpItem ContentHelp { get; set; }

        public bool IsClosable { get; set; }

        public IEnumerable<IDialogButtonItem> Buttons
        {
            get { return this.buttons; }
        }

        public IEnumerable<IDialogOptionItem> Options
        {
            get { return this.options; }
        }

        public string Footer { get; set; }

        public IDialogHelpItem FooterHelp { get; set; }

        public DialogInformation()
        {
            this.buttons = new List<IDialogButtonItem>();
            this.options = new List<IDialogOptionItem>();
            // Dialogs are closable unless a caller sets this false.
            this.IsClosable = true;
        }

        /// <summary>
        /// Appends in call order, with no null or duplicate check.
        /// </summary>
        public void AddButtonItem(IDialogButtonItem buttonItem)
        {
            this.buttons.Add(buttonItem);
        }

        public void AddOptionItem(IDialogOptionItem optionItem)
        {
            this.options.Add(optionItem);
        }
    }
}
