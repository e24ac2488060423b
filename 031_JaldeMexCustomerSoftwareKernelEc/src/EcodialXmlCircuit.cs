using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// One circuit: equipment looked up by Id, plus a separate list that keeps the equipment in
    /// order from source to load.
    /// </summary>
    public class EcodialXmlCircuit
    {
        private string id;
        /// <summary>
        /// Stays at 1 unless an inserted equipment carries SC_NBSOURCES; the last such equipment
        /// inserted sets the value.
        /// </summary>
        private int sourceCountInMutualisation = 1;

        Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipments = new Dictionary<string, EcodialXmlEquipment>();
        Collection<EcodialXmlEquipment> sortedEcodialXmlEquipments = new Collection<EcodialXmlEquipment>();

        public EcodialXmlCircuit(string id)
        {
            this.id = id;
        }

        public void Insert(EcodialXmlEquipment ecodialXmlEquipment)
        {
            updateSourceCountInMutualisation(ecodialXmlEquipment);
            // A duplicate equipment Id throws here, after the source count has already been
            // updated.
            ecodialXmlEquipments.Add(ecodialXmlEquipment.Id, ecodialXmlEquipment);
            sortedEcodialXmlEquipments.Add(ecodialXmlEquipment);
        }

        public void InsertAfter(EcodialXmlEquipment ecodialXmlEquipment, string id)
        {
            updateSourceCountInMutualisation(ecodialXmlEquipment);
            ecodialXmlEquipments.Add(ecodialXmlEquipment.Id, ecodialXmlEquipment);

            // A null or empty reference Id puts the equipment at the head of the list.
            if (string.IsNullOrEmpty(id))
                sortedEcodialXmlEquipments.Insert(0, ecodialXmlEquipment);
            else
            {
                // If the reference Id is unknown, the equipment is registered in the map but never
                // placed in the sorted list.
                if (ecodialXmlEquipments.ContainsKey(id))
                {
                    EcodialXmlEquipment upperSource = ecodialXmlEquipments[id];
                    int upperSourceIndex = sortedEcodialXmlEquipments.IndexOf(upperSource);
                    // Example: with [A, B], inserting X after A gives [A, X, B].
                    sortedEcodialXmlEquipments.Insert(upperSourceIndex + 1, ecodialXmlEquipment);
                }
            }
        }

        public void InsertBefore(EcodialXmlEquipment ecodialXmlEquipment, string id)
        {
            updateSourceCountInMutualisation(ecodialXmlEquipment);
            ecodialXmlEquipments.Add(ecodialXmlEquipment.Id, ecodialXmlEquipment);

            if (string.IsNullOrEmpty(id))
                sortedEcodialXmlEquipments.Insert(0, ecodialXmlEquipment);
            else
            {
                if (ecodialXmlEquipments.ContainsKey(id))
                {
                    EcodialXmlEquipment upperAfterSource = ecodialXmlEquipments[id];
                    int upperAfterSourceIndex = sortedEcodialXmlEquipments.IndexOf(upperAfterSource);
                    // Example: with [A, B], inserting X before B gives [A, X, B].
                    sortedEcodialXmlEquipments.Insert(upperAfterSourceIndex, ecodialXmlEquipment);
                }
            }
        }

        private void updateSourceCountInMutualisation(EcodialXmlEquipment ecodialXmlEquipment)
        {
            // The value is parsed with the invariant culture, so a value that is not an integer
            // throws FormatException.
            if (ecodialXmlEquipment.GetPropertyFromCode("SC_NBSOURCES") != null)
                sourceCountInMutualisation = int.Parse(ecodialXmlEquipment.GetPropertyFromCode("SC_NBSOURCES").Value, CultureInfo.InvariantCulture);
        }

        public bool ContainsKey(string id)
        {
            return ecodialXmlEquipments.ContainsKey(id);
        }

        /// <summary>
        /// Equipment types in order, each followed by an underscore, for example "Source_Cable_";
        /// this is empty for an empty circuit.
        /// </summary>
        public string Type
        {
            get
            {
                string circuitType = "";
                foreach (EcodialXmlEquipment equipment in sortedEcodialXmlEquipments)
                    circuitType += equipment.EcodialXmlEquipmentType.ToString() + "_";
                return circuitType;
            }
        }

        public string Id
        {
            get { return id; }
        }

        /// <summary>
        /// Takes its name from the first equipment of the file in sorted order (an equipment the import adds carries its
        /// kind as its circuit name), else from the first equipment, or returns null when the circuit is empty.
        /// </summary>
        public string Name
        {
            get
            {
                foreach (EcodialXmlEquipment equipment in sortedEcodialXmlEquipments)
                    if (!equipment.IsFake)
                        return equipment.CircuitName;
                if (sortedEcodialXmlEquipments.Count > 0)
                    return sortedEcodialXmlEquipments[0].CircuitName;
                else
                    return null;
            }
        }

        public Collection<EcodialXmlEquipment> SortedEcodialXmlEquipments
        {
            get { return sortedEcodialXmlEquipments; }
        }

        public int SourceCountInMutualisation
        {
            get { return sourceCountInMutualisation; }
            set { sourceCountInMutualisation = value; }
        }
    }
}
