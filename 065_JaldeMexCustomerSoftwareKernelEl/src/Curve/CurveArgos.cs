using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Runs the external simulation library through files in the current directory: it writes the
    /// parameter files, calls the library, then parses gabarit.txt. Subclasses supply the library
    /// call and two of the files.
    /// </summary>
    public abstract class CurveArgos
    {
        protected string CharSeparator
        {
            get;
            set;
        }

        protected int NumberOfPoint
        {
            get;
            set;
        }

        protected abstract void CallDllMethod();

        /// <summary>
        /// Argos Write Parameters File
        /// SeuilElec.TXT
        /// </summary>
        /// <param name="designation"></param>
        /// <param name="ratingRms"></param>
        /// <param name="hasLongFragment"></param>
        /// <param name="i0Rms"></param>
        /// <param name="irFactorI0"></param>
        /// <param name="t1"></param>
        /// <param name="i2FactorI1"></param>
        /// <param name="i2Rms"></param>
        /// <param name="t2"></param>
        /// <param name="i2ton"></param>
        /// <param name="i3FactorIn"></param>
        protected abstract void WriteSeuilFile(string designation,
                                               double ratingRms,
                                               bool hasLongFragment,
                                               double i0Rms,
                                               double irFactorI0,
                                               double t1,
                                               double i2FactorI1,
                                               double i2Rms,
                                               double t2,
                                               bool i2ton,
                                               double i3FactorIn);

        /// <summary>
        /// Save Parameters in File
        /// fich_save_param.txt
        ///
        /// Needed for output files created.
        /// </summary>
        protected abstract void WriteFichSaveParamFile();

        protected CurveArgos()
        {
            // The library accepts at most 599 points, so this is the upper bound for the interval
            // count written to the parameter file.
            this.NumberOfPoint = 599;
            this.CharSeparator = " ";
        }

        /// <summary>
        /// Parse Argos files
        /// </summary>
        /// <returns></returns>
        public CurveSolutionData GetCurveArgos(string tripUnitCode, double tripUnitRating, ArgosLVTripUnitSetting settings)
        {
            // The library reads and writes relative file names. So the process working directory
            // is switched to a fresh temp folder and restored in finally. Because it is
            // process-wide, concurrent calls would interfere with each other.
            string tempLocation  = Directory.GetCurrentDirectory();
            string tempDirectory = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName() + @"\";

            Directory.CreateDirectory(tempDirectory);

            Directory.SetCurrentDirectory(tempDirectory);

            CurveSolutionData curveData;
            try
            {
                // parameters for number of points (599 max) , simulation modeplot graph.
                this.WriteSeuilFile(tripUnitCode,
                                    tripUnitRating,
                                    settings.HasLongFragment,
                                    settings.I0Rms,
                                    settings.IrFactorI0,
                                    settings.T1,
                                    (settings.I2 / settings.I1),
                                    settings.I2,
                                    settings.T2,
                                    settings.IsI2tOn,
                                    settings.I3 / tripUnitRating);

                // The curve starts at I1 when it is set, otherwise at the rating. The maximum is
                // always 22 times the rating.
                this.WriteParamSimuAutoFile(settings.I1, tripUnitRating);

                // Needed for output files created.
                this.WriteFichSaveParamFile();

                // create out filed then read graph file in tempDirectory
                this.CallDllMethod();

                curveData             = new CurveSolutionData();
                curveData.StorageType = CurveStorage.Argos;
                // With a long fragment, x values are scaled by I1. Without one, they are scaled by
                // the rating, because gabarit columns are multiples of a reference current.
                if (settings.HasLongFragment)
                {
                    this.ReadGabaritFile(curveData, settings.I1, settings.HasLongFragment);
                }
                else
                {
                    this.ReadGabaritFile(curveData, tripUnitRating, settings.HasLongFragment);
                }
            }
            finally
            {
                Directory.SetCurrentDirectory(tempLocation);
                // Deletion errors are ignored, so a locked file can leave the temp folder behind.
                TryDeleteDirectory(tempDirectory);
            }

            return curveData;
        }

        public CurveSolutionData GetCurveArgos(string tripUnitCode, double tripUnitRating, bool hasLongFragment)
        {
            string tempLocation  = Directory.GetCurrentDirectory();
            string tempDirectory = System.IO.Path.GetTempPath() + System.IO.Path.GetRandomFileName() + @"\";

            Directory.CreateDirectory(tempDirectory);

            Directory.SetCurrentDirectory(tempDirectory);

            CurveSolutionData curveData;
            try
            {
                // parameters for number of points (599 max) , simulation modeplot graph.
                this.WriteSeuilFile(tripUnitCode,
                                    tripUnitRating,
                                    hasLongFragment,
                                    tripUnitRating,
                                    1,
                                    5.0,
                                    1.5,
                                    10.0,
                                    0.1,
                                    false,
                                    1.5);

                this.WriteParamSimuAutoFile(tripUnitRating, tripUnitRating);

                // Needed for output files created.
                this.WriteFichSaveParamFile();

                // create out filed then read graph file in tempDirectory
                this.CallDllMethod();

                curveData             = new CurveSolutionData();
                curveData.StorageType = CurveStorage.Argos;
                this.ReadGabaritFile(curveData, tripUnitRating, hasLongFragment);
            }
            finally
            {
                Directory.SetCurrentDirectory(tempLocation);

                // delete the temp directory
                TryDeleteDirectory(tempDirectory);
            }

            return curveData;
        }

        /// <summary>
        /// Try delete directory, don't throw exception else
        /// </summary>
        /// <param name="tempDirectory"></param>
        private static void TryDeleteDirectory(string tempDirectory)
        {
            try
            {
                System.IO.Directory.Delete(tempDirectory, true);
            }
            catch (UnauthorizedAccessException)
            {
                // Skip
            }
            catch (ArgumentNullException)
            {
                // Skip
            }
            catch (System.ArgumentException)
            {
                // Skip
            }
            catch (System.IO.PathTooLongException)
            {
                // Skip
            }
            catch (System.IO.DirectoryNotFoundException)
            {
                // Skip
            }
            catch (System.IO.IOException)
            {
                // Skip
            }
        }

        protected static string GetArgosDesignation(string designation, string rating)
        {
            // .NET Daughter Board returns "Masterpact M". As,we need "Masterpact M " for dll
            string tripUnitDesignation = designation;
            // A designation of exactly two words gets " -" appended, then " 3P <rating> IEC". For
            // example, "A B" with 100 gives "A B - 3P 100 IEC".
            if (tripUnitDesignation.Split(" ".ToCharArray()).Length == 2)
            {
                tripUnitDesignation += " -";
            }

            string frequency = "IEC";

            return tripUnitDesignation + " 3P " + rating + " " + frequency;
        }

        /// <summary>
        /// Return the matching fragment base on the argos name. Return -1 for NONE or throw ArgumentOutOfRangeExceptionif not found.
        /// </summary>
        /// <param name="argosName"></param>
        /// <returns></returns>
        private static int GetFragmentIndexFromArgosName(string argosName)
        {
            // NOTE: Enum cannot be converted with a switch
            switch (argosName)
            {
                // Maps the fourth gabarit column to a fragment index. "NO" gives -1, which
                // AddPointToFragment skips, and any unknown code throws.
                case "LR":
                    return (int)CurveFragment.Long;
                case "CR":
                    return (int)CurveFragment.Short;
                case "IN":
                case "SE":
                    return (int)CurveFragment.Inst;
                case "NO":
                    return -1;
                default:
                    throw new ArgumentOutOfRangeException("argosName");
            }
        }

        private void ReadGabaritFile(CurveSolutionData solutionArgos, double I1Rms, bool hasLongFragment)
        {
            //  read data from file
            string fileName       = "gabarit.txt";
            string[] gabaritLines = System.IO.File.ReadAllLines(fileName);

            // The order must match the CurveFragment values, because fragments are later looked up
            // by casting the enum to an index.
            solutionArgos.Fragments.Add(new CurveDataFragment(CurveFragment.Long));  // index (int)SimulationFragment.Long
            solutionArgos.Fragments.Add(new CurveDataFragment(CurveFragment.Short)); // index (int)SimulationFragment.Short
            solutionArgos.Fragments.Add(new CurveDataFragment(CurveFragment.Inst));  // index (int)SimulationFragment.Inst

            CurveSetting settingType;
            if (this is DistribCurveArgos)
            {
                settingType = new CurveSetting(CurveSetting.DistribArgos);
            }
            else if (this is MotorCurveArgos)
            {
                settingType = new CurveSetting(CurveSetting.MotorArgos);
            }
            else
            {
                throw new InvalidOperationException("Unable to determine if Distrib or Motor for call Argos dll");
            }

            solutionArgos.Fragments[0].SettingType          = settingType;
            solutionArgos.Fragments[0].IsAdjustable         = false;
            solutionArgos.Fragments[0].IsCurvePointAbsolute = false;
            solutionArgos.Fragments[0].IsSettingsAbsolute   = false;

            for (int i = 0; i < 3; i++)
            {
                // instanciate new PointsMin
                solutionArgos.Fragments[i].PointsMin = new List<CurvePoint>();

                // instanciate new PointsMax
                solutionArgos.Fragments[i].PointsMax = new List<CurvePoint>();
            }

            // The lines are read backwards and the loop stops before index 0, so the first line is
            // treated as a header and never parsed.
            for (int index = gabaritLines.Length - 1; index != 0; index--)
            {
                // A separator of one space means repeated spaces produce empty columns. If the
                // fourth column is not a fragment code, an exception is thrown.
                string[] columns      = gabaritLines[index].Split(this.CharSeparator.ToCharArray());
                int fragmentIndex     = GetFragmentIndexFromArgosName(columns[3]);

                // Filter fragment index LongTime for automatic computation
                if (hasLongFragment || fragmentIndex != (int)CurveFragment.Long)
                {
                    AddPointToFragment(fragmentIndex, solutionArgos, columns, I1Rms);
                }
            }

            if (!hasLongFragment)
            {
                // CurveFragment.Long
                solutionArgos.Fragments.RemoveAt((int)CurveFragment.Long);  // Always delete first fragment.
                solutionArgos.Fragments[0].SettingType          = settingType;
                solutionArgos.Fragments[0].IsAdjustable         = false;
                solutionArgos.Fragments[0].IsCurvePointAbsolute = false;
                solutionArgos.Fragments[0].IsSettingsAbsolute   = false;
            }
        }

        /// <summary>
        /// Depending on the fragment type, add point min and point max to solution The point is ignored if the fragment is empty
        /// </summary>
        /// <param name="fragmentIndex"></param>
        /// <param name="solutionArgos"></param>
        /// <param name="column"></param>
        /// <param name="I1Rms"></param>
        private static void AddPointToFragment(int fragmentIndex, CurveSolutionData solutionArgos, string[] column, double I1Rms)
        {
            if (fragmentIndex != -1)
            {
                double parseResult;
                for (int i = 0; i < 3; i++)
                {
                    // Any line whose first three columns are not all numbers is dropped without
                    // notice.
                    if (!double.TryParse(column[i], NumberStyles.Any, CultureInfo.InvariantCulture, out parseResult))
                    {
                        return;
                    }
                }

                CurvePoint CurvePointMin = new CurvePoint();
                // Column 0 is a multiple of the reference current. For example, 2.5 with I1Rms 400
                // gives x = 1000 A. Column 2 is the minimum time and column 1 the maximum, at the
                // same x.
                CurvePointMin.PointX = Convertor.ToDouble(column[0]) * I1Rms;
                CurvePointMin.PointY = Convertor.ToDouble(column[2]);

                CurvePoint CurvePointMax = new CurvePoint();
                CurvePointMax.PointX = CurvePointMin.PointX;
                CurvePointMax.PointY = Convertor.ToDouble(column[1]);

                // instanciate new PointsMin
                solutionArgos.Fragments[fragmentIndex].PointsMin.Add(CurvePointMin);

                // instanciate new PointsMax
                solutionArgos.Fragments[fragmentIndex].PointsMax.Add(CurvePointMax);
            }
        }

        private void WriteParamSimuAutoFile(double i1Rms, double ratingRms)
        {
            List<string> lines = new List<string>();

            double minCalculated = i1Rms;
            if (double.IsNaN(minCalculated))
            {
                // Ir
                minCalculated = ratingRms;
            }

            lines.Add("courant_min " + Convertor.ToString(minCalculated));  // Start curve at I1 min
            // With a rating of 100 the curve ends at 2200 A.
            lines.Add("courant_max " + Convertor.ToString(22 * ratingRms)); // End curve at 22 x rating: increased bounds because inst stuck to magnetic pick ups.
            lines.Add("nbr_intervales " + this.NumberOfPoint);              // Number of points
            // The remaining keys are fixed inputs for the simulation library. gabarit_only 1 asks
            // it for the gabarit output that is read afterwards.
            lines.Add("courbe_non_decl 0 ");                                // For output files, Needed when 0 for Ir.

            lines.Add("test_GF_Vigi 0 ");

            lines.Add("simu_fil_coupe 0 ");
            lines.Add("t_fil_coupe 10000 ");

            lines.Add("simu_ZSI_BPVigi 0 ");
            lines.Add("t1_ZSIN_BPVigi 999 ");
            lines.Add("t2_ZSIN_BPVigi 999 ");

            lines.Add("type_curve 1 ");
            lines.Add("freq 50 ");
            lines.Add("Veff 220 ");
            lines.Add("simu_fil_coupe 0 ");
            lines.Add("Ifixe 0 ");
            lines.Add("Tension_Offset 0 ");
            lines.Add("Tsimu 7200 ");
            lines.Add("cosphi 1 ");
            lines.Add("alpha 0 ");
            lines.Add("NoDetNok 0 ");
            lines.Add("t_NoSetNok 100000 ");
            lines.Add("NoSetChg 100000 ");
            lines.Add("t_NoSetChg 0 ");
            lines.Add("Val_setChg 65535");

            lines.Add("t_stop 100000 ");
            lines.Add("simu_temporelle 0");
            lines.Add("gabarit_only 1 ");
            lines.Add("compare_C_VHDL 0 ");
            lines.Add("t_alim_0 0 ");
            lines.Add("flag_lect_fich 0 ");

            lines.Add("tripNum_valid 0 ");
            lines.Add("tripNum_t_start 0 ");

            lines.Add("tripNum_I 1 ");
            lines.Add("tripNum_voie 0 ");

            System.IO.File.WriteAllLines("param_simu_auto.txt", lines.ToArray());
        }
    }
}
