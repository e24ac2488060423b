namespace JaldeMex.Tests.SyncfusionDiagram043
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
    using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram;
    using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
    using Xunit;

    /// <summary>
    /// The symbol creator's annotation lines (its templates and circuits need GDI+, absent here).
    /// </summary>
    public class SymbolCreator043Tests
    {
        [Fact]
        public void ThePartsOfAKernelBlockGetTheirOwnAnnotationLines()
        {
            // 089 names a block's parts by these types; the creator read the lines under another version's names and threw
            // for a source, busbar or load, so their symbols had no template, and the breaker showed the MV source's lines.
            MethodInfo lines = typeof(SyncfusionSymbolCreator).GetMethod("createSpecificAnnotationTypes", BindingFlags.Static | BindingFlags.NonPublic);
            Func<ComponentType, SyncfusionDiagramAnnotationType[]> of = part =>
                ((Collection<AnnotationConfiguration>)lines.Invoke(null, new object[] { part })).Select(l => l.AnnotationType).ToArray();

            Assert.Contains(SyncfusionDiagramAnnotationType.DesignSk3minSk3max, of(ComponentType.HVNetworkFeeder));
            Assert.Contains(SyncfusionDiagramAnnotationType.BusbarCalculIk3max, of(ComponentType.Busbar));
            Assert.Contains(SyncfusionDiagramAnnotationType.DesignSr, of(ComponentType.PassiveLoad));
            Assert.Contains(SyncfusionDiagramAnnotationType.CircuitBreakerSolutionProtectionDesignation, of(ComponentType.CircuitBreaker));
        }

        [Theory]
        [InlineData("createHVNetworkFeederComponent")]
        [InlineData("createLVNetworkFeederComponent")]
        [InlineData("createMVSwitchgearComponent")]
        [InlineData("createMVProtectionComponent")]
        [InlineData("createBtsLightingComponent")]
        [InlineData("createRisingBtsDistributionComponent")]
        [InlineData("createBtsDistributionComponent")]
        public void ASymbolReadsItsStylesUnderTheFeedStatesTheSharedStylesHold(string symbol)
        {
            // The shared styles hold Feed and Unfeed, the states 089 sets; these symbols read other versions' states
            // (FeedEnable, Default/None, Energized, FedChannel) and threw, so the creator was never built. Past the
            // styles, a symbol needs GDI+, absent here.
            MethodInfo create = typeof(SyncfusionSymbolCreator).GetMethod(symbol, BindingFlags.Static | BindingFlags.NonPublic);
            Exception thrown = Record.Exception(() => create.Invoke(null, new object[] { new Collection<AnnotationConfiguration>() }));

            Assert.IsNotType<System.Collections.Generic.KeyNotFoundException>(thrown == null ? null : thrown.InnerException);
        }

        [Theory]
        [InlineData(typeof(SRPCable))]
        [InlineData(typeof(SRPCouplerCable))]
        [InlineData(typeof(SRPMotorLoad))]
        public void ASymbolCountsTheConductorsOfTheLayout089Sends(Type symbol)
        {
            // 089 sends a cable's conductors as P3NPE, P1PEN …; the symbols counted them under other versions' names
            // and drew no conductor mark for any layout. The symbol is made without its constructor, which needs GDI+.
            object node = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(symbol);
            symbol.GetMethod("ApplyVisualType", new[] { typeof(JaldeMex.CustomerSoftware.SRP.Diagram.VisualConductorTypes) })
                .Invoke(node, new object[] { JaldeMex.CustomerSoftware.SRP.Diagram.VisualConductorTypes.P3NPE });
            Func<string, int> count = name => (int)symbol.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(node);

            Assert.Equal(new[] { 3, 1, 1, 0 }, new[] { count("numberOfP"), count("numberOfN"), count("numberOfPE"), count("numberOfPEN") });
        }

        [Fact]
        public void AnAnnotationReadBackKeepsItsLinesAndDisplayMode()
        {
            // A saved diagram is read back through the annotation's serialization constructor, given what it wrote (the
            // stand-in's node collection does not go through the formatter here). It wrote none of its own fields, so
            // its lines were null and finding, showing or hiding a line threw.
            var saved = new SRPAnnotation(new Collection<AnnotationConfiguration> { new AnnotationConfiguration(false, SyncfusionDiagramAnnotationType.DesignSr, SyncfusionAnnotationDisplayMode.Design) }, false)
                { DisplayMode = SyncfusionAnnotationDisplayMode.Design };
            var context = new StreamingContext(StreamingContextStates.File);
            var info = new SerializationInfo(typeof(SRPAnnotation), new FormatterConverter());
            ((ISerializable)saved).GetObjectData(info, context);
            var read = (SRPAnnotation)Activator.CreateInstance(typeof(SRPAnnotation), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { info, context }, null);

            Assert.Equal(SyncfusionAnnotationDisplayMode.Design, read.DisplayMode);
            Assert.NotNull(read.AnnotationFromType(SyncfusionDiagramAnnotationType.DesignSr));
        }
    }
}
