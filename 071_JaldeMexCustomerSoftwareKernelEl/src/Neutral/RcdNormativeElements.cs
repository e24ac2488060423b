using System.IO;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary />
    public abstract class RcdNormativeElements : NormativeElementReader
    {
        /// <summary>Protected constructor </summary>
        protected RcdNormativeElements()
            : base()
        {
            // Unlike the other readers, this one uses the platform separator instead of a fixed
            // backslash.
            Folder = "RcdSizing" + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Read normative sensitivity and breaktime perimeter.
        /// </summary>
        /// <param name="sensitivityAndBreaktimeInfo">The provider of informations on which relies the Sensitivity and Breaktime search</param>
        /// <returns>An instance of RcdNormativeBounds containing the normative bounds for sensivitity and breaktime</returns>
        public abstract RcdNormativeBounds ReadNormativesBounds(ISensitivityAndBreaktimeNormativeInfo sensitivityAndBreaktimeInfo);

        /// <summary>
        /// Reads the nominal sensitivity of the residual current device.
        /// This is the optimal value of a block (containing a set of possible value), according to the given behaviour => optimalValue in(listOfSensitivity)
        /// Can be parameterizable (in the normative CSV file).
        /// </summary>
        /// <param name="fromFunctionnalBlock">The functionnal block to consider to set the nominal sensitivity.</param>
        /// <param name="defaultCurrent">The default current</param>
        /// <returns>the nominal sensitivity of the RCD</returns>
        public abstract double ReadBestSentivity(RcdFunctionnalBlock fromFunctionnalBlock, double defaultCurrent);
    }
}
