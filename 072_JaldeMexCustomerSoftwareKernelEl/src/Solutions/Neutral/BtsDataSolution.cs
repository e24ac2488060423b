namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    using System;
    using System.Data;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// Busbar trunking catalogue entry. It is filled once from a data row in the constructor and
    /// can be reloaded through UpdateFromDataRow.
    /// </summary>
    [Serializable]
    public class BtsDataSolution
    {
        private int _bddId;
        private int _rangeId;
        private BtsDesignation _designation;
        private int _ratingDim35;
        private BtsRange _range;
        private int _maxPeakCurrent;
        private K1Settings _K1Settings;
        private BtsPeType _peTypeOf;
        private bool _onePhaseSupported;
        private bool _threePhaseSupported;
        private bool _halfNeutral;
        private bool _hasNeutral;
        private BtsImpedance _impedanceses;
        private double _i2TPh;
        private double _i2tNe;
        private int priority;
        private double _i2tPe;
        private double _i2tPn;

        public int Priority
        {
            get
            {
                return this.priority;
            }

            set
            {
                this.priority = value;
            }
        }

        public double I2TNe
        {
            get { return this._i2tNe; }
            set { this._i2tNe = value; }
        }

        public double I2TPe
        {
            get { return this._i2tPe; }
            set { this._i2tPe = value; }
        }

        public double I2TPn
        {
            get { return this._i2tPn; }
            set { this._i2tPn = value; }
        }

        public bool ThreePhaseSupported
        {
            get { return this._threePhaseSupported; }
            set { this._threePhaseSupported = value; }
        }

        /// <summary>
        /// Initialised here but replaced by a fresh instance on every row load.
        /// </summary>
        private ThdiRating _thdiRating = new ThdiRating();

        public BtsDataSolution(DataRow dataRow)
        {
            this.UpdateFromDataRow(dataRow);
        }

        public int MaxPeakCurrent
        {
            get { return this._maxPeakCurrent; }
            set { this._maxPeakCurrent = value; }
        }

        public int BddId
        {
            get { return this._bddId; }
            set { this._bddId = value; }
        }

        public int RangeId
        {
            get { return this._rangeId; }
            set { this._rangeId = value; }
        }

        public BtsDesignation Designation
        {
            get { return this._designation; }
            set { this._designation = value; }
        }

        public int RatingDim35
        {
            get { return this._ratingDim35; }
            set { this._ratingDim35 = value; }
        }
      
        public ThdiRating ThdiRating
        {
            get
            {
                return this._thdiRating;
            }
            set
            {
                this._thdiRating = value;
            }
        }

        public BtsRange Range
        {
            get { return this._range; }
            set { this._range = value; }
        }

        public BtsPeType PeTypeOf
        {
            get { return this._peTypeOf; }
            set { this._peTypeOf = value; }
        }

        public bool OnePhaseSupported
        {
            get { return this._onePhaseSupported; }
            set { this._onePhaseSupported = value; }
        }

        public bool HalfNeutral
        {
            get { return this._halfNeutral; }
            set { this._halfNeutral = value; }
        }

        /// <summary>
        /// Read-only; it changes only when the entry is reloaded from a row.
        /// </summary>
        public bool HasNeutral
        {
            get { return this._hasNeutral; }
        }

        public BtsImpedance Impedances
        {
            get { return this._impedanceses; }
        }

        public double I2tPh
        {
            get { return this._i2TPh; }
            set { this._i2TPh = value; }
        }

        #region Method
        /// <summary>
        /// Direct casts with no null checks: any DBNull value or column of another type throws
        /// InvalidCastException. The column types must match exactly, e.g. int for ratings, double
        /// for impedances and decimal for I²t.
        /// </summary>
        public void UpdateFromDataRow(DataRow dataRow)
        {
            this._bddId = (int)dataRow["BtsId"];
            this._rangeId = (int)dataRow["BtsRangeId"];
            this._designation = new BtsDesignation(dataRow);
            this._ratingDim35 = (int)dataRow["RatingDim35"];
            this._maxPeakCurrent = (int)dataRow["MaxPeakCurrent"];
            this._thdiRating = new ThdiRating();
            this._thdiRating.RatingThdi30 = (int)dataRow["RatingThdi30"];
            this._thdiRating.RatingThdi15 = (int)dataRow["RatingThdi15"];
            this._thdiRating.RatingThdi00 = (int)dataRow["RatingTHDI00"];
            this._K1Settings = new K1Settings(dataRow);
            // The text must name a BtsPeType member; how a null or unknown value is handled
            // depends on EnumUtils.Parse.
            this._peTypeOf = EnumUtils.Parse<BtsPeType>((string)dataRow["PETypeOf"]);
            this._onePhaseSupported = (bool)dataRow["OnePhaseAllowed"];
            this._threePhaseSupported = (bool)dataRow["ThreePhasesAllowed"];
            this._halfNeutral = (bool)dataRow["HalfNeutral"];
            this._hasNeutral = (bool)dataRow["HasNeutral"];
            // A new impedance object on each load, so an instance obtained earlier from Impedances
            // keeps the old values.
            this._impedanceses = new BtsImpedance();
            this._impedanceses.Rb0PhN = (double)dataRow["rb0PhN"];
            this._impedanceses.Rb0Ph = (double)dataRow["rb0Ph"];
            this._impedanceses.Rb0PhPh = (double)dataRow["rb0PhPh"];
            this._impedanceses.Rb0PhPEN = (double)dataRow["rb0PhPEN"];
            this._impedanceses.Rb0PhPEN = (double)dataRow["rb0PhPEN"];
            this._impedanceses.Rb1PhN = (double)dataRow["rb1PhN"];
            this._impedanceses.Rb1PhPh = (double)dataRow["rb1PhPh"];
            this._impedanceses.Rb1Ph = (double)dataRow["rb1Ph"];
            this._impedanceses.Rb1PhPE = (double)dataRow["rb1PhPE"];
            this._impedanceses.Rb1PhPEN = (double)dataRow["rb1PhPEN"];
            this._impedanceses.Rb2PhN = (double)dataRow["rb2PhN"];
            this._impedanceses.Rb2PhPh = (double)dataRow["rb2PhPh"];
            this._impedanceses.Rb2PhPE = (double)dataRow["rb2PhPE"];
            this._impedanceses.Rb2PhPEN = (double)dataRow["rb2PhPEN"];
            this._impedanceses.XbPhN = (double)dataRow["xbPhN"];
            this._impedanceses.XbPhPh = (double)dataRow["xbPhPh"];
            this._impedanceses.XbPh = (double)dataRow["xbPh"];
            this._impedanceses.XbPhPE = (double)dataRow["xbPhPE"];
            this._impedanceses.XbPhPEN = (double)dataRow["xbPhPEN"];
            // The I²t columns are stored as decimal, so they are unboxed to decimal first and then
            // converted; casting straight to double would throw.
            this._i2TPh = (double)(decimal)dataRow["i2tPh"];
            this._i2tNe = (double)(decimal)dataRow["i2tNe"];
            this._i2tPe = (double)(decimal)dataRow["i2tPe"];
            this._i2tPn = (double)(decimal)dataRow["i2tPen"];
        }

        /// <summary>
        /// Reads from the K1 settings built out of the same row; the handling of a temperature
        /// outside the table is up to K1Settings.
        /// </summary>
        public double ReadK1(int temperature)
        {
            return this._K1Settings.ReadK1(temperature);
        }
        #endregion
    }
}
