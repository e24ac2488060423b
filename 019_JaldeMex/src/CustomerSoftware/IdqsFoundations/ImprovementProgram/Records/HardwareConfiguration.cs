using System;
using System.Collections.Generic;
using System.Text;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// Defines a Hardware Configuration.
    /// </summary>
    public class HardwareConfiguration
    {
        private string computerBrand;
        private long hardDriveTotalSpace;
        private int processorCountLogical;
        private int processorCountPhysical;
        private int processorsFrequencyMax;
        private int processorsFrequencyMin;
        private long ramQuantity;
        private int screenCount;
        private readonly IList<string> processorsType = new List<string>();
        private readonly IList<string> screenResolutions = new List<string>();
        /// <summary>
        /// ScreenSizes is neither formatted nor printed by ToString.
        /// </summary>
        private readonly IList<string> screenSizes = new List<string>();


        /// <summary>
        /// Get of sets the computer brand.
        /// </summary>
        public string ComputerBrand
        {
            get { return this.computerBrand; }
            set { this.computerBrand = value; }
        }

        /// <summary>
        /// Get or sets the hard drive total space.
        /// </summary>
        public long HardDriveTotalSpace
        {
            get { return this.hardDriveTotalSpace; }
            set { this.hardDriveTotalSpace = value; }
        }

        /// <summary>
        /// Get or sets the ram quantity.
        /// </summary>
        public long RamQuantity
        {
            get { return this.ramQuantity; }
            set { this.ramQuantity = value; }
        }

        /// <summary>
        /// Get or sets the number of "Logical Processor".
        /// <para>
        /// Logical processors include 
        /// - hyper-threading capabilities 
        /// - dual core parts
        /// - quad core parts
        /// It helps to distinguish slow computers more efficiently
        /// </para>
        /// </summary>
        public int ProcessorCountLogical
        {
            get { return this.processorCountLogical; }
            set { this.processorCountLogical = value; }
        }

        /// <summary>
        /// Get or sets the number of "Physical Processor".
        /// </summary>
        public int ProcessorCountPhysical
        {
            get { return this.processorCountPhysical; }
            set { this.processorCountPhysical = value; }
        }

        /// <summary>
        /// Gets or sets the processors frequency of the client's computer, in MHz.
        /// For multi-processors environments, this is the maximum frequency of the slowest CPU.
        /// </summary>
        public int ProcessorsFrequencyMax
        {
            // In MHz according to the summary; the formatter writes it with the current culture,
            // and the reader parses it as an int.
            get { return this.processorsFrequencyMax; }
            set { this.processorsFrequencyMax = value; }
        }


        /// <summary>
        /// Gets or sets the processors frequency of the client's computer, in MHz.
        /// For multi-processors environments, this is the maximum frequency of the slowest CPU.
        /// </summary>
        public int ProcessorsFrequencyMin
        {
            get { return this.processorsFrequencyMin; }
            set { this.processorsFrequencyMin = value; }
        }

        /// <summary>
        /// Gets types of Processors (whatever processor is a real processor or not).
        /// </summary>
        public IList<string> ProcessorsType
        {
            // The collection is read-only as a reference, but callers and the formatter add items
            // to it directly.
            get
            {
                return this.processorsType;
            }
        }

        /// <summary>
        /// Gets or sets screen count.
        /// </summary>
        public int ScreenCount
        {
            get { return this.screenCount; }
            set { this.screenCount = value; }
        }

        /// <summary>
        /// Gets screen resolutions
        /// </summary>
        public IList<string> ScreenResolutions
        {
            get
            {
                return this.screenResolutions;
            }
        }

        /// <summary>
        /// Gets screen sizes.
        /// </summary>
        public IList<string> ScreenSizes
        {
            get
            {
                return this.screenSizes;
            }
        }


        /// <summary>
        /// Override ToString method
        /// </summary>
        /// <returns>String equivalent of the current object configuration.</returns>
        public override string ToString()
        {
            string output;
            try
            {
                StringBuilder text = new StringBuilder();
                text.AppendLine("HardDriveTotalSpace: " + HardDriveTotalSpace);
                text.AppendLine("ComputerBrand: " + ComputerBrand);
                text.AppendLine("ProcessorCountLogical: " + ProcessorCountLogical);
                text.AppendLine("ProcessorCountPhysical: " + ProcessorCountPhysical);
                text.AppendLine("ProcessorsFrequencyMax: " + ProcessorsFrequencyMax);
                text.AppendLine("ProcessorsFrequencyMin: " + ProcessorsFrequencyMin);
                text.AppendLine("RamQuantity: " + RamQuantity);
                text.AppendLine("Processor(s) type(s): ");
                foreach (string processorType in this.ProcessorsType)
                {
                    text.AppendLine(processorType);
                }
                // The screen count is printed as stored; it is not checked against the number of
                // resolutions.
                text.AppendLine(ScreenCount + " screen(s) with resolutions: ");
                foreach (string screenResolution in this.ScreenResolutions)
                {
                    text.AppendLine(screenResolution);
                }

                output = text.ToString();
            }
            catch (NullReferenceException)
            {
                output = string.Empty;
            }

            return output;
        }
    }
}
