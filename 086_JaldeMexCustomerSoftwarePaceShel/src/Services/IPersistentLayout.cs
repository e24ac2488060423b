using System.IO;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Services
{
    /// <summary>
    /// An element whose layout is saved to, and loaded back from, a text stream.
    /// </summary>
    public interface IPersistentLayout
    {
        void SaveLayout(StreamWriter writer);

        void LoadLayout(StreamReader reader);
    }
}
