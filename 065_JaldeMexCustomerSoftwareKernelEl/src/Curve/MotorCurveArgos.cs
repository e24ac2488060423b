using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Motor-protection curve computed by the native Motor_curve library; it uses 299 points and
    /// tab-separated output parsing.
    /// </summary>
    public class MotorCurveArgos : CurveArgos
    {
        public MotorCurveArgos()
            : base()
        {
            NumberOfPoint = 299;
            CharSeparator = "\t";
        }

        /// <summary>
        /// Runs the native motor computation; seuil.txt, desequilibre.txt and param.txt must
        /// already exist.
        /// </summary>
        protected override void CallDllMethod()
        {
            SafeNativeMethods.MotorCurve("1".ToCharArray());
        }

        [SuppressUnmanagedCodeSecurity]
        private static class SafeNativeMethods
        {
            /// <summary>
            /// Loaded by file name at run time, so the library must be on the search path.
            /// </summary>
            [DllImport("Motor_curve.dll", EntryPoint = "MotorCurve")]
            public static extern void MotorCurve(char[] buffer);
        }

        /// <summary>
        /// Writes seuil.txt for motor protection; the long-time class line appears only when there
        /// is a long fragment.
        /// </summary>
        protected override void WriteSeuilFile(string designation, double ratingRms, bool hasLongFragment, double i0Rms, double irFactorI0, double t1, double i2FactorI1, double i2Rms, double t2, bool i2ton, double i3FactorIn)
        {
            // Unlike the breaker file, this flag is an enable flag: "1" activates the long-time
            // fragment.
            string str = (hasLongFragment == true) ? "1" : "0";

            List<string> contentToWrite = new List<string>();
            // Uses the local invariant-culture ToString, so decimals are always written with a dot
            // whatever the user locale.
            contentToWrite.Add(GetArgosDesignation(designation, ToString(ratingRms)));
            if (hasLongFragment)
            {
                contentToWrite.Add("Ir " + ToString(irFactorI0));
                contentToWrite.Add("Isd " + ToString(i2FactorI1));
            }
            else
            {
                contentToWrite.Add("Ir 1");
                // Isd is relative to the rating when there is no long fragment, e.g. 3000 / 500
                // gives 6.
                contentToWrite.Add("Isd " + ToString(i2Rms/ratingRms));
            }
            contentToWrite.Add("Ig 1.0000 ");
            contentToWrite.Add("Tg 0.100 ");
            if (hasLongFragment)
            {
                // For motors, t1 carries the trip class, written as "CLASSE".
                contentToWrite.Add("CLASSE " + ToString(t1));
            }
            contentToWrite.Add("thsc 0.5");
            contentToWrite.Add("tempo_sc 10");
            contentToWrite.Add("thdl 1.5");
            contentToWrite.Add("tempo_dl 10");
            contentToWrite.Add("thja 0.0000");
            contentToWrite.Add("tempo_ja 0");
            contentToWrite.Add("thdeseq 0.3");
            contentToWrite.Add("tempo_deseq1 0.7");
            contentToWrite.Add("tempo_deseq2 4");
            contentToWrite.Add("Seuil_dessensibilisation 2 ");
            contentToWrite.Add("Seuil_dessensibilise 1 ");
            contentToWrite.Add("autoventile 1");
            contentToWrite.Add("sc_actif 1");
            contentToWrite.Add("dl_actif 1");
            contentToWrite.Add("jam_actif 1");
            contentToWrite.Add("deseq_actif 1");
            contentToWrite.Add("LR_actif " + str);
            contentToWrite.Add("CR_actif 1");
            contentToWrite.Add("Inst_actif 1");
            contentToWrite.Add("GF_actif 0");
            contentToWrite.Add("courbe_chaud 0");
            contentToWrite.Add("ratio_memth 0");
            contentToWrite.Add("alpha_encl 0");
            contentToWrite.Add("ratio_backupgf 0");
            contentToWrite.Add("REPLI_DECLT 1 ");
            contentToWrite.Add("otp_memth 0");
            contentToWrite.Add("freq_declencheur 55 ");

            // Overwrites seuil.txt and then writes the two companion files the motor library also
            // needs.
            File.WriteAllLines("seuil.txt", contentToWrite.ToArray());

            WriteDesequilibreFile();

            WriteParamFile();
        }

        /// <summary>
        /// Fixed unbalance-protection parameters for all three phases; they are the same for every
        /// device.
        /// </summary>
        private static void WriteDesequilibreFile()
        {
            List<string> contentToWrite = new List<string>();
            contentToWrite.Add("phase1_t1 0");
            contentToWrite.Add("phase1_t2 1.5 ");
            contentToWrite.Add("phase1_coef1 1 ");
            contentToWrite.Add("phase1_t3 1.5");
            contentToWrite.Add("phase1_t4 15 ");
            contentToWrite.Add("phase1_coef2 1 ");
            contentToWrite.Add("phase2_t1 0 ");
            contentToWrite.Add("phase2_t2 1.5 ");
            contentToWrite.Add("phase2_coef1 1 ");
            contentToWrite.Add("phase2_t3 1.5 ");
            contentToWrite.Add("phase2_t4 15 ");
            contentToWrite.Add("phase2_coef2 1");
            contentToWrite.Add("phase3_t1 0 ");
            contentToWrite.Add("phase3_t2 1.5 ");
            contentToWrite.Add("phase3_coef1 1 ");
            contentToWrite.Add("phase3_t3 1.5 ");
            contentToWrite.Add("phase3_t4 15 ");
            contentToWrite.Add("phase3_coef2 1");
            contentToWrite.Add("deseq_auto 0 ");
            File.WriteAllLines("desequilibre.txt", contentToWrite.ToArray());
        }

        /// <summary>
        /// Fixed simulation parameters written to param.txt: 60 Hz and a 7200 s simulation time.
        /// </summary>
        private static void WriteParamFile()
        {
            List<string> contentToWrite = new List<string>();
            contentToWrite.Add("type_curve 1");
            contentToWrite.Add("Freq 60.000000");
            contentToWrite.Add("Veff 220");
            contentToWrite.Add("Tsimu 7200");
            contentToWrite.Add("gain_pointe_demarage 1");
            contentToWrite.Add("gain_demarage 1");
            contentToWrite.Add("temps_phase_demarage 1");
            contentToWrite.Add("tau_demarage 0.015");
            contentToWrite.Add("Voffset 0");
            contentToWrite.Add("Coef_voie1 1");
            contentToWrite.Add("Coef_voie2 1");
            contentToWrite.Add("Coef_voie3 1");
            contentToWrite.Add("phase_voie_1 0");
            contentToWrite.Add("phase_voie_2 1");
            contentToWrite.Add("phase_voie_3 2");
            File.WriteAllLines("param.txt", contentToWrite.ToArray());
        }

        /// <summary>
        /// fich_save_param.txt holds a different set (50 Hz, Veff 0, tau 1) from param.txt; keep
        /// the two files distinct.
        /// </summary>
        protected override void WriteFichSaveParamFile()
        {
            List<string> contentToWrite = new List<string>();
            contentToWrite.Add("type_curve 1");
            contentToWrite.Add("Freq 50");
            contentToWrite.Add("Veff 0");
            contentToWrite.Add("Tsimu 7200");
            contentToWrite.Add("gain_pointe_demarage 1");
            contentToWrite.Add("gain_demarage 1");
            contentToWrite.Add("temps_phase_demarage 1");
            contentToWrite.Add("tau_demarage 1");
            contentToWrite.Add("Voffset 0");
            contentToWrite.Add("Coef_voie1 1");
            contentToWrite.Add("Coef_voie2 1");
            contentToWrite.Add("Coef_voie3 1");
            contentToWrite.Add("phase_voie_1 0");
            contentToWrite.Add("phase_voie_2 1");
            contentToWrite.Add("phase_voie_3 2");
            File.WriteAllLines("fich_save_param.txt", contentToWrite.ToArray());
        }

        /// <summary>
        /// A DBNull value becomes an empty string; anything else is formatted with the invariant
        /// culture.
        /// </summary>
        private static string ToString(object data)
        {
            if (data == DBNull.Value)
            {
                return "";
            }
            return Convert.ToString(data, CultureInfo.InvariantCulture);
        }
    }
}
