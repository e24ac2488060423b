namespace JaldeMex.Tests.SutBrick
{
    using System;
    using System.Collections.Generic;
    using JaldeMex.SutBrick;
    using JaldeMex.SutContracts;
    using Xunit;

    [Collection("SutService store")]
    public class SutBrickQueueItemTests
    {
        [Fact]
        public void SutBrickQueueItemsReachTheServiceHandler()
        {
            var handler = new SutServiceHandler();
            SutConnect.Proxy = handler;
            var selector = new GroupSelector(Guid.NewGuid(), "2.1", "Brick");

            Assert.True(new productCounterQueueItem { GroupSelector = selector, ValueName = "Opened", Increment = 2 }.SetQueueItemOnService());
            Assert.True(new productMinMaxAvgValueQueueItem { GroupSelector = selector, ValueName = "Size", Value = 9 }.SetQueueItemOnService());

            double counter;
            MinMaxAvgNou figures;
            Assert.True(((ISutService)handler).GetProductCounter(selector, "Opened", out counter));
            Assert.Equal(2, counter);
            Assert.True(((ISutService)handler).GetProductMinMaxAvgValue(selector, "Size", out figures));
            Assert.Equal(9, figures.Avg);
        }

        [Fact]
        public void SutBrickQueueItemReachesThePipeChannelAndIsKeptWhenItFails()
        {
            var errors = new List<string>();
            Logger.ErrorLogger = errors.Add;
            SutConnect.Proxy = null;
            try
            {
                Assert.False(new productCounterQueueItem { ValueName = "Opened", Increment = 1 }.SetQueueItemOnService());
                // Not a null proxy: the item reached the named-pipe channel, whose binding .NET 10 lacks.
                Assert.Contains("NetNamedPipeBinding", Assert.Single(errors));
            }
            finally
            {
                Logger.ErrorLogger = null;
            }
        }
    }
}
