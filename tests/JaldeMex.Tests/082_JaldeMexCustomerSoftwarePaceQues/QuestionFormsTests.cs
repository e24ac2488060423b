using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Validation;
using Xunit;

namespace JaldeMex.Tests.QuestionForms
{
    public class QuestionFormsTests
    {
        private static readonly Guid FormId = new Guid("6f1c8a52-3f0e-4d7b-9a61-2b4c7e9d0a11");
        private static readonly RegionInfo France = new RegionInfo("FR");

        /// <summary>A question value as the form file holds it: binary-formatted, then XML-serialized as bytes.</summary>
        private static string QuestionFormsEncode(object value)
        {
            var binary = new MemoryStream();
            new BinaryFormatter().Serialize(binary, value);
            var xml = new MemoryStream();
            new XmlSerializer(typeof(byte[])).Serialize(xml, binary.ToArray());
            return Encoding.UTF8.GetString(xml.ToArray());
        }

        /// <summary>Writes a form file: a restricted city question with two values, a mandatory title
        /// question in the middle and an optional note.</summary>
        private static FileInfo QuestionFormsWriteForm()
        {
            XElement Value(string id, string text) => new XElement("QuestionFormQuestionValue", new XAttribute("id", id), QuestionFormsEncode(text));
            var doc = new XDocument(
                new XElement("QuestionForm", new XAttribute("id", FormId), new XAttribute("version", "1.2.0.0"),
                    new XElement("Chapter", new XAttribute("id", "CHP"),
                        new XElement("Section", new XAttribute("id", "SCT"),
                            new XElement("QuestionFormQuestionsCollection", new XAttribute("region", "FR"),
                                new XElement("Question", new XAttribute("id", "Q_CITY"), new XAttribute("type", "System.String"),
                                    new XAttribute("isRequired", "true"), new XAttribute("isRestricted", "true"),
                                    Value("V_PARIS", "Paris"), Value("V_LYON", "Lyon")),
                                new XElement("Question", new XAttribute("id", "Q_TITLE"), new XAttribute("type", "System.String"),
                                    new XAttribute("isRequired", "true"), new XAttribute("isMandatory", "true")),
                                new XElement("Question", new XAttribute("id", "Q_NOTE"), new XAttribute("type", "System.String"))))),
                    new XElement("RenderChapter", new XAttribute("chapterId", "CHP"), new XAttribute("lang", "1033"), new XAttribute("name", "Site")),
                    new XElement("RenderValue", new XAttribute("chapterId", "CHP"), new XAttribute("sectionId", "SCT"),
                        new XAttribute("questionCollectionCultureId", "FR"), new XAttribute("questionId", "Q_CITY"),
                        new XAttribute("valueId", "V_LYON"), new XAttribute("lang", "1033"), new XAttribute("name", "Lyon (69)"))));
            var file = new FileInfo(Path.Combine(Path.GetTempPath(), "qf_" + Guid.NewGuid().ToString("N") + ".xml"));
            doc.Save(file.FullName);
            return file;
        }

        private static QuestionForm QuestionFormsLoad()
        {
            FileInfo file = QuestionFormsWriteForm();
            try
            {
                return QuestionForm.Load(file);
            }
            finally
            {
                file.Delete();
            }
        }

        private static byte[] QuestionFormsBackup(QuestionForm form)
        {
            var stream = new MemoryStream();
            form.Backup(stream);
            return stream.ToArray();
        }

        [Fact]
        public void FormLoadedFromXmlIsAnsweredValidatedBackedUpAndRestored()
        {
            QuestionForm form = QuestionFormsLoad();
            Question<string> city = form.SingleQuestion<string>(France, "Q_CITY");
            Question<string> title = form.SingleQuestion<string>(France, "Q_TITLE");
            Assert.Equal(new[] { "Paris", "Lyon" }, city.AvailableValues.Select(v => v.Value));
            Assert.Equal("Lyon (69)", city.AvailableValues[1].Name[new CultureInfo("en-US")]);

            var validator = new BasicQuestionFormValidator(form);
            city.SetAsActive(new QuestionValue[] { city["V_LYON"] });
            Assert.Equal(0.5f, validator.IsComplete(France));
            Assert.False(validator.IsValid(France));

            title.SetAsActive(new QuestionValue[] { new QuestionValue<string>("T1", "Substation report") });
            Assert.True(validator.IsValid(France));

            byte[] backup = QuestionFormsBackup(form);
            QuestionForm restored = QuestionFormsLoad();
            restored.Restore(backup);

            Assert.Equal("Lyon", restored.SingleQuestion<string>(France, "Q_CITY").SelectedValues.Single().Value);
            Assert.Equal("Substation report", restored.SingleQuestion<string>(France, "Q_TITLE").SelectedValues.Single().Value);
            Assert.Empty(restored.SingleQuestion<string>(France, "Q_NOTE").SelectedValues);
            Assert.True(new BasicQuestionFormValidator(restored).IsValid(France));
        }

