using System;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities.Interface
{
    /// <summary>
    /// Descriptive data for a machine together with the one device it holds.
    /// </summary>
    public interface ICommonMachine: ICustomObjectProvider 
    {
        string Author { get; set; }

        string Company { get; set; }

        string Decription { get; set; }

        string Title { get; set; }

        string Version { get; set; }

        string Location { get; set; }

        string Id { get; set; }

        /// <summary>
        /// The single device of the machine.
        /// </summary>
        ICommonDevice Device { get; set; }
    }
}
