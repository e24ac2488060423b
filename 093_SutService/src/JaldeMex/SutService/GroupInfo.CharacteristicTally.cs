namespace JaldeMex.SutService
{
    /// <summary>
    /// Counting half of the characteristic tally.
    /// </summary>
    public sealed partial class GroupInfo
    {
        private sealed partial class CharacteristicTally
        {
            /// <summary>
            /// Counts one more occurrence of the given characteristic value.
            /// </summary>
            public void AddValue(string value)
            {
                int count;
                this.valueCounts.TryGetValue(value, out count);
                this.valueCounts[value] = count + 1;
            }
        }
    }
}