        [Fact]
        public void LoadKeepsTheFileOrderAndProtectsMandatoryQuestions()
        {
            QuestionForm form = QuestionFormsLoad();
            QuestionCollection questions = form["CHP"]["SCT"][France];

            Assert.Equal(new[] { "Q_CITY", "Q_TITLE", "Q_NOTE" }, questions.Select(q => q.Id));
            Assert.Throws<NotSupportedException>(() => questions.Remove(questions["Q_TITLE"]));
            Assert.True(questions.Remove(questions["Q_NOTE"]));

            var noVersion = new FileInfo(Path.GetTempFileName());
            File.WriteAllText(noVersion.FullName, "<QuestionForm id=\"" + FormId + "\" />");
            Assert.Throws<ArgumentException>(() => QuestionForm.Load(noVersion));
            noVersion.Delete();

            // A value of a type that no question value is written with is not read.
            var foreign = new FileInfo(Path.GetTempFileName());
            new XDocument(new XElement("QuestionForm", new XAttribute("id", FormId), new XAttribute("version", "1.0"),
                new XElement("Chapter", new XAttribute("id", "CHP"), new XElement("Section", new XAttribute("id", "SCT"),
                    new XElement("QuestionFormQuestionsCollection", new XAttribute("region", "FR"),
                        new XElement("Question", new XAttribute("id", "Q_ANY"), new XAttribute("type", "System.Object"),
                            new XElement("QuestionFormQuestionValue", new XAttribute("id", "V1"), QuestionFormsEncode(new Version(2, 1))))))))).Save(foreign.FullName);
            Assert.Throws<ArgumentException>(() => QuestionForm.Load(foreign));
            foreign.Delete();
        }

        [Fact]
        public void AnswersRespectRestrictionAndSingleValue()
        {
            QuestionForm form = QuestionFormsLoad();
            Question<string> city = form.SingleQuestion<string>(France, "Q_CITY");
            city.SetAsActive(new QuestionValue[] { city["V_PARIS"] });

            Assert.Throws<ArgumentException>(() => city.SetAsActive(new QuestionValue[] { new QuestionValue<string>("V_ROME", "Rome") }));
            Assert.Throws<ArgumentException>(() => city.SetAsActive(new QuestionValue[] { city["V_PARIS"], city["V_LYON"] }));
            Assert.Equal("Paris", city.SelectedValues.Single().Value);
        }

        [Fact]
        public void RestoreRefusesOtherFormsAndReportsMissingQuestions()
        {
            QuestionForm form = QuestionFormsLoad();
            Question<string> city = form.SingleQuestion<string>(France, "Q_CITY");
            city.SetAsActive(new QuestionValue[] { city["V_PARIS"] });
            string backup = Encoding.UTF8.GetString(QuestionFormsBackup(form));

            var missing = new List<MissingQuestionFormEventArgs>();
            QuestionForm target = QuestionFormsLoad();
            target.UnhandledMissingQuestions += (s, e) => missing.Add(e);
            target.Restore(Encoding.UTF8.GetBytes(backup.Replace("questionId=\"Q_CITY\"", "questionId=\"Q_GONE\"")));
            Assert.Equal("Q_GONE", missing.Single().QuestionId);
            Assert.Equal("V_PARIS", missing.Single().ValueId);
            Assert.Empty(target.SingleQuestion<string>(France, "Q_CITY").SelectedValues);

            var other = new QuestionForm(Guid.NewGuid(), new Version(1, 2, 0, 0));
            Assert.Throws<ArgumentException>(() => other.Restore(Encoding.UTF8.GetBytes(backup)));
        }

