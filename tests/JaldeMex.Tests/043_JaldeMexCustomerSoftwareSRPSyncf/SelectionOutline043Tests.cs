namespace JaldeMex.Tests.SyncfusionDiagram043
{
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
    using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC;
    using Xunit;

    /// <summary>
    /// The outline drawn round selected circuits: two outlines that share a link are fused into one.
    /// </summary>
    public class SelectionOutline043Tests
    {
        [Fact]
        public void FusingTakesOnlyTheLinkedSpanOfTheOutlineThatGoes()
        {
            // The link leaves the first outline between its points 1 and 2 and enters the second between its points 0 and 1.
            // The group is made without its constructor, which needs GDI+.
            var link = (SRPGroup)RuntimeHelpers.GetUninitializedObject(typeof(SRPGroup));
            var leaving = new VisualGroup(new[] { new PointF(0, 0), new PointF(1, 0), new PointF(1, 1), new PointF(0, 1) });
            leaving.AddStartOutputBreakablePathIndex(link, 1);
            leaving.AddEndOutputBreakablePathIndex(link, 2);
            var entering = new VisualGroup(new[] { new PointF(5, 0), new PointF(6, 0), new PointF(6, 1) });
            entering.AddStartInputBreakablePathIndex(link, 0);
            entering.AddEndInputBreakablePathIndex(link, 1);

            Assert.Equal(1, leaving.Merge(entering));
            Assert.Equal(new[] { new PointF(1, 0), new PointF(1, 1), new PointF(5, 0), new PointF(6, 0) }, leaving.Path());
        }
    }
}
