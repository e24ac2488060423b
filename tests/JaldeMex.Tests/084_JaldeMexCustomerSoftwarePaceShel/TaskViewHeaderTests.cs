using System.IO;
using System.Linq;
using System.Xml.Linq;
using JaldeMex.Tests.SRPModulesMyEcodial;
using Xunit;

namespace JaldeMex.Tests.Shell
{
    /// <summary>
    /// A task view's header (ContainerElementViewControl, WPF: read from its XAML). The shipped layout's main
    /// screens have no header and may not be closed; hidden, such a screen has nothing to bring it back.
    /// </summary>
    public class TaskViewHeaderTests
    {
        private static readonly XNamespace Wpf = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        [Fact]
        public void AViewWithoutHeaderShowsNoHideOrMaximise_AndOneThatMayNotCloseShowsNoHide()
        {
            XDocument xaml = XDocument.Load(Path.Combine(ScreenBindingTests.Root(), "084_JaldeMexCustomerSoftwarePaceShel/src/Controls/ContainerElementViewControl.xaml"));
            XElement hide = xaml.Descendants(Wpf + "Button").Single(b => ((string)b.Attribute("Command")).Contains("HideCommand"));
            XElement maximise = xaml.Descendants(Wpf + "Button").Single(b => ((string)b.Attribute("Command")).Contains("MaximizeMinimizeCommand"));

            Assert.Same(hide.Parent, maximise.Parent);
            Assert.StartsWith("{Binding UserView.HasHeader,", (string)hide.Parent.Attribute("Visibility"));

            XElement allowClose = hide.Element(Wpf + "Button.Visibility").Element(Wpf + "MultiBinding");
            Assert.Equal("{StaticResource AllowCloseMultiConverter}", (string)allowClose.Attribute("Converter"));
            Assert.Equal(new[] { "UserView.AllowClose", "AllowClose" }, allowClose.Elements(Wpf + "Binding").Select(b => (string)b.Attribute("Path")));
        }
    }
}
