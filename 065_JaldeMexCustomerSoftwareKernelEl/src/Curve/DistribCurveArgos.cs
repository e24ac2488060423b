using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Breaker curve computed by the native Distrib_curve library from text files written in the
    /// working directory.
    /// </summary>
    public class DistribCurveArgos : CurveArgos
    {
        public DistribCurveArgos()
            : base()
        {
        }

        /// <summary>
        /// The native routine reads the text files written beforehand, so they must be written
        /// before this call.
        /// </summary>
        protected override void CallDllMethod()
        {
           SafeNativeMethods.DistribCurve("1".ToCharArray());
        }

        [SuppressUnmanagedCodeSecurity]
        private static class SafeNativeMethods
        {
            /// <summary>
            /// The library is resolved by name at run time, so it must be findable from the
            /// process's search path.
            /// </summary>
            [DllImport("Distrib_curve.dll", EntryPoint = "DistribCurve")]
            public static extern void DistribCurve(char[] buffer);
        }

        /// <summary>
        /// Writes seuil.txt in the current directory; line order and the "name value" layout form
        /// the input the native library reads.
        /// </summary>
        protected override void WriteSeuilFile(string designation, double ratingRms, bool hasLongFragment, double i0Rms, double irFactorI0, double t1, double i2FactorI1, double i2Rms, double t2, bool i2ton, double i3FactorIn)
        {
            // The native file expects the I2t-on flag as 0 or 1 rather than a boolean.
            int ssv = 0;
            if (i2ton == true)
            {
                ssv = 1;
            }
            // LR_inhib is the inverse of hasLongFragment: "0" keeps the long-time fragment, "1"
            // inhibits it.
            string str = (hasLongFragment == true) ? "0" : "1";

            List<string> contentToWrite = new List<string>();
            contentToWrite.Add(GetArgosDesignation(designation, Convertor.ToString(ratingRms)));
            if (hasLongFragment)
            {
                contentToWrite.Add("I0 " + Convertor.ToString(i0Rms));
                contentToWrite.Add("Ir " + Convertor.ToString(irFactorI0));
                contentToWrite.Add("Tr(maxi@6Ir) " + Convertor.ToString(t1));
                contentToWrite.Add("Memth(en%) 0 ");
                contentToWrite.Add("Isd " + Convertor.ToString(i2FactorI1));
            }
            else
            {
                // Without a long fragment, Ir is fixed at 1, so Isd is given relative to the
                // rating, e.g. i2Rms 2000 / rating 400 gives 5.
                contentToWrite.Add("Ir 1");
                contentToWrite.Add("Memth(en%) 0 ");
                contentToWrite.Add("Isd " + Convertor.ToString(i2Rms/ratingRms));
            }

            // Tsd goes through AlignTsd, which snaps the nominal delay to the value the library
            // expects.
            contentToWrite.Add("Tsd " + Convertor.ToString(AlignTsd(t2)));
            contentToWrite.Add("backupcr 0");
            contentToWrite.Add("I2tONsd " + ssv);
            contentToWrite.Add("Ii " + Convertor.ToString(i3FactorIn));
            contentToWrite.Add("Ig 1.0000 ");
            contentToWrite.Add("Tg 0.100 ");
            contentToWrite.Add("backupgf 0 ");
            contentToWrite.Add("I2tONgf 0 ");
            contentToWrite.Add("Coef_neutre 1");
            contentToWrite.Add("Seuil_dessensibilisation 3 ");
            contentToWrite.Add("Seuil_dessensibilise 1 ");
            contentToWrite.Add("Neutre_à_droite_/_gauche 0 ");
            contentToWrite.Add("Memth_valid 0 ");
            contentToWrite.Add("Mesure_DC_ADC_V 0 ");
            contentToWrite.Add("LR_inhib " + str);
            contentToWrite.Add("CR_inhib 0");
            contentToWrite.Add("Inst_inhib 0 ");
            contentToWrite.Add("GF_inhib 1 ");
            contentToWrite.Add("Sellim_inhib 0 ");
            contentToWrite.Add("REPLI_DECLT 1 ");
            contentToWrite.Add("freq_declencheur 55 ");
            contentToWrite.Add("C2_VIGI_65_OHMS 0 ");

            // Overwrites any previous seuil.txt; concurrent computations in the same directory
            // would clash.
            File.WriteAllLines("seuil.txt", contentToWrite.ToArray());
        }

        /// <summary>
        /// Maps nominal Tsd steps (0, ±0.1 to ±0.4) within 0.01 to fixed values, e.g. 0.2 becomes
        /// 0.158; any other input returns 0.011.
        /// </summary>
        private static double AlignTsd(double valTsd)
        {
            const double bound = 0.01;
            if (Math.Abs(valTsd - 0) < bound)
            {
                return 0.033;
            }
            else if (Math.Abs(valTsd - 0.1) < bound)
            {
                return 0.096;
            }
            else if (Math.Abs(valTsd - 0.2) < bound)
            {
                return 0.158;
            }
            else if (Math.Abs(valTsd - 0.3) < bound)
            {
                return 0.263;
            }
            else if (Math.Abs(valTsd - 0.4) < bound)
            {
                return 0.413;
            }
            else if (Math.Abs(valTsd - (-0.1)) < bound)
            {
                return -0.096;
            }
            else if (Math.Abs(valTsd - (-0.2)) < bound)
            {
                return -0.158;
            }
            else if (Math.Abs(valTsd - (-0.3)) < bound)
            {
                return -0.263;
            }
            else if (Math.Abs(valTsd - (-0.4)) < bound)
            {
                return -0.413;
            }
            return 0.011;
        }

        /// <summary>
        /// Fixed parameter file for the breaker computation; the values do not depend on the
        /// device.
        /// </summary>
        protected override void WriteFichSaveParamFile()
        {
            List<string> contentToWrite = new List<string>();
            contentToWrite.Add("630");
            contentToWrite.Add("1");
            contentToWrite.Add("1");
            contentToWrite.Add("1");
            contentToWrite.Add("1");
            File.WriteAllLines("fich_save_param.txt", contentToWrite.ToArray());
        }
    }
}
