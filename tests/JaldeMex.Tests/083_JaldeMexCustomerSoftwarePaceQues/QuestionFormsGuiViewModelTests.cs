using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel;
using Xunit;

namespace JaldeMex.Tests.QuestionFormsGui
{
    /// <summary>The editor's view models (the WPF controls around them are compiled, not run). A question with
    /// available values is left out: its view model reads this assembly's resources, and the assembly's ThemeInfo
    /// attribute then needs WPF to load.</summary>
    public class QuestionFormsGuiViewModelTests
    {
        private static readonly List<RegionInfo> Regions = new List<RegionInfo> { RegionInfo.CurrentRegion };

        [Fact]
        public void ReportFormIsShownAndAnsweredThroughItsViewModels()
        {
            var report = new ReportForm(Guid.NewGuid(), new Version(1, 0), Regions);
            var form = new QuestionFormsViewModel(report);

            Assert.True(form.DisplayNavigation);
            Assert.True(form.IsRequiredForm);
            Assert.Equal(report.Chapters.Select(c => c.Id), form.Chapters.Select(c => c.Id));

            QuestionViewModel title = form.Chapters[0].Sections
                .SelectMany(s => s.Questions).Single(q => q.Id == QuestionFormsId.DocumentTitleFieldId);
            title.MonoValue = "Substation report";
            Assert.Equal("Substation report", report.SingleQuestion<string>(QuestionFormsId.DocumentTitleFieldId).SelectedValues.Single().Value);
            title.MonoValue = "  Plant report ";
            Assert.Equal("Plant report", report.SingleQuestion<string>(QuestionFormsId.DocumentTitleFieldId).SelectedValues.Single().Value);
            title.MonoValue = " ";
            Assert.Empty(report.SingleQuestion<string>(QuestionFormsId.DocumentTitleFieldId).SelectedValues);

            report.Remove(report[QuestionFormsId.CommentsChapterId]);
            Assert.DoesNotContain(form.Chapters, c => c.Id == QuestionFormsId.CommentsChapterId);
            Assert.False(new QuestionFormsViewModel(new SettingsForm(Guid.NewGuid(), new Version(1, 0), Regions)).DisplayNavigation);
        }
    }
}
