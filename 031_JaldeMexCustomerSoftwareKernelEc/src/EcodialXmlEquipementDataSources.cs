using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    public class EcodialXmlEquipementDataSources
    {
        #region Constructors

        public EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes ecodialXmlEquipmentType)
        {
            this.ecodialXmlEquipmentTypes.Add(ecodialXmlEquipmentType);
        }

        /// <summary>
        /// Chains through the two-type constructor, so the types are stored first, second, third in
        /// argument order.
        /// </summary>
        public EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes ecodialXmlEquipmentType,
                                               EcodialXmlEquipmentTypes secondEcodialXmlEquipmentType,
                                               EcodialXmlEquipmentTypes thirdEcodialXmlEquipmentType)
            : this(ecodialXmlEquipmentType, secondEcodialXmlEquipmentType)
        {
            // Duplicates are not filtered; passing the same type twice stores it twice.
            this.ecodialXmlEquipmentTypes.Add(thirdEcodialXmlEquipmentType);
        }

        /// <summary>
        /// Chains through the one-type constructor, which adds the first type before the second is
        /// added here.
        /// </summary>
        public EcodialXmlEquipementDataSources(EcodialXmlEquipmentTypes ecodialXmlEquipmentType,
                                               EcodialXmlEquipmentTypes secondEcodialXmlEquipmentType)
            : this(ecodialXmlEquipmentType)
        {
            this.ecodialXmlEquipmentTypes.Add(secondEcodialXmlEquipmentType);
        }

        #endregion

        #region Properties

        public Collection<EcodialXmlEquipmentTypes> EcodialXmlEquipmentTypes { get
        {
            return ecodialXmlEquipmentTypes;
        } }

        /// <summary>
        /// Exposed without a setter but mutable; callers fill the converters keyed by property
        /// name, and duplicate keys throw on Add.
        /// </summary>
        public Dictionary<string, EcodialXmlPropertyConverter> EcodialXmlElectricalProperties
        {
            get { return ecodialXmlElectricalProperties; }
        }

        #endregion

        #region Variables

        Collection<EcodialXmlEquipmentTypes> ecodialXmlEquipmentTypes = new Collection<EcodialXmlEquipmentTypes>
        ();

        Dictionary<string, EcodialXmlPropertyConverter> ecodialXmlElectricalProperties = new Dictionary<string, EcodialXmlPropertyConverter>();
        #endregion
    }
}
