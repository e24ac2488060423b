namespace JaldeMex.Tests.CommonWrapper
{
    using JaldeMex.Automation.SoMachineBasic.Common.CommonWrapper;
    using Xunit;

    public class CommonWrapperExceptionTests
    {
        [Fact]
        public void CompilerExceptionTextComesFromTheCompilerTable()
        {
            Assert.Equal("pErrorlog is NULL", new CompilerException(1).ErrorText);
            Assert.Equal("Unknown error", new CompilerException(2).ErrorText);
        }

        [Fact]
        public void GeneratorExceptionTextComesFromTheGeneratorTable()
        {
            var ex = new BinaryCodeGeneratorException(1);
            Assert.Equal("SqAppManager is NULL", ex.ErrorText);
            ex.ErrorCode = 54;
            Assert.Equal("Pointer of configuration structure is null", ex.ErrorText);
            Assert.Equal("Unknown error", new BinaryCodeGeneratorException(47).ErrorText);
            Assert.Equal("Unknown error", new BinaryCodeGeneratorException("failed").ErrorText);
        }
    }
}
