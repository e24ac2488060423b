using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.BrazilCenelec
{
	/// <summary>
    /// This reader is responsible to return the different normative value of the C13-100 :2010 regulation needed for the canalis electrical calculations
	/// </summary>
	public class CableNormativeElement : InternationalIec.CableNormativeElement
	{
        /// <summary>
        /// This method retrieves the cable correction factor from "Table 42"
        /// </summary>
        /// <param name="cablesNumber">Number of touching circuit</param>
        /// <returns>A value from the Table 42</returns>
        private double ReadF2GroupFrom42(int cablesNumber, int tableItemIndex)
        {
            // Table 42 is loaded before any path is evaluated, because every query below reads
            // from the loaded table.
            this.LoadTable("42");

            string path = string.Format(CultureInfo.InvariantCulture, "Item[@value='{0}']", tableItemIndex );

            // The circuit count is rounded to the next tabulated value present in the table; for
            // example 5 circuits would use the row for 6 if 5 is not listed.
            double roundedNumberOfTouchingCircuit = DetermineNextOrHighestNormativeValue(path, "value", cablesNumber);

            path = string.Format(CultureInfo.InvariantCulture, "{0}/CablesNumber[@value='{1}']", path, roundedNumberOfTouchingCircuit);

	        return Convert.ToDouble(ReadXmlNodeInnerText(path), CultureInfo.InvariantCulture);
        }

	    /// <summary>
        /// This method retrieves the cable correction factor from "Table 43.E"
        /// </summary>
        /// <param name="subInstallationMethod">Cable sub-positioning: in conduit or on cable tray</param>
        /// <param name="methodNumber">Sub-installation method number</param>
        /// <param name="arrangementTouchingCircuit">Arrangement of the circuits: touching or spaced</param>
        /// <param name="numberOfTray">Number of trays</param>
        /// <param name="numberOfCable">Number of cables</param>
        /// <returns>A value from the Table 43.E</returns>
        private double ReadF2GroupFrom43E(string subInstallationMethod, int methodNumber, 
                                        CableArrangementTouchingCircuit? arrangementTouchingCircuit, 
                                        int numberOfTray, int numberOfCable)
        
		{
		    // A missing arrangement cannot pick a Touching or Spaced branch of the table, so it is
		    // rejected.
		    if (!arrangementTouchingCircuit.HasValue)
		    {
		        throw new NotSupportedException();
		    }

		    int numberOfCableMin = numberOfCable;
			string touchingOrSpaced = null;
			bool isFound = false;
			double kCablesFactor = double.NaN;

            // Every value other than cables_touching, including alone and the specific spacings,
            // is read from the Spaced branch.
            if (arrangementTouchingCircuit == CableArrangementTouchingCircuit.cables_touching)
            {
                touchingOrSpaced = "Touching";
            }
            else
            {
                touchingOrSpaced = "Spaced";
            }

			this.LoadTable("43E");

            // Searches upward from the requested cable count to 20, taking the first row present,
            // so a count missing from the table uses the next larger tabulated count.
            for (; !isFound && numberOfCableMin <= 20; numberOfCableMin++)
            {
                string path = string.Format(CultureInfo.InvariantCulture, "SubInstallationMethod[contains(@value,'{0}')]/InstallationMethod[contains(@value,'{1}')]/TouchingOrSpaced[@value='{2}']/NumberOfTrays[@value='{3}']/NumberOfCables[@value='{4}']/text()", subInstallationMethod, methodNumber, touchingOrSpaced, numberOfTray, numberOfCableMin);

                string value = ReadXmlNodeValue(path, null);

                if (!String.IsNullOrEmpty(value))
                {
                    kCablesFactor = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    isFound = true;
                }
            }


            // NaN is still set only when no row up to 20 cables matched, including when the
            // requested count is above 20.
            if (Double.IsNaN(kCablesFactor))
            {
                // numberOfCableMin has already passed the last count tried when this message is
                // built.
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Cannot find a value for parameters ({0}, {1}, {2}, {3}, {4})", subInstallationMethod, methodNumber, touchingOrSpaced, numberOfTray, numberOfCableMin));
            }

			return kCablesFactor;
		}

        /// <summary>
        /// This method retrieves the cable correction factor from "Table 43.F"
        /// </summary>
        /// <param name="subInstallationMethod">Cable sub-positioning: in conduit or on cable tray</param>
        /// <param name="methodNumber">Sub-installation method number</param>
        /// <param name="arrangementTrefoilOrFlat">Arrangement of the conductors: in trefoil or flat</param>
        /// <param name="numberOfTray">Number of trays</param>
        /// <param name="numberOfCable">Number of cables</param>
        /// <returns>A value from the Table 43.F</returns>
        private double ReadF2GroupFrom43F(string subInstallationMethod,
            int methodNumber, CableConductorArrangement? arrangementTrefoilOrFlat,
            int numberOfTray, int numberOfCable)
		{

            // A missing trefoil or flat arrangement has no matching table branch, so it is
            // rejected.
            if (!arrangementTrefoilOrFlat.HasValue)
            {
                throw new NotSupportedException();
            }
		    int numberOfCableMin = numberOfCable;
			bool isFound = false;
			double kCablesFactor = Double.NaN;

            this.LoadTable("43F");

		    // Same upward search as table 43E: the first tabulated count from numberOfCable up to
		    // 20 is used.
		    for ( ; isFound == false && numberOfCableMin <= 20; numberOfCableMin++)
		    {
		        // The arrangement enum is written by name, so the XML attribute values must match
		        // the enum member names exactly.
		        string path = string.Format(CultureInfo.InvariantCulture, "SubInstallationMethod[contains(@value,'{0}')]/InstallationMethod[contains(@value,'{1}')]/ConductorArrangementTrefoilOrFlat[@value='{2}']/NumberOfTrays[@value='{3}']/NumberOfCables[@value='{4}']/text()", subInstallationMethod, methodNumber, arrangementTrefoilOrFlat.Value, numberOfTray, numberOfCableMin);
		                
		        string value = ReadXmlNodeValue(path, null);

		        if (!String.IsNullOrEmpty(value))
		        {
		            kCablesFactor = Convert.ToDouble(value, CultureInfo.InvariantCulture);
		            isFound = true;
		        }
		    }

            if (Double.IsNaN(kCablesFactor))
            {
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Cannot find a value in NormativeTable.A_52_21 for parameters (subInstallationMethod={0}, methodNumber={1}, arrangementTrefoilOrFlat={2}, numberOfTray={3}, NumberOfCables={4} to {5})", subInstallationMethod, methodNumber, arrangementTrefoilOrFlat, numberOfTray, numberOfCable, numberOfCableMin));
            }

			return kCablesFactor;
		}

		/// <summary>
		/// Read the ambient temperature to apply in the regarding F1 correction factors table (A-52 corresponding of NFC 13-200)
		/// </summary>
		/// <param name="f1ReferenceTable">The F1 correction factors table</param>
		/// <param name="ambientTemperatureAir">The ambient temperature air</param>
		/// <param name="ambientTemperatureGround">The ambient temperature ground</param>
		/// <returns>The temperature to apply</returns>
		[SuppressMessage("Microsoft.Performance", "CA1811", Justification = ".NET3.5")]
		static private double GetNormativeAmbientTemperature(string f1ReferenceTable, double ambientTemperatureAir, double ambientTemperatureGround)
		{
			double normativeAmbientTemperature = ambientTemperatureAir;


			// Table A-52-15 uses the ground temperature; A-52-14 and any other table use the air
			// temperature.
			switch (f1ReferenceTable)
			{
				case "A-52-14":	normativeAmbientTemperature = ambientTemperatureAir;
					break;
				case "A-52-15": normativeAmbientTemperature = ambientTemperatureGround;
					break;
			}

			return normativeAmbientTemperature;
		}
	}
}
