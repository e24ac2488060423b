namespace JaldeMex.Tests.CommonToolkit
{
    using System;
    using System.Windows.Input;
    using JaldeMex.Omega.Common.Toolkit;
    using Xunit;

    public class CommonToolkitCommandTests
    {
        [Fact]
        public void DelegateCommandRunsTypedDelegatesAndRejectsOtherTypes()
        {
            var received = 0;
            ICommand command = new DelegateCommand<int>(value => received = value, value => value > 0);

            Assert.True(command.CanExecute(5));
            Assert.False(command.CanExecute(-5));
            command.Execute(7);
            Assert.Equal(7, received);
            Assert.Throws<ArgumentException>(() => command.Execute("7"));
            Assert.Throws<ArgumentException>(() => command.CanExecute("7"));

            var runs = 0;
            ICommand plain = new DelegateCommand(() => runs++, () => false);
            plain.Execute(null);
            Assert.Equal(1, runs);
            Assert.False(plain.CanExecute(null));
            Assert.True(new DelegateCommand().CanExecute(null));
        }

        [Fact]
        public void CommandHandlerNeedsAnExecuteDelegate()
        {
            object received = null;
            var handler = new CommandHandler(value => received = value);

            Assert.True(handler.CanExecute(null));
            handler.Execute("go");
            Assert.Equal("go", received);
            Assert.False(new CommandHandler(_ => { }, value => value != null).CanExecute(null));
            Assert.Throws<ArgumentNullException>(() => new CommandHandler(null));
        }
    }
}
