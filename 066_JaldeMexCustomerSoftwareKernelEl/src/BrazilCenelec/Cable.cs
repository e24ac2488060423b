namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.BrazilCenelec
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;

    /// <summary>
    /// Represent a cable for the Brazil regulation area
    /// </summary>
    [System.Serializable]
    [NCover.CoverageExclude]
	public class Cable : EuropeCenelec.Cable
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="Cable"/> class.
        /// </summary>
        protected internal Cable()
        {
        }

        /// <summary>
        /// Updates the method of installation number.
        /// </summary>
        /// <param name="cableWishes">The cable wishes.</param>
        public static void UpdateMethodOfInstalltionNumber(MethodOfInstallationWishes cableWishes)
        {
            // Each branch matches the value read once at entry, so a translated number is never
            // re-matched in the same call; calling the method twice can translate twice, e.g. "3"
            // becomes "4" with B1, then "5" with B2.
            if (cableWishes.InstallationMethodNumber == "3")
            {
                cableWishes.InstallationMethodNumber = "4";
                cableWishes.ReferenceMethod = "B1";
            }
            else if (cableWishes.InstallationMethodNumber == "4")
            {
                cableWishes.InstallationMethodNumber = "5";
                cableWishes.ReferenceMethod = "B2";
            }
            else if (cableWishes.InstallationMethodNumber == "7")
            {
                cableWishes.InstallationMethodNumber = "59";
                cableWishes.ReferenceMethod = "B1";
            }
            else if (cableWishes.InstallationMethodNumber == "8")
            {
                cableWishes.InstallationMethodNumber = "60";
                cableWishes.ReferenceMethod = "B2";
            }
            else if (cableWishes.InstallationMethodNumber == "11")
            {
                cableWishes.InstallationMethodNumber = "20";
                cableWishes.ReferenceMethod = "C";
            }
            else if (cableWishes.InstallationMethodNumber == "11A")
            {
                cableWishes.InstallationMethodNumber = "21";
                cableWishes.ReferenceMethod = "C";
            }
            else if (cableWishes.InstallationMethodNumber == "11B")
            {
                cableWishes.InstallationMethodNumber = "22";
                cableWishes.ReferenceMethod = "E";
            }
            else if (cableWishes.InstallationMethodNumber == "12")
            {
                cableWishes.InstallationMethodNumber = "30";
                cableWishes.ReferenceMethod = "C";
            }
            else if (cableWishes.InstallationMethodNumber == "13")
            {
                cableWishes.InstallationMethodNumber = "31";
                // For 13 to 17 the number alone does not fix the reference method: E or F already
                // set is kept, any other value falls back to E.
                if (cableWishes.ReferenceMethod != "E" && cableWishes.ReferenceMethod != "F")
                {
                    cableWishes.ReferenceMethod = "E";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "5" || cableWishes.InstallationMethodNumber == "72")
            {
                cableWishes.InstallationMethodNumber = "31";
                cableWishes.ReferenceMethod = "E";
            }
            else if (cableWishes.InstallationMethodNumber == "6" || cableWishes.InstallationMethodNumber == "72A")
            {
                cableWishes.InstallationMethodNumber = "31";
                cableWishes.ReferenceMethod = "F";
            }
            else if (cableWishes.InstallationMethodNumber == "14")
            {
                cableWishes.InstallationMethodNumber = "32";
                if (cableWishes.ReferenceMethod != "E" && cableWishes.ReferenceMethod != "F")
                {
                    cableWishes.ReferenceMethod = "E";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "15")
            {
                cableWishes.InstallationMethodNumber = "33";
                if (cableWishes.ReferenceMethod != "E" && cableWishes.ReferenceMethod != "F")
                {
                    cableWishes.ReferenceMethod = "E";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "16")
            {
                cableWishes.InstallationMethodNumber = "34";
                if (cableWishes.ReferenceMethod != "E" && cableWishes.ReferenceMethod != "F")
                {
                    cableWishes.ReferenceMethod = "E";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "17")
            {
                cableWishes.InstallationMethodNumber = "35";
                if (cableWishes.ReferenceMethod != "E" && cableWishes.ReferenceMethod != "F")
                {
                    cableWishes.ReferenceMethod = "E";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "18")
            {
                cableWishes.InstallationMethodNumber = "36";
                cableWishes.ReferenceMethod = "G";
            }
            else if (cableWishes.InstallationMethodNumber == "21")
            {
                cableWishes.InstallationMethodNumber = "40";
                // For 21 to 25 and 27, B1 or B2 already chosen is kept, anything else becomes B1;
                // 26 always forces B2.
                if (cableWishes.ReferenceMethod != "B1" && cableWishes.ReferenceMethod != "B2")
                {
                    cableWishes.ReferenceMethod = "B1";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "22")
            {
                cableWishes.InstallationMethodNumber = "41";
                if (cableWishes.ReferenceMethod != "B1" && cableWishes.ReferenceMethod != "B2")
                {
                    cableWishes.ReferenceMethod = "B1";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "23")
            {
                cableWishes.InstallationMethodNumber = "42";
                if (cableWishes.ReferenceMethod != "B1" && cableWishes.ReferenceMethod != "B2")
                {
                    cableWishes.ReferenceMethod = "B1";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "24")
            {
                cableWishes.InstallationMethodNumber = "43";
                if (cableWishes.ReferenceMethod != "B1" && cableWishes.ReferenceMethod != "B2")
                {
                    cableWishes.ReferenceMethod = "B1";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "25")
            {
                cableWishes.InstallationMethodNumber = "44";
                if (cableWishes.ReferenceMethod != "B1" && cableWishes.ReferenceMethod != "B2")
                {
                    cableWishes.ReferenceMethod = "B1";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "26")
            {
                cableWishes.InstallationMethodNumber = "45";
                cableWishes.ReferenceMethod = "B2";
            }
            else if (cableWishes.InstallationMethodNumber == "27")
            {
                cableWishes.InstallationMethodNumber = "46";
                if (cableWishes.ReferenceMethod != "B1" && cableWishes.ReferenceMethod != "B2")
                {
                    cableWishes.ReferenceMethod = "B1";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "31")
            {
                // Here the reference method picks the number: B1 gives 6, B2 gives 8; with any
                // other reference method the number stays "31" unchanged.
                if (cableWishes.ReferenceMethod == "B1")
                {
                    cableWishes.InstallationMethodNumber = "6";
                }
                else if (cableWishes.ReferenceMethod == "B2")
                {
                    cableWishes.InstallationMethodNumber = "8";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "32")
            {
                // Same as for 31: B1 gives 7, B2 gives 9, and any other reference method leaves
                // "32" untouched.
                if (cableWishes.ReferenceMethod == "B1")
                {
                    cableWishes.InstallationMethodNumber = "7";
                }
                else if (cableWishes.ReferenceMethod == "B2")
                {
                    cableWishes.InstallationMethodNumber = "9";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "33")
            {
                cableWishes.InstallationMethodNumber = "50";
                cableWishes.ReferenceMethod = "B1";
            }
            else if (cableWishes.InstallationMethodNumber == "34")
            {
                cableWishes.InstallationMethodNumber = "51";
                cableWishes.ReferenceMethod = "B2";
            }
            else if (cableWishes.InstallationMethodNumber == "35")
            {
                cableWishes.InstallationMethodNumber = "10";
                cableWishes.ReferenceMethod = "B1";
            }
            else if (cableWishes.InstallationMethodNumber == "36")
            {
                cableWishes.InstallationMethodNumber = "11";
                cableWishes.ReferenceMethod = "B2";
            }
            else if (cableWishes.InstallationMethodNumber == "41")
            {
                cableWishes.InstallationMethodNumber = "54";
                if (cableWishes.ReferenceMethod != "B1" && cableWishes.ReferenceMethod != "B2")
                {
                    cableWishes.ReferenceMethod = "B1";
                }
            }
            else if (cableWishes.InstallationMethodNumber == "42")
            {
                cableWishes.InstallationMethodNumber = "55";
                cableWishes.ReferenceMethod = "B1";
            }
            else if (cableWishes.InstallationMethodNumber == "43")
            {
                cableWishes.InstallationMethodNumber = "56";
                cableWishes.ReferenceMethod = "B1";
            }
            else if (cableWishes.InstallationMethodNumber == "51")
            {
                // Numbers not listed, including null and empty, match no branch and leave both
                // fields as they were.
                cableWishes.InstallationMethodNumber = "3";
                cableWishes.ReferenceMethod = "A1";
            }
            else if (cableWishes.InstallationMethodNumber == "52")
            {
                cableWishes.InstallationMethodNumber = "57";
                cableWishes.ReferenceMethod = "C";
            }
            else if (cableWishes.InstallationMethodNumber == "53")
            {
                cableWishes.InstallationMethodNumber = "58";
                cableWishes.ReferenceMethod = "C";
            }
            else if (cableWishes.InstallationMethodNumber == "61")
            {
                cableWishes.InstallationMethodNumber = "70";
                cableWishes.ReferenceMethod = "D1";
            }
            else if (cableWishes.InstallationMethodNumber == "61A")
            {
                cableWishes.InstallationMethodNumber = "71";
                cableWishes.ReferenceMethod = "D1";
            }
            else if (cableWishes.InstallationMethodNumber == "63")
            {
                cableWishes.InstallationMethodNumber = "73";
                cableWishes.ReferenceMethod = "D2";
            }
            else if (cableWishes.InstallationMethodNumber == "71")
            {
                cableWishes.InstallationMethodNumber = "12";
                cableWishes.ReferenceMethod = "A1";
            }
            else if (cableWishes.InstallationMethodNumber == "73")
            {
                cableWishes.InstallationMethodNumber = "15";
                cableWishes.ReferenceMethod = "A1";
            }
            else if (cableWishes.InstallationMethodNumber == "74")
            {
                cableWishes.InstallationMethodNumber = "16";
                cableWishes.ReferenceMethod = "A1";
            }
            else if (cableWishes.InstallationMethodNumber == "75")
            {
                cableWishes.InstallationMethodNumber = "52";
                cableWishes.ReferenceMethod = "B1";
            }
            else if (cableWishes.InstallationMethodNumber == "75A")
            {
                cableWishes.InstallationMethodNumber = "53";
                cableWishes.ReferenceMethod = "B2";
            }
        }
    }
}
