using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.Neutral;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;


namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data
{
    /// <summary>
    /// Process-wide singleton that builds and caches one arrangement data object per installation
    /// method instance.
    /// </summary>
    public class MethodOfInstallationDataFactory
    {
        #region Variables Statiques

            /// <summary>
            /// Volatile so a thread that reads instance outside the lock sees a fully built object.
            /// </summary>
            private static volatile MethodOfInstallationDataFactory instance;
            private static readonly Object SyncRoot = new Object();

        #endregion

        #region Variables

            /// <summary>
            /// Keyed by the method object itself, so equality follows that type's Equals and
            /// GetHashCode.
            /// </summary>
            private readonly Dictionary<CableMethodOfInstallation, NeutralMethodOfInstallationData> methodOfInstallationDatas;

        #endregion

        #region Constructeurs
            private MethodOfInstallationDataFactory()
            { 
                methodOfInstallationDatas = new Dictionary<CableMethodOfInstallation, NeutralMethodOfInstallationData>();
            }

        #endregion

        #region Propriétés
            public static MethodOfInstallationDataFactory Instance
            {
                get 
                {
                    // Double-checked locking: the lock is only taken until the first instance
                    // exists.
                    if (instance == null)
                    {
                        lock (SyncRoot)
                        {
                            if (instance == null)
                            {
                                instance = new MethodOfInstallationDataFactory();
                            }
                        }
                    }
                    return instance; 
                }
            }
        #endregion

        #region Méthodes

            /// <summary>
            /// Matches the exact runtime type name, so a subclass of a listed type falls to
            /// default. A type not listed is cached with a null value and returns null.
            /// </summary>
            public NeutralMethodOfInstallationData getMOIData(CableMethodOfInstallation methodOfInstallation)
            {
                NeutralMethodOfInstallationData _methodOfInstallationData = null;
                
                switch (methodOfInstallation.GetType().ToString())
                {
                    case "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation.CableMethodOfInstallation":
                        // Each case calls InitMoi at once so the arrangement list is filled before
                        // the object is handed out.
                        _methodOfInstallationData = new JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.InternationalIec.MethodOfInstallationData(methodOfInstallation);
                        _methodOfInstallationData.InitMoi();
                        break;
                    case "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation.CableMethodOfInstallation":
                        _methodOfInstallationData = new JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.FranceNfc.MethodOfInstallationData((JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation.CableMethodOfInstallation)methodOfInstallation);
                        _methodOfInstallationData.InitMoi();
                        break;
                    case "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.MethodOfInstallation.CableMethodOfInstallation":
                        _methodOfInstallationData = new JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.PortugalIec.MethodOfInstallationData((JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.MethodOfInstallation.CableMethodOfInstallation)methodOfInstallation);
                        _methodOfInstallationData.InitMoi();
                        break;
                    default:
                        break;
                }

                // A new data object is built on every call, but only the first one for a method is
                // kept; later ones are thrown away, so callers always get the cached object. The
                // dictionary has no lock, so concurrent calls may clash.
                if (!this.methodOfInstallationDatas.ContainsKey(methodOfInstallation))
                {
                    this.methodOfInstallationDatas.Add(methodOfInstallation, _methodOfInstallationData);
                }

                return this.methodOfInstallationDatas[methodOfInstallation];
            }
        #endregion
    }
}
