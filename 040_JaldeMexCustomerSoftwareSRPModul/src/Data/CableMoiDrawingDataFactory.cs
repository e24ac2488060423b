/*
 * Keeps one CableMoiDrawingData per method-of-installation object, created on first request and
 * reused after that, behind a lazily created shared instance. ReplaceData moves an existing
 * drawing to a new installation key after detaching its event handlers.
 */
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data
{
    public class CableMoiDrawingDataFactory
    {
        private static CableMoiDrawingDataFactory instance;
        private readonly Dictionary<CableMethodOfInstallation, CableMoiDrawingData> cableMoiDrawingDatas;

        public static CableMoiDrawingDataFactory Instance
        {
            get 
            {
                // Created on first access; the public constructor still allows separate caches.
                if(instance == null)
                {
                    instance = new CableMoiDrawingDataFactory();
                }
                return instance; 
            }
        }

        public CableMoiDrawingDataFactory()
        {
            cableMoiDrawingDatas = new Dictionary<CableMethodOfInstallation, CableMoiDrawingData>();

        }
        public CableMoiDrawingData GetDrawingData(CableMethodOfInstallation cableMoi)
        {
            // Keyed by the installation object's equality, so repeated calls with the same object
            // return the same instance and subscriptions.
            if(!cableMoiDrawingDatas.ContainsKey(cableMoi))
            {
                cableMoiDrawingDatas.Add(cableMoi, new CableMoiDrawingData(cableMoi));
            }
            return cableMoiDrawingDatas[cableMoi];
        }

        public void ReplaceData(CableMethodOfInstallation oldCableMoi, CableMethodOfInstallation newCableMoi)
        {
            // A null old key does nothing; otherwise the old key must be present and the new one
            // absent, or the dictionary throws.
            if(oldCableMoi != null)
            {
                cableMoiDrawingDatas[oldCableMoi].UnsubcribeToEvent();
                CableMoiDrawingData data = cableMoiDrawingDatas[oldCableMoi];
                cableMoiDrawingDatas.Remove(oldCableMoi);
                cableMoiDrawingDatas.Add(newCableMoi, data);
            }
        }
    }
}
