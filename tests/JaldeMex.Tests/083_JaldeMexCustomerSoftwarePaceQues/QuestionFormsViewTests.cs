namespace JaldeMex.Tests.QuestionFormsGui
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
    using JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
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

        /// <summary>
        /// A text answer of the settings window (the project's name, place, customer, revision) is typed in the
        /// text box template: its view model trims what it is given and announces the change, so a text box that
        /// hands on each keystroke shows the trimmed text back, and a space typed between two words was lost
        /// ("Saint Denis" became "SaintDenis"). Typed here as the template's binding hands the text on.
        /// </summary>
        [Fact]
        public void AProjectAnswerTypedInTheTextBoxKeepsItsSpaces()
        {
            XElement box = XDocument.Load(Path.Combine(ScreenBindingTests.Root(), Part + "Themes/Generic.xaml")).Descendants()
                .Single(e => (string)e.Attribute(XName.Get("Key", "http://schemas.microsoft.com/winfx/2006/xaml")) == "questionTextBoxTemplate")
                .Descendants().Single(e => e.Name.LocalName == "TextBox");
            bool eachKeystroke = ((string)box.Attribute("Text")).Contains("UpdateSourceTrigger=PropertyChanged");
            var report = new ReportForm(Guid.NewGuid(), new Version(1, 0), new List<System.Globalization.RegionInfo> { System.Globalization.RegionInfo.CurrentRegion });
            QuestionFormHelper.AddProjectQuestions(report);
            QuestionViewModel place = new QuestionFormsViewModel(report).Chapters[2].Sections[0].Questions.Single(q => q.Id == "Project_Place");
            bool announced = false;
            place.PropertyChanged += (s, e) => announced = string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == "MonoValue";

            string shown = string.Empty;
            foreach (char key in "Saint Denis")
            {
                shown += key;
                if (eachKeystroke)
                {
                    announced = false;
                    place.MonoValue = shown;
                    shown = announced ? place.MonoValue : shown;
                }
            }
            // The text box hands its text on when it loses the focus (the OK button takes it).
            place.MonoValue = shown;

            Assert.Equal("Saint Denis", report.SingleQuestion<string>("Project_Place").SelectedValues.Single().Value);
        }
    }
}