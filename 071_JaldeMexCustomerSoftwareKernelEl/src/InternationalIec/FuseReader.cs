using System;
using JaldeMex.CustomerSoftware.Kernel.Logging;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.InternationalIec
{
    /// <summary>
    /// Reads the fuse display flags from the "Fuse" table. A missing or empty node means "not
    /// displayed".
    /// </summary>
    public class FuseReader : Neutral.FuseReader
    {

        private string parameterfilename;
        /// <summary>
        /// Initializes a new instance of the <see cref="FuseReader"/> class.
        /// </summary>
        protected internal FuseReader()
        {
            parameterfilename = "Fuse";
        }

        /// <summary>
        /// Reads the source fuse displayed.
        /// </summary>
        /// <returns></returns>
        public override Boolean ReadSourceFuseDisplayed()
        {            
            LoadTable(parameterfilename);

            Boolean answer;
            // Any text other than a bool literal, for example "yes", throws rather than defaulting
            // to false.
            string distribute = ReadXmlNodeInnerText("FuseParameters/Display/Source");

            if (String.IsNullOrEmpty(distribute))
            {
                answer = false;
            }
            else if (!Boolean.TryParse(distribute, out answer))
            {
                throw new InvalidCastException();
            }

            return answer;
        }

        /// <summary>
        /// Reads the interconnection fuse displayed.
        /// </summary>
        /// <returns></returns>
        public override Boolean ReadInterconnectionFuseDisplayed()
        {
            LoadTable(parameterfilename);

            Boolean answer;
            string distribute =
                ReadXmlNodeInnerText("FuseParameters/Display/Interconnection");

            if (String.IsNullOrEmpty(distribute))
            {
                answer = false;
            }
            else if (!Boolean.TryParse(distribute, out answer))
            {
                throw new InvalidCastException();
            }

            return answer;
        }

        /// <summary>
        /// Reads the load fuse displayed.
        /// </summary>
        /// <returns></returns>
        public override Boolean ReadLoadFuseDisplayed()
        {
            LoadTable(parameterfilename);

            Boolean answer;
            string distribute = ReadXmlNodeInnerText("FuseParameters/Display/Load");

            if (String.IsNullOrEmpty(distribute))
            {
                answer = false;
            }
            else if (!Boolean.TryParse(distribute, out answer))
            {
                throw new InvalidCastException();
            }

            return answer;
        }
    }
}
