using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility.Network
{
    /// <summary>
    /// Groups equipment by Id; adding an equipment whose Id is already present replaces the earlier
    /// one.
    /// </summary>
    public class EcodialFunctionalBlock
    {
        Dictionary<string, EcodialXmlEquipment> ecodialXmlEquipments = new Dictionary<string, EcodialXmlEquipment>();

        public void Add(EcodialXmlEquipment ecodialXmlEquipment)
        {
            if (ecodialXmlEquipments.ContainsKey(ecodialXmlEquipment.Id))
                ecodialXmlEquipments.Remove(ecodialXmlEquipment.Id);

            ecodialXmlEquipments.Add(ecodialXmlEquipment.Id, ecodialXmlEquipment);
        }
    }
}
