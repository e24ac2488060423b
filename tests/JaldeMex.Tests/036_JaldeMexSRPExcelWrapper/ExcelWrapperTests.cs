namespace JaldeMex.Tests.ExcelWrapper
{
    using System.Linq;
    using JaldeMex.SRP.ExcelWrapper;
    using Xunit;

    public class ExcelWrapperTests
    {
        [Fact]
        public void ColumnNumbersAndLettersConvertBothWays()
        {
            Assert.Equal(new[] { "A", "Z", "AA", "AB", "ZZ", "AAA" }, new[] { 1, 26, 27, 28, 702, 703 }.Select(Helper.ColumnIndexToName));
            Assert.Equal(new[] { 1, 26, 27, 28, 702, 703 }, new[] { "a", "Z", "AA", "ab", "ZZ", "AAA" }.Select(Helper.ColumnNameToIndex));
            Assert.Equal(string.Empty, Helper.ColumnIndexToName(0));
        }
    }
}
