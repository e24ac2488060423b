namespace JaldeMex.Tests.KernelNotifying
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Resources;
    using System.Runtime.CompilerServices;

    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using Xunit;

    public class NotifyingTests
    {
        /// <summary>
        /// A regional dictionary over a resource file, falling back to its parent like the kernel's
        /// dictionary accessors.
        /// </summary>
        private class NotifyingTestDictionary : AbstractDictionaryAccessor
        {
            public NotifyingTestDictionary(string baseName, IDictionary<string, string> strings, AbstractDictionaryAccessor parent)
            {
                string folder = Path.Combine(Path.GetTempPath(), "NotifyingTests_" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(folder);
                using (ResourceWriter writer = new ResourceWriter(Path.Combine(folder, baseName + ".resources")))
                {
                    foreach (KeyValuePair<string, string> pair in strings)
                    {
                        writer.AddResource(pair.Key, pair.Value);
                    }
                }

                Dictionary = ResourceManager.CreateFileBasedResourceManager(baseName, folder, null);
                ParentRegulationAreaDictionaryAccessor = parent;
            }
        }

        private static readonly NotifyingTestDictionary International = new NotifyingTestDictionary(
            "International",
            new Dictionary<string, string>
            {
                { "Cable.Warning.Size", "Cable {0} is too small: {1}" },
                { "Cable.Error.Missing", "Cable {0} has no size" },
            },
            null);

        private static readonly NotifyingTestDictionary France = new NotifyingTestDictionary(
            "France",
            new Dictionary<string, string> { { "Cable.Error.Missing", "Le câble {0} n'a pas de section" } },
            International);

        [Fact]
        public void NotifiedMessagesAreReadBackWithCriticityAndFallbackText()
        {
            MessagesNotifier notifier = new MessagesNotifier();
            List<LocalizedMessage> added = new List<LocalizedMessage>();
            EventHandler<MessageEventArgs> handler = (sender, e) => added.AddRange(e.Messages);
            notifier.MessagesAdded += handler;

            notifier.Notify(MessageBehavior.IgnorablePopup, new LocalizedMessage("Cable.Warning.Size", France, new StringParameter("C1"), new StringParameter("16 mm²")));
            notifier.Notify(MessageBehavior.EventList, new LocalizedMessage("Cable.Error.Missing", France, new StringParameter("C2")));

            Assert.Equal(2, notifier.Count);
            LocalizedMessage warning = notifier.Messages[0];
            Assert.Equal("Cable C1 is too small: 16 mm²", warning.Text);
            Assert.Equal(MessageCriticity.Warning, warning.Criticity);
            Assert.Equal(MessageBehavior.IgnorablePopup, warning.Behavior);
            LocalizedMessage error = notifier.Messages[1];
            Assert.Equal("Le câble C2 n'a pas de section", error.Text);
            Assert.Equal(MessageCriticity.Error, error.Criticity);
            Assert.Equal(new[] { warning, error }, added);

            notifier.ClearAll();
            Assert.Equal(0, notifier.Count);
        }

        [Fact]
        public void DuplicatesAndFilteredMessagesAreRejectedUntilTheFilterIsRemoved()
        {
            MessagesNotifier notifier = new MessagesNotifier();
            int raised = 0;
            EventHandler<MessageEventArgs> handler = (sender, e) => raised++;
            notifier.MessagesAdded += handler;
            IComparable[] context = { "C1", 3 };

            notifier.Notify(MessageBehavior.EventList, new LocalizedMessage("Cable.Error.Missing", International, new StringParameter("C1")));
            notifier.Notify(MessageBehavior.EventList, new LocalizedMessage("Cable.Error.Missing", International, new StringParameter("C1")));
            Assert.Equal(1, notifier.Count);

            Assert.NotNull(notifier.MessageFiltering.AddFilter("Cable.Warning.Size", new IComparable[] { "C1", 3 }));
            Assert.Null(notifier.MessageFiltering.AddFilter("Cable.Warning.Size", new IComparable[] { "C1", 3 }));
            LocalizedMessage filtered = new LocalizedMessage("Cable.Warning.Size", International, new StringParameter("C1"), new StringParameter("x"));
            filtered.SetContext(context);
            notifier.Notify(MessageBehavior.EventList, filtered);
            Assert.Equal(1, notifier.Count);

            // Unfiltered notification still passes, and removing the filter lets the message in.
            notifier.Notify(MessageBehavior.EventList, filtered, false);
            Assert.Equal(2, notifier.Count);
            notifier.ClearSpecificType(MessageType.Unknown);
            notifier.MessageFiltering.RemoveFilter("Cable.Warning.Size", new IComparable[] { "C1", 3 });
            Assert.Empty(notifier.MessageFiltering.MessageFilterDictionary);
            notifier.Notify(MessageBehavior.EventList, filtered);
            Assert.Equal(1, notifier.Count);
            Assert.Equal(3, raised);
        }

        [Fact]
        public void MissingTranslationThrowsAndLocalizedExceptionCarriesTheMessage()
        {
            Assert.Throws<InvalidOperationException>(() => new LocalizedMessage("Cable.Error.Unknown", France));

            LocalizedException exception = new LocalizedException("Cable.Error.Missing", France, new StringParameter("C3"));
            Assert.Equal("Le câble C3 n'a pas de section", exception.Message);
            Assert.Equal("Cable.Error.Missing", exception.LocalizedMessage.Identifier);
            Assert.Equal(MessageCriticity.Error, exception.LocalizedMessage.Criticity);
        }

        private class NotifyingTestSubscriber
        {
            public static int Received;

            public void OnMessagesAdded(object sender, MessageEventArgs e)
            {
                Received++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakReference Subscribe(MessagesNotifier notifier)
        {
            NotifyingTestSubscriber subscriber = new NotifyingTestSubscriber();
            notifier.MessagesAdded += subscriber.OnMessagesAdded;
            return new WeakReference(subscriber);
        }

        [Fact]
        public void NotifierHoldsItsSubscribersWeakly()
        {
            MessagesNotifier notifier = new MessagesNotifier();
            WeakReference subscriber = Subscribe(notifier);
            notifier.Notify(MessageBehavior.EventList, new LocalizedMessage("Cable.Error.Missing", International, new StringParameter("C4")));
            Assert.Equal(1, NotifyingTestSubscriber.Received);

            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.False(subscriber.IsAlive);
            notifier.Notify(MessageBehavior.EventList, new LocalizedMessage("Cable.Error.Missing", International, new StringParameter("C5")));
            Assert.Equal(1, NotifyingTestSubscriber.Received);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static WeakDelegate<EventHandler<MessageEventArgs>> HandlerOfACollectedSubscriber()
        {
            List<MessageEventArgs> received = new List<MessageEventArgs>();
            WeakDelegate<EventHandler<MessageEventArgs>> handler = new WeakDelegate<EventHandler<MessageEventArgs>>((EventHandler<MessageEventArgs>)((sender, e) => received.Add(e)));
            return handler;
        }

        /// <summary>
        /// A subscriber collected between the event's IsAlive check and its call (a test run saw a GUI controller's message
        /// handler called on null, NullReferenceException, on another test's message) is skipped.
        /// </summary>
        [Fact]
        public void ASubscriberCollectedJustBeforeItsCallIsSkipped()
        {
            WeakDelegate<EventHandler<MessageEventArgs>> handler = HandlerOfACollectedSubscriber();
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.False(handler.IsAlive);

            System.Reflection.MethodInfo invoke = handler.GetType().GetMethod("Invoke", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            Assert.Null(Record.Exception(() => invoke.Invoke(handler, new object[] { new object[] { null, null } })));
        }

        [Fact]
        public void ASubscriberLeavesOnAnotherThreadWhileOthersJoin()
        {
            // 063's use cases leave the notifier from their finalizer, on the finalizer thread.
            MessagesNotifier notifier = new MessagesNotifier();
            Exception leaving = null;
            DateTime end = DateTime.UtcNow.AddSeconds(2);
            System.Threading.Thread finalizer = new System.Threading.Thread(() =>
            {
                try
                {
                    while (DateTime.UtcNow < end)
                    {
                        notifier.MessagesAdded -= new NotifyingTestSubscriber().OnMessagesAdded;
                    }
                }
                catch (Exception e)
                {
                    leaving = e;
                }
            });
            finalizer.Start();
            while (DateTime.UtcNow < end)
            {
                notifier.MessagesAdded += new NotifyingTestSubscriber().OnMessagesAdded;
            }

            finalizer.Join();
            Assert.Null(leaving);
        }
    }
}
