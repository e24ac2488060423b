/*
 * A mutable value type that carries three numeric factors (group, layer, duct), each paired with a
 * reference string, plus a fourth reference string for touching conductors. Equality is by value
 * over all seven fields: Equals unboxes and defers to ==, and GetHashCode combines the same
 * fields.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc
{
    public struct F2FactorsNFC
    {
        private double f2Group;
        private string f2GroupReference;
        private double f2Layer;
        private string f2LayersNumberOfReference;
        private double f2Duct;
        private string f2DuctReference;
        /// <summary>
        /// Unlike the other three references, this one has no numeric factor beside it in the
        /// struct.
        /// </summary>
        private string _f2TouchingConductorsReference;

        /// <summary>
        /// Null or any other type gives false; otherwise the boxed value is unboxed and compared
        /// with ==, so both equality paths always agree.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (!(obj is F2FactorsNFC))
            {
                return false;
            }

            return this == (F2FactorsNFC)obj;
        }

        /// <summary>
        /// Field hashes are XORed together, with a null string contributing 0, so values that ==
        /// calls equal get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return f2Group.GetHashCode() ^ (f2GroupReference == null ? 0 : f2GroupReference.GetHashCode()) ^ f2Layer.GetHashCode() ^
                   (f2LayersNumberOfReference == null ? 0 : f2LayersNumberOfReference.GetHashCode()) ^ f2Duct.GetHashCode() ^ (f2DuctReference == null ? 0 : f2DuctReference.GetHashCode()) ^
                   (_f2TouchingConductorsReference == null ? 0 : _f2TouchingConductorsReference.GetHashCode());
        }

        /// <summary>
        /// Doubles are compared exactly and strings by content with string ==, so "a" and "A"
        /// differ and null matches only null. A NaN factor makes a value unequal even to itself,
        /// because double == is false for NaN.
        /// </summary>
        public static bool operator ==(F2FactorsNFC firstValue, F2FactorsNFC secondValue)
        {
            return (firstValue.f2Group == secondValue.f2Group) &&
                    (firstValue.f2GroupReference == secondValue.f2GroupReference) &&
                    (firstValue.f2Layer == secondValue.f2Layer) &&
                    (firstValue.f2LayersNumberOfReference == secondValue.f2LayersNumberOfReference) &&
                    (firstValue.f2Duct == secondValue.f2Duct) && (firstValue.f2DuctReference == secondValue.f2DuctReference)
                    && (firstValue._f2TouchingConductorsReference == secondValue._f2TouchingConductorsReference);
        }

        public static bool operator !=(F2FactorsNFC firstValue, F2FactorsNFC secondValue)
        {
            return !(firstValue == secondValue);
        }

        /// <summary>
        /// The setters store values with no validation. Because this is a struct, setting a
        /// property on a copy leaves the original unchanged.
        /// </summary>
        public double F2Group
        {
            get
            {
                return this.f2Group;
            }
            set
            {
                this.f2Group = value;
            }
        }

        public string F2GroupReference
        {
            get
            {
                return this.f2GroupReference;
            }
            set
            {
                this.f2GroupReference = value;
            }
        }

        public double F2Layer
        {
            get
            {
                return this.f2Layer;
            }
            set
            {
                this.f2Layer = value;
            }
        }

        public string F2LayersNumberOfReference
        {
            get
            {
                return this.f2LayersNumberOfReference;
            }
            set
            {
                this.f2LayersNumberOfReference = value;
            }
        }

        public double F2Duct
        {
            get
            {
                return this.f2Duct;
            }
            set
            {
                this.f2Duct = value;
            }
        }

        public string F2DuctReference
        {
            get
            {
                return this.f2DuctReference;
            }
            set
            {
                this.f2DuctReference = value;
            }
        }

        public string F2TouchingConductorsReference
        {
            get
            {
                return this._f2TouchingConductorsReference;
            }
            set
            {
                this._f2TouchingConductorsReference = value;
            }
        }
    }
}
