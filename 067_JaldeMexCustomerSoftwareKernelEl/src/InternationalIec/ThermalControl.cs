/*
 * Chooses a thermal (Ir) setting current for a breaker trip unit that is at least the required
 * current Idim. The constructor reads shared identifiers from the first DataRow, loads up to two
 * setting rows into one of four value lists keyed by DEVICESETTING_SettingType, and then picks a
 * calculation method from which lists are non-null. CalculateBestIrValue uses that method to
 * return the smallest reachable current not below Idim, scaling relative values by Rating or by an
 * intermediate I0 value. The lists and the method are fixed at construction, so changing Idim or
 * Rating later changes the result but not the method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.ProtectionSettings;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec
{
    public struct ThermalControl
    {

        #region Fields

        /// <summary>
        /// A list stays null unless a row with the matching setting type was passed in, and
        /// InitMethodOfCalculation relies on that nullness.
        /// </summary>
        private List<double> I0AbsValues, I0RelValues, IrAbsValues, IrRelValues;
        private int breakerId;
        private DataRow dataRow;
        private double idim;
        private IrMethodOfCalculation methodOfCalculation;
        private double rating;
        private string settingType, settingValueType;
        private int tripUnitId;
        #endregion

        #region Constructors
        /// <summary>
        /// We dont expect to receive more than 2 DataRow Param (only Settings we support) 
        /// </summary>
        /// <param name="dr1"></param>
        /// <param name="dr2"></param>
        public ThermalControl(DataRow dr1, DataRow dr2, double idim, double rating)
        {
            this.idim = idim;
            this.rating = rating;
            methodOfCalculation = IrMethodOfCalculation.Unknown;
            // A struct constructor must assign every field before it calls instance methods, so
            // all fields are set here before InitValues runs.
            this.IrAbsValues = this.IrRelValues = this.I0RelValues = this.I0AbsValues = null;
            settingValueType = string.Empty;
            tripUnitId = breakerId = 0;
            // dr1 supplies the shared identifiers read by InitValues, so it cannot be null, even
            // though InitIrValues accepts null rows.
            dataRow = dr1;
            settingType = string.Empty;
            InitValues();
            InitIrValues(dr1);
            // If both rows have the same setting type, the second row's list replaces the first.
            InitIrValues(dr2);
            // This must run after both InitIrValues calls, because it looks at which lists were
            // filled.
            InitMethodOfCalculation();
        }
        #endregion

        #region Public Methods

        #region Properties

        public double Idim
        {
            get
            {
                return idim;
            }
            set
            {
                idim = value;
            }
        }

        public string SettingType
        {
            get
            {
                return settingType;
            }
            set
            {
                settingType = value;
            }
        }

        /// <summary>
        /// The Id of the breaker (circuitbreaker) this class ThermalControl relates
        /// </summary>
        public int BreakerId
        {
            get
            {
                return breakerId;
            }
            set
            {
                breakerId = value;
            }
        }

        /// <summary>
        /// The Id of Trip Unit (circuitbreaker) this class ThermalControl relates
        /// </summary>
        public int TripUnitId
        {
            get
            {
                return tripUnitId;
            }
            set
            {
                tripUnitId = value;
            }
        }

        /// <summary>
        /// Retrieves the Value of DEVICESETTING Type "Ir"
        /// </summary>
        public string SettingValueType
        {
            get
            {
                return settingValueType;
            }
            set
            {
                settingValueType = value;
            }
        }

        public IrMethodOfCalculation MethodOfCalculation
        {
            get
            {
                return methodOfCalculation;
            }
            set
            {
                methodOfCalculation = value;
            }
        }

        /// <summary>
        /// This DataRow keeps DEVICESETTING COMMON INFORMATION like TripUnitId, BreakerId and SettingType("Ir")
        /// </summary>
        public DataRow DataRow
        {
            get
            {
                return dataRow;
            }
            set
            {
                dataRow = value;
            }
        }

        public double Rating
        {
            get
            {
                return rating;
            }
            set
            {
                rating = value;
            }
        }

        #endregion

        /// <summary>
        /// Returns the Best value of Ir to the IDIM provided
        /// </summary>
        /// <returns></returns>
        public double CalculateBestIrValue()
        {
            // The result stays -1 when the method is Unknown, because no case below matches.
            double result = -1;
            double rating = Rating;
            double iDim = Idim;
            switch (this.methodOfCalculation)
            {
                case IrMethodOfCalculation.AbsIr:
                    // Takes the smallest absolute value at or above Idim, and First throws
                    // InvalidOperationException if no value reaches Idim. Example: values 100, 160
                    // and 250 with Idim 140 give 160.
                    result = this.IrAbsValues.OrderBy(value => value).Where(value => value >= iDim).First();
                    break;

                case IrMethodOfCalculation.MultipleOfIn:
                    // Each multiple is scaled by Rating before the comparison. Example: Rating
                    // 100, multiples 0.4, 0.8 and 1.0, and Idim 70 give 80.
                    result = this.IrRelValues.OrderBy(value => value * rating).Where(value => value * rating >= iDim).Select(value => value * rating).First();
                    break;

                case IrMethodOfCalculation.IrOverIabsIMotor0:
                    // Two stages: first the smallest absolute I0 at or above Idim is chosen, then
                    // that I0 is multiplied by each Ir multiple and the smallest product at or
                    // above Idim is kept. Example: I0 values 63 and 100 with Idim 70 give 100, and
                    // multiples 0.5, 0.8 and 1.0 then give 80.
                    double i0valAbs = this.I0AbsValues.OrderBy(value => value).Where(value => value >= iDim).First();
                    result = this.IrRelValues.OrderBy(value => i0valAbs * value).Where(value => i0valAbs * value >= iDim).Select(value => i0valAbs * value).First();
                    break;

                case IrMethodOfCalculation.IrIN0OverIN0OverIN0MotorOverIN:
                    // The I0 multiples are scaled by Rating first, and the smallest scaled I0 at
                    // or above Idim becomes the base for the Ir multiples. Example: Rating 100, I0
                    // multiples 0.5 and 1.0, and Idim 60 give a base of 100, and Ir multiples 0.5
                    // and 0.7 then give 70.
                    double i0valRel = this.I0RelValues.OrderBy(value => value).Where(value => value * rating >= iDim).Select(value => value * rating).First();
                    result = this.IrRelValues.OrderBy(value => i0valRel * value).Where(value => i0valRel * value >= iDim).Select(value => i0valRel * value).First();
                    break;
            }
            return result;
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The checks run in priority order: both relative lists, then absolute I0 with relative
        /// Ir, then absolute Ir, then relative Ir alone. So a relative-Ir row paired with an
        /// absolute-Ir row selects AbsIr, and I0 lists with no Ir list give Unknown.
        /// </summary>
        private void InitMethodOfCalculation()
        {
            if (this.I0RelValues != null && this.IrRelValues != null)
            {
                this.methodOfCalculation = IrMethodOfCalculation.IrIN0OverIN0OverIN0MotorOverIN;
                return;
            }
            if (this.I0AbsValues != null && this.IrRelValues != null)
            {
                this.methodOfCalculation = IrMethodOfCalculation.IrOverIabsIMotor0;
                return;
            }
            if (this.IrAbsValues != null)
            {
                this.methodOfCalculation = IrMethodOfCalculation.AbsIr;
                return;
            }
            if (this.IrRelValues != null)
            {
                this.methodOfCalculation = IrMethodOfCalculation.MultipleOfIn;
                return;
            }
            this.methodOfCalculation = IrMethodOfCalculation.Unknown;
        }

        /// <summary>
        /// Each datarow must be related only to 1 DeviceSetting(SHD of Breaker), we have 4 methods to calculate.
        /// Depending on what superdevice is active or how ispopulated DEVICESETTING setting(item3108)
        /// in PASS XML we use certain DataRow and init the prop with correct data. 
        /// MethodOfCalculation value is decided based on which prop is not null
        /// </summary>
        /// <param name="dr"></param>
        private void InitIrValues(DataRow dr)
        {
            // A null row is allowed and adds no values.
            if (dr == null)
            {
                return;
            }
            // Setting types other than the four below are ignored, and the string cast throws if
            // the column holds DBNull.
            switch ((string)dr["DEVICESETTING_SettingType"])
            {
                case "Ir-rel":
                    this.IrRelValues = CircuitBreakerRuntimeDatabase.GetIrValuesFromDatarow(dr);
                    break;
                case "Ir-abs":
                    this.IrAbsValues = CircuitBreakerRuntimeDatabase.GetIrValuesFromDatarow(dr);
                    break;
                case "I0-rel":
                    this.I0RelValues = CircuitBreakerRuntimeDatabase.GetIrValuesFromDatarow(dr);
                    break;
                case "I0-abs":
                    this.I0AbsValues = CircuitBreakerRuntimeDatabase.GetIrValuesFromDatarow(dr);
                    break;

            }
        }

        /// <summary>
        /// Initializes Generic Information about TripUnit and Breaker relates to the DataRow
        /// These values are the same independetly of the setting
        /// </summary>
        private void InitValues()
        {
            // These reads go through the DataRow property, which holds dr1 at this point. The
            // unboxing casts need non-null values of exactly string and int type.
            SettingType = (string)DataRow["DEVICESETTING_SettingType"];
            BreakerId = (int)DataRow["DEVICESETTING_BreakerId"];
            TripUnitId = (int)DataRow["DEVICESETTING_TripUnitId"];
            SettingValueType = (string)DataRow["DEVICESETTING_SettingValueType"];
        }
        #endregion

        /// <summary>
        /// Uses default ValueType equality across all of the struct's fields, and the == and !=
        /// operators below rely on it.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            return base.ToString();
        }

        public static bool operator ==(ThermalControl item1, ThermalControl item2)
        {
            return item1.Equals(item2);
        }

        public static bool operator !=(ThermalControl item1, ThermalControl item2)
        {
            return !item1.Equals(item2);
        }
    }
}
