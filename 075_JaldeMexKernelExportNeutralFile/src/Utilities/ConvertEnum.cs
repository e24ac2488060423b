using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.Kernel.ExportNeutralFile.Utilities
{
    /// <summary>
    /// Maps design values to the fixed codes of the neutral exchange file. Each method is a pure
    /// lookup. Unknown input either falls back to a default code or throws ApplicationException,
    /// and the choice differs per method, so check which one a caller relies on before changing it.
    /// </summary>
    partial class ConvertEnum
    {
        /// <summary>
        /// The method for current nominal conversion
        /// </summary>
        static internal double RoundingHelper(double digit)
        {            
            // Drops the units part toward zero, so 63 gives 60 and 127.5 gives 120 (127.5 % 10 is
            // 7.5). For a negative input the remainder keeps the sign, so -63 gives -60. A NaN
            // input gives NaN.
            double residue = 0;
            residue = digit % 10;            
            return digit - residue;
           
        }

        /// <summary>
        /// The method for switching pole conversion
        /// </summary>
        static internal Data.SwitchedPoleCount ConvertSwitchPole(string pole) 
        {
            // The match ignores case, so "3P" and "3p" both give Item3P. A null pole throws here,
            // before the switch is reached.
            switch (pole.ToLower())
            {
                case "1p":
                case "1f":
                    return Data.SwitchedPoleCount.Item1P;
                case "2p":
                case "2f":
                    return Data.SwitchedPoleCount.Item2P;                    
                case "3p":
                case "3f":
                    return Data.SwitchedPoleCount.Item3P;                    
                case "4p":
                case "4f":
                    return Data.SwitchedPoleCount.Item4P;                    
                // Any other text, including an empty string, is exported as a single pole rather
                // than rejected.
                default:
                    return Data.SwitchedPoleCount.Item1P;
            }


        }
        /// <summary>
        /// The method for PolarityType conversion
        /// </summary>
        static internal Data.PolarityType ConvertPolarityKernel(JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PolarityEnumeration polarity)
        {
            switch (polarity)
            {
                case CustomerSoftware.Kernel.ElectricalResources.PolarityEnumeration.OnePhaseNeutral:
                    return Data.PolarityType.PhN;                        
                case CustomerSoftware.Kernel.ElectricalResources.PolarityEnumeration.TwoPhases:
                    return Data.PolarityType.Item2Ph;                    
                case CustomerSoftware.Kernel.ElectricalResources.PolarityEnumeration.ThreePhases:
                    return Data.PolarityType.Item3Ph;                    
                case CustomerSoftware.Kernel.ElectricalResources.PolarityEnumeration.ThreePhasesNeutral:
                    return Data.PolarityType.Item3PhN;                    
                default:
                    return Data.PolarityType.PhN;

            }
            
           
        }

        /// <summary>
        /// The method for IPSolid conversion
        /// </summary>
        static internal Data.IPSolid ConvertIPSolid(int digit) 
        {
            // The tens digit of a two-digit IP code is the solid rating, so 54 gives 5. Values of
            // 100 and above give X. Integer division truncates toward zero, so -5 gives 0.
            int temp = digit / 10;
            switch (temp)
            {
                case 0:
                    return Data.IPSolid.Item0;
                case 1:
                    return Data.IPSolid.Item1;
                case 2:
                    return Data.IPSolid.Item2;
                case 3:
                    return Data.IPSolid.Item3;
                case 4:
                    return Data.IPSolid.Item4;
                case 5:
                    return Data.IPSolid.Item5;
                case 6:
                    return Data.IPSolid.Item6;
                case 7:
                    return Data.IPSolid.Item7;
                case 8:
                    return Data.IPSolid.Item8;
                case 9:
                    return Data.IPSolid.Item9;
                // X is only reached for values of 100 and above or of -10 and below.
                default:
                    return Data.IPSolid.X;
            }
        }

        /// <summary>
        /// The method for IPLiquid conversion
        /// </summary>
        static internal Data.IPLiquid ConvertIPLiquid(int digit)
        {
            // The units digit of a two-digit IP code is the liquid rating, so 54 gives 4. A
            // non-negative input always lands in 0 to 9.
            int temp = digit % 10;
            switch (temp)
            {
                case 0:
                    return Data.IPLiquid.Item0;
                case 1:
                    return Data.IPLiquid.Item1;
                case 2:
                    return Data.IPLiquid.Item2;
                case 3:
                    return Data.IPLiquid.Item3;
                case 4:
                    return Data.IPLiquid.Item4;
                case 5:
                    return Data.IPLiquid.Item5;
                case 6:
                    return Data.IPLiquid.Item6;
                case 7:
                    return Data.IPLiquid.Item7;
                case 8:
                    return Data.IPLiquid.Item8;
                case 9:
                    return Data.IPLiquid.Item9;
                // The remainder keeps the sign, so X is only reached for negative inputs such as
                // -5.
                default:
                    return Data.IPLiquid.X;
            }
        }
        /// <summary>
        /// The method for Earthing conversion
        /// </summary>
        static internal Data.EarthingSystem ConvertSEA(JaldeMex.CustomerSoftware.Kernel.ElectricalResources.SystemEarthingArrangementEnumeration sea)
        {
            switch (sea)
            {
                case CustomerSoftware.Kernel.ElectricalResources.SystemEarthingArrangementEnumeration.IT:
                    return Data.EarthingSystem.TT;                    
                case CustomerSoftware.Kernel.ElectricalResources.SystemEarthingArrangementEnumeration.TNS:
                    return Data.EarthingSystem.TNS;                    
                case CustomerSoftware.Kernel.ElectricalResources.SystemEarthingArrangementEnumeration.TNC:
                    return Data.EarthingSystem.TNC;                   
                case CustomerSoftware.Kernel.ElectricalResources.SystemEarthingArrangementEnumeration.TT:
                    return Data.EarthingSystem.TT;                    
                // Every member not listed above, including any added later to the kernel
                // enumeration, falls back to IT.
                default:
                    return Data.EarthingSystem.IT;

            }
            
        }

        /// <summary>
        /// The method for Earthing conversion
        /// </summary>
        static internal Data.EarthingSystem ConvertSEA(string sea)
        {
            // The match is exact and case-sensitive. A null string matches no case and reaches the
            // throw.
            switch (sea)
            {
                case "IT":
                    return Data.EarthingSystem.IT;
                case "TNS":
                    return Data.EarthingSystem.TNS;
                case "TNC":
                    return Data.EarthingSystem.TNC;
                case "TT":
                    return Data.EarthingSystem.TT;

            }
            // Unlike the enumeration overload, unknown text is an error here and has no default.
            throw new ApplicationException();
        }

        /// <summary>
        /// The method for PoleDescription conversion
        /// </summary>
        static internal Data.PoleDescriptionType ConvertPole(string pole)
        {
            string temp = "";
            // A null or empty pole leaves temp empty, which matches no case and falls through to
            // Item1P.
            if (!string.IsNullOrEmpty(pole))
                temp = pole.Substring(0, 2);
            // This match is case-sensitive, unlike ConvertSwitchPole, so "3p" falls back to
            // Item1P.
            switch (temp)
            {
                case "1P":
                    return Data.PoleDescriptionType.Item1P;
                case "2P":
                    return Data.PoleDescriptionType.Item2P;
                case "3P":
                    return Data.PoleDescriptionType.Item3P;
                case "4P":
                    return Data.PoleDescriptionType.Item4P;
            }
            return Data.PoleDescriptionType.Item1P;
        }

        /// <summary>
        /// The method for IK conversion
        /// </summary>
        static internal Data.IK ConvertIK(string digit)
        {
            // Only unpadded numbers 1 to 10 are accepted. "01" or " 1" fall through to the throw.
            switch (digit)
            {
                case "1":
                    return Data.IK.Item01;
                case "2":
                    return Data.IK.Item02;
                case "3":
                    return Data.IK.Item03;
                case "4":
                    return Data.IK.Item04;
                case "5":
                    return Data.IK.Item05;
                case "6":
                    return Data.IK.Item06;
                case "7":
                    return Data.IK.Item07;
                case "8":
                    return Data.IK.Item08;
                case "9":
                    return Data.IK.Item09;
                case "10":
                    return Data.IK.Item10;
            }
            // Any unmatched value, including null, ends in an exception here, while GetIKValue
            // falls back instead.
            throw new ApplicationException();
        }

        /// <summary>
        /// The method for IK value conversion
        /// </summary>
        static internal Data.IK GetIKValue(string digit)
        {
            // The text must carry the "IK" prefix and two digits, for example "IK07".
            switch (digit)
            {
                case "IK01":
                    return Data.IK.Item01;
                case "IK02":
                    return Data.IK.Item02;
                case "IK03":
                    return Data.IK.Item03;
                case "IK04":
                    return Data.IK.Item04;
                case "IK05":
                    return Data.IK.Item05;
                case "IK06":
                    return Data.IK.Item06;
                case "IK07":
                    return Data.IK.Item07;
                case "IK08":
                    return Data.IK.Item08;
                case "IK09":
                    return Data.IK.Item09;
                case "IK10":
                    return Data.IK.Item10;
            }
            // Unknown or null text is exported as IK01 rather than rejected.
            return Data.IK.Item01;
        }

        /// <summary>
        /// The method for TransformerRange conversion
        /// </summary>
        static internal Data.TransformerRange ConvertTransformerRange(string range)
        {
            switch (range)
            {
                case "Minera":
                    return Data.TransformerRange.Minera;
                case "Trihal":
                    return Data.TransformerRange.Trihal;
                case "Vegeta":
                    return Data.TransformerRange.Vegeta;
            }
            // Item is the code for any range not listed, including null.
            return Data.TransformerRange.Item;
        }

        /// <summary>
        /// The method for Transformer Insulation Conversion
        /// </summary>
        static internal Data.TransformerInsulation ConvertTransformerInsulation(string insulation)
        {
            switch (insulation)
            {
                case "CastResin":
                    return Data.TransformerInsulation.CastResin;
                case "MineralOil":
                    return Data.TransformerInsulation.MineralOil;                    
            }
            // Unknown insulation is exported as CastResin, the same as an exact "CastResin" match.
            return Data.TransformerInsulation.CastResin;
        }

        /// <summary>
        /// The method for Transformer Designation Conversion
        /// </summary>
        static internal Data.ProductDesignation ConvertTransfomerDesignation(string transfomerOutput) 
        {
            // The match is exact and case-sensitive. Anything unmatched is exported as the generic
            // Item code.
            switch (transfomerOutput) 
            {
                case "CastResin":
                    return Data.ProductDesignation.CastResin;
                case "MineralOil":
                    return Data.ProductDesignation.MineralOil;
                case "AoAk":
                    return Data.ProductDesignation.AoAk;
                case "BoAk":
                    return Data.ProductDesignation.BoAk;
                case "CoAk":
                    return Data.ProductDesignation.CoAk;
                case "DoAk":
                    return Data.ProductDesignation.DoAk;
                case "AoBk":
                    return Data.ProductDesignation.AoBk;
                case "BoBk":
                    return Data.ProductDesignation.BoBk;
                case "CoBk":
                    return Data.ProductDesignation.CoBk;
                case "DoBk":
                    return Data.ProductDesignation.DoBk;
                case "AoCk":
                    return Data.ProductDesignation.AoCk;
                case "BoCk":
                    return Data.ProductDesignation.BoCk;
                case "CoCk":
                    return Data.ProductDesignation.CoCk;
                case "DoCk":
                    return Data.ProductDesignation.DoCk;
                case "HiEf":
                    return Data.ProductDesignation.HiEf;                                    
            }
            return Data.ProductDesignation.Item;
        }

        /// <summary>
        /// The method for Transformer Losses Conversion
        /// </summary>
        static internal Data.LossesType ConvertTransformerLosses(string losses)
        {
            switch (losses)
            {
                // All of these loss classes collapse to Normal in the file. Only the exact text
                // "Reduced" is kept distinct.
                case "Normal":                
                case "BAprime":
                case "ACprime":
                case "BCprime":
                case "CCprime":
                case "NFC":
                case "EDprime":
                case "A0Bk":
                case "A0Ck":                   
                    return Data.LossesType.Normal;
                case "Reduced":
                    return Data.LossesType.Reduced;                                    
            }
            // Unknown text, including null, is treated as Normal losses.
            return Data.LossesType.Normal;
        }

        /// <summary>
        /// The method for Transformer PrimaryConnection Conversion
        /// </summary>
        static internal Data.TransformerPrimaryConnection ConvertTransformerPrimaryConnection(string connectionInput)
        {
            // Primary windings use upper-case letters. Lower-case input does not match and falls
            // back to D.
            switch (connectionInput)
            {
                case "D":
                    return Data.TransformerPrimaryConnection.D;
                case "Y":
                    return Data.TransformerPrimaryConnection.Y;
                case "YN":
                    return Data.TransformerPrimaryConnection.YN;
                case "Z":
                    return Data.TransformerPrimaryConnection.Z;
                case "ZN":
                    return Data.TransformerPrimaryConnection.ZN;                    
            }
            return Data.TransformerPrimaryConnection.D;
        }

        /// <summary>
        /// The method for Transformer SecondaryConnection Conversion
        /// </summary>
        static internal Data.TransformerSecondaryConnection ConvertTransformerSecondaryConnection(string connectionOutput)
        {
            // Secondary windings use lower-case letters. Upper-case input does not match and falls
            // back to d.
            switch (connectionOutput)
            {
                case "d":
                    return Data.TransformerSecondaryConnection.d;
                case "y":
                    return Data.TransformerSecondaryConnection.y;
                case "yn":
                    return Data.TransformerSecondaryConnection.yn;
                case "z":
                    return Data.TransformerSecondaryConnection.z;
                case "zn":
                    return Data.TransformerSecondaryConnection.zn;                    
            }
            return Data.TransformerSecondaryConnection.d;
        }       
        
        /// <summary>
        /// Maps the busbar conductor material. Any material other than aluminium is exported as
        /// copper.
        /// </summary>
        static internal Data.ConductorCore ConvertBtsConductor(DistributedConstantConductorCore conductorCore)
        {
                        
            switch (conductorCore)
            {
                case DistributedConstantConductorCore.Copper:
                    return Data.ConductorCore.Copper;
                case DistributedConstantConductorCore.Aluminium:
                    return Data.ConductorCore.Aluminium;
                default:
                    return Data.ConductorCore.Copper;
            }
            
        }


    }
}