        [Fact]
        public void RestoreReadsBackContactsButNoValueOfAnotherType()
        {
            Guid id = Guid.NewGuid();
            ReportForm NewForm()
            {
                var report = new ReportForm(id, new Version(1, 0), new List<RegionInfo> { France });
                report[QuestionFormsId.CommentsChapterId][QuestionFormsId.CommentsSectionId][France].Add(new Question<object>("Q_ANY"));
                return report;
            }

            ReportForm form = NewForm();
            var company = new Company("Volta");
            company.AdditionalInformation.Add("VAT", "FR01");
            form.SingleQuestion<Company>(France, QuestionFormsId.CompanyFieldId).SetAsActive(new QuestionValue[] { new QuestionValue<Company>("C1", company) });
            ReportForm restored = NewForm();
            restored.Restore(QuestionFormsBackup(form));
            Company loaded = restored.SingleQuestion<Company>(France, QuestionFormsId.CompanyFieldId).SelectedValues.Single().Value;
            Assert.Equal("Volta", loaded.Name);
            Assert.Equal("FR01", loaded.AdditionalInformation["VAT"]);

            // A value of a type that no question value is written with is not read back.
            form.SingleQuestion<object>(France, "Q_ANY").SetAsActive(new QuestionValue[] { new QuestionValue<object>("V1", new Version(2, 1)) });
            Assert.Throws<ArgumentException>(() => NewForm().Restore(QuestionFormsBackup(form)));
        }

        [Fact]
        public void ValidatorTellsMissingRegionFromMissingAnswers()
        {
            QuestionForm form = QuestionFormsLoad();
            var validator = new BasicQuestionFormValidator(form);

            Assert.Equal(-1.0f, validator.IsComplete(new RegionInfo("DE")));
            form["CHP"]["SCT"].IsVisible = false;
            Assert.True(validator.IsValid(new RegionInfo("DE")));
        }

        [Fact]
        public void DataReferencesResolveThroughTheForm()
        {
            QuestionForm form = QuestionFormsLoad();
            Question<string> city = form.SingleQuestion<string>(France, "Q_CITY");
            city.SetAsActive(new QuestionValue[] { city["V_LYON"] });
            var french = new CultureInfo("fr-FR");

            Assert.Equal("Lyon", form.Resolve(new DataReference("CHP.SCT.Q_CITY.0.Value", '.'), french).Content);
            Assert.Equal(string.Empty, form.Resolve(new DataReference("CHP.SCT.Q_CITY.0.Description", '.'), french).Content);
            Assert.Equal(true, form.Resolve(new DataReference("CHP.SCT.Q_CITY.IsAvailable", '.'), french).Content);
            Assert.Equal("Site", form.Resolve(new DataReference("CHP.Name", '.'), new CultureInfo("en-US")).Content);
            Assert.Throws<UndefinedReferenceException>(() => form.Resolve(new DataReference("CHP.SCT.Q_NOTE.0.Value", '.'), french));
            Assert.Throws<UndefinedReferenceException>(() => form.Resolve(new DataReference("CHP.SCT.Q_CITY.Description", '.'), french));
            Assert.Throws<UndefinedReferenceException>(() => form.Resolve(new DataReference("CHP.OTHER.Q_CITY", '.'), french));
        }

        [Fact]
        public void ReportAndSettingsFormsKeepTheirMandatoryChapters()
        {
            var regions = new List<RegionInfo> { France };
            var report = new ReportForm(Guid.NewGuid(), new Version(1, 0), regions);

            Assert.Equal(
                new[] { QuestionFormsId.FrontPageChapterId, QuestionFormsId.CompanyChapterId, QuestionFormsId.ProjectChapterId, QuestionFormsId.CommentsChapterId },
                report.Chapters.Select(c => c.Id));
            Assert.Equal("Front page entry", report[QuestionFormsId.FrontPageChapterId].Name.Default);
            Assert.Equal("Person", report.SingleQuestion(France, QuestionFormsId.UserFieldId).Name.Default);
            Assert.False(report.Remove(report[QuestionFormsId.FrontPageChapterId]));
            Assert.True(report.Remove(report[QuestionFormsId.CommentsChapterId]));

            Question<string> title = report.SingleQuestion<string>(France, QuestionFormsId.DocumentTitleFieldId);
            Assert.True(title.IsRequired);
            Assert.Throws<ArgumentException>(() => new ReportForm(Guid.NewGuid(), new Version(1, 0), new List<RegionInfo>()));

            var settings = new SettingsForm(Guid.NewGuid(), new Version(1, 0), regions);
            Assert.False(settings.Remove(settings[QuestionFormsId.UserChapterId]));
            Assert.True(settings.Remove(settings[QuestionFormsId.NetworkChapterId]));
        }
    }
}
