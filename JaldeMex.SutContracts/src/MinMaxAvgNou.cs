namespace JaldeMex.SutContracts
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Minimum, maximum, average and number of updates of the samples taken for one value.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class MinMaxAvgNou
    {
        public MinMaxAvgNou()
        {
        }

        public MinMaxAvgNou(double firstValue)
        {
            this.Min = firstValue;
            this.Max = firstValue;
            this.Avg = firstValue;
            this.NumberOfUpdates = 1;
        }

        [DataMember]
        public double Min { get; set; }

        [DataMember]
        public double Max { get; set; }

        [DataMember]
        public double Avg { get; set; }

        [DataMember]
        public long NumberOfUpdates { get; set; }

        /// <summary>
        /// Takes one more sample into the figures.
        /// </summary>
        public void TakeNewValue(double value)
        {
            this.Min = Math.Min(this.Min, value);
            this.Max = Math.Max(this.Max, value);
            this.Avg = ((this.Avg * this.NumberOfUpdates) + value) / (this.NumberOfUpdates + 1);
            this.NumberOfUpdates++;
        }
    }
}
