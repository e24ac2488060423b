/*
 * Holds the shell view that Unity injects through the constructor. The bootstrapper reads it back.
 */
namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication
{
    public class ShellPresenter
    {
        public ShellPresenter(IShellView view)
        {
            View = view;
        }

        public IShellView View { get; private set; }
    }
}
