namespace JaldeMex.Omega.Common.Toolkit
{
    /// <summary>
    /// Shows a message to the user; the host registers the implementation in DIHelper.
    /// </summary>
    public interface IDialogService
    {
        void ShowDialog(string message, bool isError, string title);
    }
}
