namespace JaldeMex.Tests.QuestionFormsGui
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using JaldeMex.Tests.SRPModulesMyEcodial;
    using Xunit;

    /// <summary>
    /// The question forms' view (083's Themes/Generic.xaml, the look of QuestionFormsControl, which 038's settings
    /// window shows). WPF looks a string key up in the element tree and the application, never in a theme
    /// dictionary (only a type or a ComponentResourceKey is looked up there), so the templates that
    /// DefaultQuestionTemplateSelector asks its ContentPresenter for by key must stand in the resources of the
    /// control's template, around every question it shows.
    /// </summary>
    public class QuestionFormsViewTests
    {
        private const string Part = "083_JaldeMexCustomerSoftwarePaceQues/src/";

        [Fact]
        public void EveryTemplateTheSelectorAsksForIsInTheResourcesAroundTheQuestions()
        {
            string root = ScreenBindingTests.Root();
            List<string> asked = Regex.Matches(File.ReadAllText(Path.Combine(root, Part + "DefaultQuestionTemplateSelector.cs")), @"FindResource\(""([^""]+)""\)")
                .Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
            XDocument theme = XDocument.Load(Path.Combine(root, Part + "Themes/Generic.xaml"));
            XElement template = theme.Root.Elements().Single(e => e.Name.LocalName == "Style" && (string)e.Attribute("TargetType") == "{x:Type local:QuestionFormsControl}")
                .Descendants().Single(e => e.Name.LocalName == "ControlTemplate");
            HashSet<string> inReach = new HashSet<string>(template.Descendants().Where(e => e.Name.LocalName.EndsWith(".Resources", StringComparison.Ordinal))
                .Elements().Select(e => (string)e.Attribute(XName.Get("Key", "http://schemas.microsoft.com/winfx/2006/xaml"))).Where(k => k != null));

            Assert.Equal(11, asked.Count);
            Assert.Empty(asked.Where(key => !inReach.Contains(key)));
        }
    }
}
