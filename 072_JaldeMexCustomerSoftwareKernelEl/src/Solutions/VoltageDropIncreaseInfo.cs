using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    /// <summary>
    /// Class representating the VoltageDropIncreaseInfo
    /// </summary>
    [Serializable()]
    public class VoltageDropIncreaseInfo
    {
        /// <summary>
        /// Message about the info notification for the VoltageDropIncrease on Cable component.
        /// </summary>
        public const string VoltageDropIncreaseInfoMessageId = "Sizing.SizingInformation.Cable.VoltageDrop.Increase";

        /// <summary>
        /// Gets or sets the initial section of the cable.
        /// </summary>
        /// <value>The initial section.</value>
        public double FromSection
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the new section of the cable.
        /// </summary>
        /// <value>To section.</value>
        public double ToSection
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the number of conductor of the cable.
        /// </summary>
        /// <value>The number of conductor.</value>
        public int NumberOfConductor
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        /// <value>The message.</value>
        public string ReportMessage
        {
            get;
            set;            
        }

        /// <summary>
        /// Gets the message.
        /// </summary>
        /// <param name="theSizedComponentId">The the sized component id.</param>
        /// <param name="theSizedComponentName">Name of the the sized component.</param>
        /// <param name="localizer">The localizer.</param>
        /// <returns></returns>
        public SizingMessage GetMessage(Guid theSizedComponentId, string theSizedComponentName, IMessageLocalizer localizer)
        {
            // changes section from FromSection to ToSection
            SizingMessage theMessage = new SizingMessage(theSizedComponentId,
                    Guid.Empty,
                    VoltageDropIncreaseInfoMessageId, localizer,
                    ElectricalPropertyBuilder.Build(theSizedComponentName),
                    ElectricalPropertyBuilder.Build(FromSection.ToString(CultureInfo.InvariantCulture)),
                    ElectricalPropertyBuilder.Build(NumberOfConductor == 1 ? ToSection.ToString(CultureInfo.InvariantCulture) : NumberOfConductor.ToString(CultureInfo.InvariantCulture) + "*" + ToSection.ToString(CultureInfo.InvariantCulture)));

            // The localized text is kept so the report can show it later without the localizer;
            // each call overwrites it.
            ReportMessage = theMessage.Text;

            // The message has no second component, so Guid.Empty is passed. The target section is
            // written as the plain section for a single conductor, or as count*section otherwise,
            // for example 2*95 for two 95 sections. Invariant culture keeps the decimal point
            // independent of the user's locale.
            return theMessage;
        }
        
    }
}
