namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.NetherlandsNen
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.NCover;

    [Serializable]
    [CoverageExclude]
    public class Cable : ElectricalEquipment.EuropeCenelec.Cable
    {
        #region Constructors

        /// <summary>
        /// Cable constructor (internal)
        /// </summary>
        internal protected Cable()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Modify cable properties to be compliant with kernel project before the dev version 0.48 (EMA 57)
        /// </summary>
        public override void ModifyForKernelProjectDevVersion0X48Compatibity()
        {
            base.ModifyForKernelProjectDevVersion0X48Compatibity();
        }

        /// <summary>
        /// Renumbers an installation method in place from the old numbering to the Dutch reference
        /// numbering. Each input number is mapped once, so calling this twice on the same wishes
        /// would renumber again: for example "3" becomes "4", then "5". Numbers not listed are left
        /// unchanged.
        /// </summary>
        public static void UpdateMethodOfInstalltionNumber(MethodOfInstallationWishes cableWishes, ElectricalEquipment.Cable cable)
        {
            switch (cableWishes.InstallationMethodNumber)
            {
                case "51":
                    {
                        cableWishes.InstallationMethodNumber = "3";
                        break;
                    }

                case "3":
                    {
                        cableWishes.InstallationMethodNumber = "4";
                        break;
                    }

                case "4":
                    {
                        cableWishes.InstallationMethodNumber = "5";
                        break;
                    }

                case "5":
                case "31":
                    {
                        cableWishes.InstallationMethodNumber = "6";
                        break;
                    }

                case "6":
                case "32":
                    {
                        // The same source number splits by conductor type. Single-core cables
                        // become 7 with method B1; all others become 8 with method B2.
                        if (cable.MethodOfInstallation.ConvertLiveConductorTypeAsEnum() == CableLiveConductorType.Single)
                        {
                            cableWishes.InstallationMethodNumber = "7";

                            // EMA 35 : changing reference method for 7
                            cableWishes.ReferenceMethod = "B1";
                        }
                        else
                        {
                            cableWishes.InstallationMethodNumber = "8";

                            // EMA 35 : changing reference method for 8
                            cableWishes.ReferenceMethod = "B2";
                        }

                        cableWishes.DescriptionProperty = cable.MethodOfInstallation.Description.Value;
                        break;
                    }

                case "33":
                    {
                        cableWishes.InstallationMethodNumber = "8";

                        // EMA 35 : changing reference method for 8
                        cableWishes.ReferenceMethod = "B2";
                        break;
                    }
                    
                case "34":
                    {
                        cableWishes.InstallationMethodNumber = "9";
                        break;
                    }

                case "37":
                    {
                        cableWishes.InstallationMethodNumber = "10";
                        break;
                    }

                case "38":
                    {
                        cableWishes.InstallationMethodNumber = "11";
                        break;
                    }

                case "71":
                    {
                        cableWishes.InstallationMethodNumber = "12";

                        // EMA 35 : changing reference method for 12
                        cableWishes.ReferenceMethod = "A1";
                        break;
                    }

                case "74":
                    {
                        cableWishes.InstallationMethodNumber = "15";
                        break;
                    }

                case "75":
                    {
                        cableWishes.InstallationMethodNumber = "16";
                        break;
                    }

                case "11":
                    {
                        cableWishes.InstallationMethodNumber = "20";
                        break;
                    }

                case "12":
                    {
                        cableWishes.InstallationMethodNumber = "21";
                        break;
                    }

                case "13":
                    {
                        cableWishes.InstallationMethodNumber = "22";
                        break;
                    }

                case "14":
                    {
                        cableWishes.InstallationMethodNumber = "30";
                        break;
                    }

                case "15":
                    {
                        cableWishes.InstallationMethodNumber = "31";
                        break;
                    }

                case "16":
                    {
                        cableWishes.InstallationMethodNumber = "32";
                        break;
                    }

                case "17":
                    {
                        cableWishes.InstallationMethodNumber = "33";
                        break;
                    }

                case "18":
                    {
                        cableWishes.InstallationMethodNumber = "34";
                        break;
                    }

                case "19":
                    {
                        cableWishes.InstallationMethodNumber = "35";
                        break;
                    }

                case "20":
                    {
                        cableWishes.InstallationMethodNumber = "36";
                        break;
                    }

                case "21":
                    {
                        cableWishes.InstallationMethodNumber = "40";

                        // EMA 35 : changing Descriptor for 40
                        cableWishes.SubInstallationSystemProperty = (cableWishes.ReferenceMethod == "B1") ? 
                                                                    ElectricalEquipmentResources.Instance.Dictionary.GetString("in_a_building_void_V_sup_20De") : 
                                                                    ElectricalEquipmentResources.Instance.Dictionary.GetString("in_a_building_void__15De_inf_V_strict_inf_20De");
                        cableWishes.DescriptionProperty = cable.MethodOfInstallation.Description.Value;
                        break;
                    }

                case "22":
                    {
                        cableWishes.InstallationMethodNumber = "41";
                        cableWishes.InstallationProperty = "Conduit";

                        // EMA 35 : changing Descriptor for 41
                        cableWishes.SubInstallationSystemProperty = (cableWishes.ReferenceMethod == "B1") ? 
                                                                    ElectricalEquipmentResources.Instance.Dictionary.GetString("in_a_building_void_V_sup_20De") :
                                                                    ElectricalEquipmentResources.Instance.Dictionary.GetString("in_a_building_void__15De_inf_V_strict_inf_20De");
                        cableWishes.DescriptionProperty = cable.MethodOfInstallation.Description.Value;
                        break;
                    }
                    
                case "23":
                case "24":
                case "25":
                case "73":
                case "76":
                case "77":
                    {
                        // These methods have no direct equivalent and fall back to a perforated
                        // tray with cables touching. See SetDefaultCable.
                        SetDefaultCable(cableWishes, cable);
                        break;
                    }

                case "26":
                    {
                        cableWishes.InstallationMethodNumber = "45";
                        // Method 45 forces the cable to multiconductor, changing the cable itself
                        // and not just the wishes.
                        cable.LiveConductorType.WriteValue(CableLiveConductorType.Multiconductor.ToString());
                        break;
                    }

                case "27":
                case "28":
                    {
                        cableWishes.InstallationMethodNumber = "46";
                        break;
                    }

                case "35":
                    {
                        cableWishes.InstallationMethodNumber = "50";
                        break;
                    }

                case "36":
                    {
                        cableWishes.InstallationMethodNumber = "51";
                        break;
                    }

                case "72":
                    {
                        // EMA 35 : correcting description and adding ReferenceMethod to B1
                        cableWishes.SituationProperty = "Embedded_in_structure";
                        cableWishes.InstallationProperty = "Cable_trunking_icluding_skirting_trunking_flush_floor_trunking";
                        cableWishes.SubInstallationSystemProperty = "embedded_trunking";
                        cableWishes.InstallationMethodNumber = "52";
                        cableWishes.ReferenceMethod = "B1";
                        cableWishes.DescriptionProperty = cable.MethodOfInstallation.Description.Value;
                        break;
                    }

                case "41":
                    {
                        cableWishes.InstallationMethodNumber = "54";
                        break;
                    }

                case "42":
                    {
                        cableWishes.InstallationMethodNumber = "55";
                        break;
                    }

                case "43":
                    {
                        cableWishes.InstallationMethodNumber = "56";
                        break;
                    }

                case "52":
                    {
                        cableWishes.InstallationMethodNumber = "57";
                        break;
                    }

                case "53":
                    {
                        cableWishes.InstallationMethodNumber = "58";
                        break;
                    }

                case "7":
                    {
                        cableWishes.InstallationMethodNumber = "59";
                        break;
                    }

                case "8":
                    {
                        cableWishes.InstallationMethodNumber = "60";
                        break;
                    }

                case "61":
                    {
                        cableWishes.InstallationMethodNumber = "70";
                        cableWishes.ReferenceMethod = "D1";
                        break;
                    }

                case "62":
                    {
                        cableWishes.InstallationMethodNumber = "71";
                        cableWishes.ReferenceMethod = "D1";
                        break;
                    }

                case "63":
                    {
                        cableWishes.InstallationMethodNumber = "72";
                        cableWishes.ReferenceMethod = "D2";
                        break;
                    }

                case "64":
                    {
                        cableWishes.InstallationMethodNumber = "73";
                        cableWishes.ReferenceMethod = "D2";
                        break;
                    }

                // The number stays 70; only the reference method is added.
                case "70":
                    {
                        // EMA 35 : adding ReferenceMethod to D1
                        cableWishes.ReferenceMethod = "D1";
                        break;
                    }
            }
        }

        /// <summary>
        /// Fallback installation on a horizontal perforated tray, number 31. Single-core cables get
        /// reference method F, all others E.
        /// </summary>
        private static void SetDefaultCable(MethodOfInstallationWishes cableWishes, ElectricalEquipment.Cable cable)
        {
            cableWishes.SituationProperty = "Overhead";
            cableWishes.InstallationProperty = "Cable_ladder_cable_tray_cable_brackets";
            cableWishes.SubInstallationSystemProperty = "on_horizontal_perforated_tray";
            cableWishes.InstallationMethodNumber = "31";
            cableWishes.ReferenceMethod = (cable.MethodOfInstallation.ConvertLiveConductorTypeAsEnum() == CableLiveConductorType.Single) ? "F" : "E";
            cableWishes.ArrangementTouchingCircuitProperty = "cables_touching";
            cableWishes.DescriptionProperty = cable.MethodOfInstallation.Description.Value;
        }

        #endregion
    }
}
