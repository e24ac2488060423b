using System;
using System.Threading.Tasks;
using JaldeMex.Omega.UI.Dali.Knx;
using Xunit;

namespace JaldeMex.Tests.UIDali
{
    public class DaliRetriableExecutorTests
    {
        [Fact]
        public async Task FailedCallsAreRetriedUpToTheCount()
        {
            var executor = new RetriableExecutor(3, TimeSpan.Zero);
            int calls = 0;
            Assert.Equal(42, executor.Execute(() => ++calls < 3 ? throw new InvalidOperationException() : 42));
            Assert.Equal(3, calls);

            calls = 0;
            await Assert.ThrowsAsync<InvalidOperationException>(() => executor.ExecuteAsync<int>(() => { calls++; throw new InvalidOperationException(); }));
            Assert.Equal(3, calls);

            calls = 0;
            Assert.Throws<OperationCanceledException>(() => executor.Execute<int>(() => { calls++; throw new OperationCanceledException(); }));
            Assert.Equal(1, calls);
        }
    }
}
