/*
 * Builds and maintains an in-memory question form: a list of chapters, each holding sections whose
 * questions are grouped per region, read from an XML definition and able to save and reload the
 * user's selected answers. Load parses the definition top-down, creating chapters, sections,
 * per-region question collections and typed questions by reflection, then runs four rendering
 * passes that attach localized names and descriptions matched by id. Backup writes every selected
 * value as a binary-serialized object wrapped in an XML-serialized byte array inside CDATA.
 * Restore reverses that encoding, matches entries back to questions and raises
 * UnhandledMissingQuestions for entries that no longer resolve. Chapter inserts, removals and
 * moves go through virtual protected methods on one observable collection, and its changes, plus
 * chapter property and selection changes, are re-raised as this form's own events.
 */
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Permissions;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms
{
    /// <summary>
    /// This class represents a Question Form, used to retrieve specific information from the architectures in the Electronic Catalogue.
    /// </summary>
    [Serializable]
    public class QuestionForm :
        INotifyPropertyChanged, IDataReferenceResolver, ISerializable, IEquatable<QuestionForm>, IDeserializationCallback
    {
        /// <summary>
        /// Identity of the form, checked against a backup's id in Restore and compared in Equals;
        /// the public constructor refuses Guid.Empty.
        /// </summary>
        private Guid id;
        /// <summary>
        /// Definition version; Restore refuses a backup whose version is greater than this one, and
        /// Equals compares it together with the id.
        /// </summary>
        private Version version;
        /// <summary>
        /// Backing list of chapters in display order. It is changed only through this class's
        /// methods; callers see it through the read-only Chapters wrapper, and its
        /// CollectionChanged is forwarded as ChaptersCollectionChanged.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<Chapter> chapters;

        /// <summary>
        /// Event raised whenever the collection of <see cref="Chapter"/> has changed.
        /// </summary>
        public event NotifyCollectionChangedEventHandler ChaptersCollectionChanged;

        /// <summary>
        /// Event raised whenever the current selected values of the <see cref="QuestionForm"/> has changed.
        /// </summary>
        public event EventHandler SelectedValuesChanged;

        /// <summary>
        /// Loads the specified file.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>The question form loaded.</returns>
        public static QuestionForm Load(FileSystemInfo file)
        {
            if (file == null)
            {
                throw new ArgumentNullException("file");
            }

            // Refresh re-reads the file system state so Exists reflects the file as it is now, not
            // as it was when the FileSystemInfo was created or last queried.
            file.Refresh();

            if (file.Exists == false)
            {
                throw new FileNotFoundException();
            }

            // Parsing happens before the try block, so malformed XML surfaces as the reader's own
            // exception rather than the general ArgumentException raised below.
            XDocument doc = XDocument.Load(XmlReader.Create(file.FullName));
            QuestionForm questionForm = null;

            // Any failure inside is replaced by one ArgumentException naming the file: a missing
            // attribute, an unparsable bool, a type name that does not resolve, or a repeated id
            // that makes Single throw.
            try
            {
                /* BASE */
                Guid identifier = new Guid(doc.Element("QuestionForm").Attribute("id").Value);
                Version version = new Version(doc.Element("QuestionForm").Attribute("version").Value);
                // The root's id and version attributes become the new form's identity; the
                // constructor validates both before any chapter is read.
                questionForm = new QuestionForm(identifier, version);

                // Each Chapter element becomes (id, isVisible, isReadOnly, isMandatory); an absent
                // isVisible defaults to true and the other flags default to false. Descendants
                // searches the whole document, so Chapter elements at any depth are included.
                IEnumerable<Tuple<string, bool, bool, bool>> chapters = from chapter in doc.Descendants("Chapter")
                                                                        select new Tuple<string, bool, bool, bool>(
                                                                            chapter.Attribute("id").Value,
                                                                            chapter.Attribute("isVisible") == null ? true : bool.Parse(chapter.Attribute("isVisible").Value),
                                                                            chapter.Attribute("isReadOnly") == null ? false : bool.Parse(chapter.Attribute("isReadOnly").Value),
                                                                            chapter.Attribute("isMandatory") == null ? false : bool.Parse(chapter.Attribute("isMandatory").Value));

                foreach (Tuple<string, bool, bool, bool> tuple in chapters)
                {
                    /* CHAPTER */
                    Chapter chapter = new Chapter(tuple.Item1) { IsReadOnly = tuple.Item3, IsVisible = tuple.Item2 };
                    // An index of -1 makes Insert append, so chapters keep their document order;
                    // Insert also throws ArgumentException for a chapter id already present.
                    questionForm.Insert(-1, chapter);

                    // The element is fetched again by id to scope the section search to this
                    // chapter; Single throws when two Chapter elements share the id.
                    XElement chapterElement = doc.Descendants("Chapter").Single(r => r.Attribute("id").Value == tuple.Item1);

                    // Sections use the same flag defaults as chapters: visible unless stated,
                    // read-only and mandatory only when the attribute says so.
                    IEnumerable<Tuple<string, bool, bool, bool>> sections = from section in chapterElement.Descendants("Section")
                                                                            select new Tuple<string, bool, bool, bool>(
                                                                                section.Attribute("id").Value,
                                                                                section.Attribute("isVisible") == null ? true : bool.Parse(section.Attribute("isVisible").Value),
                                                                                section.Attribute("isReadOnly") == null ? false : bool.Parse(section.Attribute("isReadOnly").Value),
                                                                                section.Attribute("isMandatory") == null ? false : bool.Parse(section.Attribute("isMandatory").Value));

                    foreach (Tuple<string, bool, bool, bool> section in sections)
                    {
                        /* SECTION */
                        Section sectionObject = new Section(section.Item1) { IsReadOnly = section.Item3, IsVisible = section.Item2 };
                        // The section is added to its chapter before its question collections are
                        // built, using the same -1 index as for chapters.
                        chapter.Insert(-1, sectionObject);

                        // Single requires section ids to be unique within this chapter element; a
                        // repeat fails the whole load.
                        XElement sectionElement = chapterElement.Descendants("Section").Single(s => s.Attribute("id").Value == section.Item1);

                        // One QuestionFormQuestionsCollection element per region; its region
                        // attribute is handed to the RegionInfo constructor, so it must be a name
                        // that constructor accepts.
                        IEnumerable<Tuple<RegionInfo, bool>> collections = from collection in sectionElement.Descendants("QuestionFormQuestionsCollection")
                            select new Tuple<RegionInfo, bool>(
                                new RegionInfo(collection.Attribute("region").Value),
                                collection.Attribute("isMandatory") == null ? false : bool.Parse(collection.Attribute("isMandatory").Value));

                        foreach (Tuple<RegionInfo, bool> collection in collections)
                        {
                            /* COLLECTION */
                            QuestionCollection questionCollection = null;

                            /* Mandatory Question Key, Mandatory Question */
                            IDictionary<int, Question> mandatoryQuestions = new Dictionary<int, Question>();
                            // Every question of the collection keyed by its position in the file,
                            // so the collection can later be rebuilt in file order around the
                            // mandatory questions.
                            SortedList<int, Question> questions = new SortedList<int, Question>();

                            // The lookup compares the raw region attribute with the RegionInfo's
                            // TwoLetterISORegionName by exact string equality, so the attribute
                            // must already be written in that form or Single finds nothing and the
                            // load fails.
                            XElement xQuestions = sectionElement.Descendants("QuestionFormQuestionsCollection").Single(fc => fc.Attribute("region").Value == collection.Item1.TwoLetterISORegionName);

                            // Position of the current Question element within this collection,
                            // starting at 0; it is the key used in both the questions and
                            // mandatoryQuestions maps.
                            int counter = 0;
                            foreach (XElement xQuestion in xQuestions.Descendants("Question"))
                            {
                                /* QUESTION */
                                Type questionType = Type.GetType(xQuestion.Attribute("type").Value);
                                // The value type is named by the type attribute; a name
                                // Type.GetType cannot resolve gives null, MakeGenericType then
                                // throws, and the whole load fails.
                                Type[] generic = new Type[] { questionType };

                                // Each QuestionFormQuestionValue element yields its id, its
                                // encoded text content and whether it is flagged isDefault, which
                                // defaults to false.
                                IEnumerable<Tuple<string, string, bool>> values = from value in xQuestion.Descendants("QuestionFormQuestionValue")
                                                                                  select new Tuple<string, string, bool>(
                                                                                      value.Attribute("id").Value,
                                                                                      value.Value,
                                                                                      value.Attribute("isDefault") == null ? false : bool.Parse(value.Attribute("isDefault").Value));

                                // All values the question offers, in file order, handed to the
                                // Question<T> constructor.
                                IList<QuestionValue> questionValues = new List<QuestionValue>();
                                // The subset flagged isDefault, applied with SetAsDefault once the
                                // question exists; these are the same instances as in
                                // questionValues.
                                IList<QuestionValue> questionDefaults = new List<QuestionValue>();

                                foreach (Tuple<string, string, bool> xValue in values)
                                {
                                    /* QUESTION VALUES */
                                    Type questionValueType = typeof(QuestionValue<>);
                                    // QuestionValue<T> is constructed for the question's own type
                                    // so the decoded object is wrapped with the matching generic
                                    // type.
                                    Type questionValueContructed = questionValueType.MakeGenericType(generic);

                                    // Decoding reverses Backup in two stages: the element text is
                                    // turned into UTF-8 bytes that XmlSerializer reads back as a
                                    // byte array (stored as base64 text), and those bytes are then
                                    // read by BinaryFormatter to recover the value object.
                                    byte[] decodeInit = StringToUTF8ByteArray(xValue.Item2);
                                    MemoryStream msEncode = new MemoryStream(decodeInit);

                                    // The nested try/finally blocks dispose both memory streams
                                    // even when one of the decoding stages throws.
                                    try
                                    {
                                        /* Decoding to construct Value property */
                                        XmlSerializer deSerializerEncode = new XmlSerializer(typeof(byte[]));
                                        byte[] decodeTemp = deSerializerEncode.Deserialize(msEncode) as byte[];
                                        MemoryStream msDecode = new MemoryStream(decodeTemp);

                                        try
                                        {
                                            // The QuestionValueBinder is attached so type
                                            // resolution during binary deserialization goes
                                            // through it.
                                            BinaryFormatter bfDecode = new BinaryFormatter { Binder = new QuestionValueBinder() };
                                            object deserializedObject = bfDecode.Deserialize(msDecode);

                                            // Activator picks the QuestionValue<T> constructor
                                            // taking the value id and the object; the as cast
                                            // yields null if the created object is not a
                                            // QuestionValue.
                                            QuestionValue questionValue = Activator.CreateInstance(questionValueContructed, xValue.Item1, deserializedObject) as QuestionValue;

                                            questionValues.Add(questionValue);

                                            // A default is also kept in the full list, so every
                                            // default is one of the question's available values.
                                            if (xValue.Item3)
                                            {
                                                questionDefaults.Add(questionValue);
                                            }
                                        }
                                        finally
                                        {
                                            if (msDecode != null)
                                            {
                                                msDecode.Dispose();
                                            }
                                        }
                                    }
                                    finally
                                    {
                                        if (msEncode != null)
                                        {
                                            msEncode.Dispose();
                                        }
                                    }
                                }

                                Type questionType1 = typeof(Question<>);
                                // Question<T> is built for the same type argument as its values,
                                // so values and question agree on the generic type.
                                Type questionContructed = questionType1.MakeGenericType(generic);

                                Question question = null;

                                // A question without value elements uses the constructor taking
                                // only an id, so Question<T> is expected to offer both forms.
                                if (questionValues.Count > 0)
                                {
                                    question = Activator.CreateInstance(questionContructed, xQuestion.Attribute("id").Value, questionValues) as Question;
                                }
                                else
                                {
                                    question = Activator.CreateInstance(questionContructed, xQuestion.Attribute("id").Value) as Question;
                                }

                                // Absent attributes leave the question visible and every other
                                // flag false.
                                question.IsVisible = xQuestion.Attribute("isVisible") == null ? true : bool.Parse(xQuestion.Attribute("isVisible").Value);
                                question.IsReadOnly = xQuestion.Attribute("isReadOnly") == null ? false : bool.Parse(xQuestion.Attribute("isReadOnly").Value);
                                question.IsRequired = xQuestion.Attribute("isRequired") == null ? false : bool.Parse(xQuestion.Attribute("isRequired").Value);
                                question.IsMultiValued = xQuestion.Attribute("isMultiValued") == null ? false : bool.Parse(xQuestion.Attribute("isMultiValued").Value);
                                question.IsRestricted = xQuestion.Attribute("isRestricted") == null ? false : bool.Parse(xQuestion.Attribute("isRestricted").Value);

                                // The counter is unique per question within this collection, so
                                // adding to the SortedList cannot collide.
                                questions.Add(counter, question);

                                // isMandatory is not stored on the question; it only decides which
                                // collection type is built and which questions are placed in it
                                // first.
                                bool isMandatory = xQuestion.Attribute("isMandatory") == null ? false : bool.Parse(xQuestion.Attribute("isMandatory").Value);
                                if (isMandatory)
                                {
                                    mandatoryQuestions.Add(counter, question);
                                }

                                // Defaults are applied after the question is created and its flags
                                // are set.
                                if (questionDefaults.Count > 0)
                                {
                                    question.SetAsDefault(questionDefaults);
                                }

                                // Advances the position key for the next Question element.
                                ++counter;
                            }

                            // With at least one mandatory question the collection is an
                            // UnremovableQuestionCollection seeded with those questions; otherwise
                            // it is a plain, empty QuestionCollection.
                            if (mandatoryQuestions.Count != 0)
                            {
                                QuestionCollection temp = new QuestionCollection();

                                foreach (int key in mandatoryQuestions.Keys)
                                {
                                    // The mandatory questions go into a temporary collection that
                                    // seeds the unremovable one.
                                    temp.Add(mandatoryQuestions[key]);
                                }

                                questionCollection = new UnremovableQuestionCollection(temp);
                            }
                            else
                            {
                                questionCollection = new QuestionCollection();
                            }

                            // Slots every non-mandatory question at its file position. Example
                            // with A(0, mandatory), B(1), C(2, mandatory), D(3) and the seed
                            // holding A then C: i=1 inserts B at 1 giving A,B,C; i=3 is not below
                            // Count 3, so D is added, giving A,B,C,D. Each earlier position is
                            // filled before i is reached, so index i is the question's original
                            // slot.
                            for (int i = 0; i < questions.Count; ++i)
                            {
                                if (mandatoryQuestions.ContainsKey(i) == false)
                                {
                                    if (i < questionCollection.Count)
                                    {
                                        questionCollection.Insert(i, questions[i]);
                                    }
                                    else
                                    {
                                        questionCollection.Add(questions[i]);
                                    }
                                }
                            }

                            // The finished collection is stored on the section under this region.
                            sectionObject.Add(questionCollection, collection.Item1);
                        }
                    }
                }

                /* RENDERING */
                AddRenderingChapters(doc, questionForm);
                // These passes run only after the whole structure exists, because each one walks
                // the form's chapters, sections, regions, questions and values and looks up
                // matching render entries; an element with no entry gets a null Name and
                // Description.
                AddRenderingSections(doc, questionForm);
                AddRenderingQuestions(doc, questionForm);
                AddRenderingQuestionValues(doc, questionForm);
            }
            catch
            {
                // The original exception is discarded; callers only learn that the file could not
                // be turned into a question form.
                throw new ArgumentException(ExceptionResource.ErrorMessageArgumentGeneral, "file");
            }

            // Reached only when parsing, construction and all rendering passes succeeded.
            return questionForm;
        }

        /// <summary>
        /// Decodes UTF-8 bytes to text; Backup uses it to turn the XmlSerializer output into the
        /// string stored in a CDATA section.
        /// </summary>
        private static String UTF8ByteArrayToString(Byte[] characters)
        {
            UTF8Encoding encodingUtf8 = new UTF8Encoding();
            String result = encodingUtf8.GetString(characters);

            return result;
        }

        /// <summary>
        /// Inverse of UTF8ByteArrayToString, applied to the text of each value element before
        /// XmlSerializer reads it back.
        /// </summary>
        private static Byte[] StringToUTF8ByteArray(String pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] byteArray = encoding.GetBytes(pXmlString);

            return byteArray;
        }

        /// <summary>
        /// Attaches localized names and descriptions to chapters from RenderChapter elements,
        /// matched on chapterId without regard to case.
        /// </summary>
        private static void AddRenderingChapters(XDocument doc, QuestionForm questionForm)
        {
            // chapterId and lang are required; a missing one throws while the query is enumerated,
            // which Load turns into its general ArgumentException. The query is deferred, so it is
            // evaluated again against the document for each chapter.
            IEnumerable<Tuple<string, string, string, string>> renderings =
                from renderChapter in doc.Descendants("RenderChapter")
                select new Tuple<string, string, string, string>(
                    renderChapter.Attribute("chapterId").Value,
                    renderChapter.Attribute("lang").Value,
                    renderChapter.Attribute("name") == null ? null : renderChapter.Attribute("name").Value,
                    renderChapter.Attribute("description") == null ? null : renderChapter.Attribute("description").Value);

            foreach (Chapter chapter in questionForm.Chapters)
            {
                IEnumerable<Tuple<string, string, string, string>> renderChapter = from render in renderings
                                                                                   where string.Equals(render.Item1, chapter.Id, StringComparison.OrdinalIgnoreCase) == true
                                                                                   select render;

                // Both stay null until a non-empty text is found, so a chapter with no rendering
                // ends up with null Name and Description.
                GlobalObject<string> name = null;
                GlobalObject<string> description = null;

                foreach (var r in renderChapter)
                {
                    // lang holds a numeric culture identifier, for example "1033", parsed with the
                    // invariant culture and passed to CultureInfo(int); a non-numeric value
                    // throws.
                    CultureInfo culture = new CultureInfo(int.Parse(r.Item2, CultureInfo.InvariantCulture));

                    // Empty or missing names are skipped; the first one creates the GlobalObject
                    // and later ones add another culture to it. Example: three entries for one
                    // chapter, two with names, give one GlobalObject holding two cultures.
                    if (string.IsNullOrEmpty(r.Item3) == false)
                    {
                        if (name == null)
                        {
                            name = new GlobalObject<string>(culture, r.Item3);
                        }
                        else
                        {
                            name.Add(culture, r.Item3);
                        }
                    }

                    // Descriptions are collected independently of names, so an entry may
                    // contribute only one of the two.
                    if (string.IsNullOrEmpty(r.Item4) == false)
                    {
                        if (description == null)
                        {
                            description = new GlobalObject<string>(culture, r.Item4);
                        }
                        else
                        {
                            description.Add(culture, r.Item4);
                        }
                    }
                }

                // Assigned even when null, replacing anything the chapter already had.
                chapter.Name = name;
                chapter.Description = description;
            }
        }

        /// <summary>
        /// Same scheme as AddRenderingChapters for RenderSection elements, matching both chapterId
        /// and sectionId so equal section ids in different chapters get their own texts.
        /// </summary>
        private static void AddRenderingSections(XDocument doc, QuestionForm questionForm)
        {
            IEnumerable<Tuple<string, string, string, string, string>> renderings =
                from renderSection in doc.Descendants("RenderSection")
                select new Tuple<string, string, string, string, string>(
                    renderSection.Attribute("chapterId").Value,
                    renderSection.Attribute("sectionId").Value,
                    renderSection.Attribute("lang").Value,
                    renderSection.Attribute("name") == null ? null : renderSection.Attribute("name").Value,
                    renderSection.Attribute("description") == null ? null : renderSection.Attribute("description").Value);

            foreach (Chapter chapter in questionForm.Chapters)
            {
                foreach (Section section in chapter.Sections)
                {
                    IEnumerable<Tuple<string, string, string, string, string>> renderSection = from render in renderings
                                                                                               where string.Equals(render.Item1, chapter.Id, StringComparison.OrdinalIgnoreCase) == true &&
                                                                                               string.Equals(render.Item2, section.Id, StringComparison.OrdinalIgnoreCase) == true
                                                                                               select render;

                    GlobalObject<string> name = null;
                    GlobalObject<string> description = null;

                    foreach (var r in renderSection)
                    {
                        // lang is the third item here because the section id takes the second
                        // slot.
                        CultureInfo culture = new CultureInfo(int.Parse(r.Item3, CultureInfo.InvariantCulture));

                        if (string.IsNullOrEmpty(r.Item4) == false)
                        {
                            if (name == null)
                            {
                                name = new GlobalObject<string>(culture, r.Item4);
                            }
                            else
                            {
                                name.Add(culture, r.Item4);
                            }
                        }

                        if (string.IsNullOrEmpty(r.Item5) == false)
                        {
                            if (description == null)
                            {
                                description = new GlobalObject<string>(culture, r.Item5);
                            }
                            else
                            {
                                description.Add(culture, r.Item5);
                            }
                        }
                    }

                    // Assigned even when null, as for chapters.
                    section.Name = name;
                    section.Description = description;
                }
            }
        }

        /// <summary>
        /// Questions are matched on chapter, section, region and question id;
        /// questionCollectionCultureId is compared with the region's TwoLetterISORegionName, so one
        /// question id can carry different texts in different regions.
        /// </summary>
        private static void AddRenderingQuestions(XDocument doc, QuestionForm questionForm)
        {
            IEnumerable<Tuple<string, string, string, string, string, string, string>> renderings =
                from renderQuestion in doc.Descendants("RenderQuestion")
                select new Tuple<string, string, string, string, string, string, string>(
                    renderQuestion.Attribute("chapterId").Value,
                    renderQuestion.Attribute("sectionId").Value,
                    renderQuestion.Attribute("questionCollectionCultureId").Value,
                    renderQuestion.Attribute("questionId").Value,
                    renderQuestion.Attribute("lang").Value,
                    renderQuestion.Attribute("name") == null ? null : renderQuestion.Attribute("name").Value,
                    renderQuestion.Attribute("description") == null ? null : renderQuestion.Attribute("description").Value);

            foreach (Chapter chapter in questionForm.Chapters)
            {
                foreach (Section section in chapter.Sections)
                {
                    // section.Questions is walked as a map from each RegionInfo to that region's
                    // question collection.
                    foreach (RegionInfo region in section.Questions.Keys)
                    {
                        foreach (Question question in section.Questions[region])
                        {
                            IEnumerable<Tuple<string, string, string, string, string, string, string>> renderQuestion =
                                from render in renderings
                                where string.Equals(render.Item1, chapter.Id, StringComparison.OrdinalIgnoreCase) == true &&
                                      string.Equals(render.Item2, section.Id, StringComparison.OrdinalIgnoreCase) == true &&
                                      string.Equals(render.Item3, region.TwoLetterISORegionName, StringComparison.OrdinalIgnoreCase) == true &&
                                      string.Equals(render.Item4, question.Id, StringComparison.OrdinalIgnoreCase) == true
                                select render;

                            GlobalObject<string> name = null;
                            GlobalObject<string> description = null;

                            foreach (var r in renderQuestion)
                            {
                                // lang is the fifth item, after the four path fields.
                                CultureInfo culture = new CultureInfo(int.Parse(r.Item5, CultureInfo.InvariantCulture));

                                if (string.IsNullOrEmpty(r.Item6) == false)
                                {
                                    if (name == null)
                                    {
                                        name = new GlobalObject<string>(culture, r.Item6);
                                    }
                                    else
                                    {
                                        name.Add(culture, r.Item6);
                                    }
                                }

                                if (string.IsNullOrEmpty(r.Item7) == false)
                                {
                                    if (description == null)
                                    {
                                        description = new GlobalObject<string>(culture, r.Item7);
                                    }
                                    else
                                    {
                                        description.Add(culture, r.Item7);
                                    }
                                }
                            }

                            // Assigned even when null, so a question without RenderQuestion
                            // entries loses any earlier name and description.
                            question.Name = name;
                            question.Description = description;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Value rendering needs eight fields; a Tuple holds at most seven direct items, so the
        /// description sits in a nested Tuple&lt;string&gt; reached through Rest.
        /// </summary>
        private static void AddRenderingQuestionValues(XDocument doc, QuestionForm questionForm)
        {
            IEnumerable<Tuple<string, string, string, string, string, string, string, Tuple<string>>> renderings =
                from renderQuestionValue in doc.Descendants("RenderValue")
                select new Tuple<string, string, string, string, string, string, string, Tuple<string>>(
                    renderQuestionValue.Attribute("chapterId").Value,
                    renderQuestionValue.Attribute("sectionId").Value,
                    renderQuestionValue.Attribute("questionCollectionCultureId").Value,
                    renderQuestionValue.Attribute("questionId").Value,
                    renderQuestionValue.Attribute("valueId").Value,
                    renderQuestionValue.Attribute("lang").Value,
                    renderQuestionValue.Attribute("name") == null ? null : renderQuestionValue.Attribute("name").Value,
                    new Tuple<string>(renderQuestionValue.Attribute("description") == null ? null : renderQuestionValue.Attribute("description").Value));

            foreach (Chapter chapter in questionForm.Chapters)
            {
                foreach (Section section in chapter.Sections)
                {
                    foreach (RegionInfo region in section.Questions.Keys)
                    {
                        foreach (Question question in section.Questions[region])
                        {
                            // Only AvailableValues are renamed; each value is matched by its id
                            // together with the full path of its question, ignoring case.
                            foreach (QuestionValue value in question.AvailableValues)
                            {
                                IEnumerable<Tuple<string, string, string, string, string, string, string, Tuple<string>>> renderQuestionValue =
                                    from render in renderings
                                    where string.Equals(render.Item1, chapter.Id, StringComparison.OrdinalIgnoreCase) == true &&
                                          string.Equals(render.Item2, section.Id, StringComparison.OrdinalIgnoreCase) == true &&
                                          string.Equals(render.Item3, region.TwoLetterISORegionName, StringComparison.OrdinalIgnoreCase) == true &&
                                          string.Equals(render.Item4, question.Id, StringComparison.OrdinalIgnoreCase) == true &&
                                          string.Equals(render.Item5, value.Id, StringComparison.OrdinalIgnoreCase) == true
                                    select render;

                                GlobalObject<string> name = null;
                                GlobalObject<string> description = null;

                                foreach (var r in renderQuestionValue)
                                {
                                    // lang is the sixth item, after the five path fields.
                                    CultureInfo culture = new CultureInfo(int.Parse(r.Item6, CultureInfo.InvariantCulture));

                                    if (string.IsNullOrEmpty(r.Item7) == false)
                                    {
                                        if (name == null)
                                        {
                                            name = new GlobalObject<string>(culture, r.Item7);
                                        }
                                        else
                                        {
                                            name.Add(culture, r.Item7);
                                        }
                                    }

                                    // The description is read through Rest because it is the
                                    // eighth field.
                                    if (string.IsNullOrEmpty(r.Rest.Item1) == false)
                                    {
                                        if (description == null)
                                        {
                                            description = new GlobalObject<string>(culture, r.Rest.Item1);
                                        }
                                        else
                                        {
                                            description.Add(culture, r.Rest.Item1);
                                        }
                                    }
                                }

                                // Assigned even when null, as in the other passes.
                                value.Name = name;
                                value.Description = description;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Occurs when the collection of <see cref="Chapter"/> has changed.
        /// </summary>
        /// <param name="e">The arguments.</param>
        /// <exception cref="System.ArgumentNullException">The argument <paramref name="e"/> is null.</exception>
        protected void OnChaptersCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // The guard makes the method usable only with real event data.
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // Copying the delegate to a local first means a handler removed between the null check
            // and the call does not lead to invoking null.
            NotifyCollectionChangedEventHandler handler = ChaptersCollectionChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionForm" /> class.
        /// </summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="version">The version.</param>
        /// <exception cref="System.ArgumentException">The argument <paramref name="identifier"/> is empty.</exception>
        /// <exception cref="System.ArgumentNullException">The argument <paramref name="version"/> is null.</exception>
        public QuestionForm(Guid identifier, Version version)
        {
            // A form must have a non-empty identity, since Restore and Equals rely on Id.
            if (identifier == Guid.Empty)
            {
                throw new ArgumentException(ExceptionResource.QuestionFormIdentifierEmpty);
            }

            if (version == null)
            {
                throw new ArgumentNullException("version");
            }

            // The assignments go through the private setters, which raise PropertyChanged; no
            // handler can be attached yet during construction.
            this.Id = identifier;
            this.Version = version;

            // The collection is created and hooked before any chapter can be inserted, so every
            // insert, remove and move is reported through ChaptersCollectionChanged.
            this.chapters = new System.Collections.ObjectModel.ObservableCollection<Chapter>();
            this.chapters.CollectionChanged += this.chapters_CollectionChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuestionForm"/> class.
        /// </summary>
        /// <param name="info">Serialization info</param>
        /// <param name="context">Serialization context</param>
        /// <exception cref="System.ArgumentNullException">The argument <paramref name="info"/> is null.</exception>
        protected QuestionForm(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                // The SerializationInfo is required because every field is read from it.
                throw new ArgumentNullException("info");
            }

            // Keys must match those written in GetObjectData. The CollectionChanged hook is not
            // attached here; OnDeserialization attaches it once the object graph is complete.
            this.id = (Guid)info.GetValue("QuestionForm.Id", typeof(Guid));
            this.version = info.GetValue("QuestionForm.Version", typeof(Version)) as Version;
            // The as cast leaves chapters null when the stored value is not an
            // ObservableCollection<Chapter>.
            this.chapters = info.GetValue("QuestionForm.Chapters", typeof(System.Collections.ObjectModel.ObservableCollection<Chapter>)) as System.Collections.ObjectModel.ObservableCollection<Chapter>;
        }

        /// <summary>
        /// Forwards the inner collection's change notifications unchanged, keeping the original
        /// event arguments.
        /// </summary>
        private void chapters_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.OnChaptersCollectionChanged(e);
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public Guid Id
        {
            get
            {
                return this.id;
            }

            private set
            {
                // PropertyChanged is raised only when the value actually changes.
                if (this.id != value)
                {
                    this.id = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Id"));
                }
            }
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public Version Version
        {
            get
            {
                return this.version;
            }

            private set
            {
                // Version's inequality operator compares component values, so assigning an equal
                // but distinct Version raises nothing.
                if (this.version != value)
                {
                    this.version = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Version"));
                }
            }
        }

        /// <summary>
        /// Gets a read only collection of <see cref="Chapter"/> contained in the question form.
        /// </summary>
        public IList<Chapter> Chapters
        {
            get
            {
                // A new read-only wrapper is built on each call; it reflects later changes to the
                // inner collection, and modifying it through IList throws NotSupportedException,
                // so chapters change only through Insert, Move and Remove.
                return new System.Collections.ObjectModel.ReadOnlyObservableCollection<Chapter>(this.chapters);
            }
        }

        /// <summary>
        /// Backs up the current selected values of the question form.
        /// </summary>
        /// <param name="stream">An un-opened <see cref="Stream"/> used to write the current selected values of the question form.</param>
        public void Backup(Stream stream)
        {
            if (stream == null)
            {
                // The target stream is required; the document is written to it only at the end.
                throw new ArgumentNullException("stream");
            }

            // Output layout: a QuestionForm root carrying id and version, with a
            // QuestionFormValues child holding one QuestionFormValue per selected value, the
            // format Restore reads back.
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("QuestionForm");
            // Formatted with the invariant culture so Restore can parse them again with the Guid
            // and Version constructors.
            root.SetAttribute("id", string.Format(CultureInfo.InvariantCulture, "{0}", this.Id));
            root.SetAttribute("version", string.Format(CultureInfo.InvariantCulture, "{0}", this.Version));

            XmlElement values = doc.CreateElement("QuestionFormValues");

            /* Select all possible questions */
            var selectedValues =
                from chapter in this.Chapters
                from section in chapter.Sections
                from region in section.Questions.Keys
                from question in section.Questions[region]
                from value in question.SelectedValues
                select new Tuple<Chapter, Section, RegionInfo, Question, QuestionValue>(chapter, section, region, question, value);

            // The flattening yields one tuple per selected value, so a multi-valued question with
            // three selections writes three elements with the same path and different valueId.
            foreach (var selectedValue in selectedValues)
            {
                XmlElement qfv = doc.CreateElement("QuestionFormValue");
                qfv.SetAttribute("chapterId", selectedValue.Item1.Id);
                qfv.SetAttribute("sectionId", selectedValue.Item2.Id);
                // lang stores the region's two-letter name, not a culture; Restore compares it
                // with TwoLetterISORegionName and creates a RegionInfo from it.
                qfv.SetAttribute("lang", selectedValue.Item3.TwoLetterISORegionName);
                qfv.SetAttribute("questionId", selectedValue.Item4.Id);
                qfv.SetAttribute("valueId", selectedValue.Item5.Id);

                // Encoding: BinaryFormatter turns the value object into bytes, XmlSerializer
                // writes those bytes as an XML document with base64 content, and that document's
                // text becomes a CDATA child, which Load and Restore decode in reverse order.
                using (MemoryStream msEncode = new MemoryStream())
                {
                    BinaryFormatter bf = new BinaryFormatter();

                    // The value must be binary-serializable; otherwise Serialize throws and
                    // nothing is saved, because the document is written only after the loop.
                    bf.Serialize(msEncode, selectedValue.Item5.Value);

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(byte[]));
                        XmlTextWriter xmlWriter = new XmlTextWriter(memoryStream, System.Text.Encoding.UTF8);

                        serializer.Serialize(xmlWriter, msEncode.ToArray());

                        string xml = UTF8ByteArrayToString(memoryStream.ToArray());

                        // CDATA keeps the embedded XML as literal text, so Restore reads it back
                        // unchanged through the element's Value.
                        XmlCDataSection cdataSection = doc.CreateCDataSection(xml);

                        qfv.AppendChild(cdataSection);
                    }
                }

                values.AppendChild(qfv);
            }

            root.AppendChild(values);

            // The root is attached last and the document saved once, after every value has been
            // encoded.
            doc.AppendChild(root);

            doc.Save(stream);
        }

        /// <summary>
        /// Restores the question form.
        /// </summary>
        /// <param name="stream">A stream which contains the current selected values to restore.</param>
        /// <returns>Always null.</returns>
        public QuestionForm Restore(byte[] stream)
        {
            if (stream == null)
            {
                // The backup bytes are required; a null array is rejected before any file is
                // created.
                throw new ArgumentNullException("stream");
            }

            /*
             * Workaround .NET !XmlReader.Create(MemoryStream)
             * File Read-only access is permitted
             */
            FileInfo file = new FileInfo(Path.GetTempFileName());
            // The bytes go to a temporary file that is read through XmlReader.Create(path) and
            // deleted in the finally block whatever the outcome.
            File.WriteAllBytes(file.FullName, stream);

            // Clearing happens before the backup is checked, so a restore that fails, or that
            // belongs to another form, still leaves every question with no active values.
            this.Reset();

            try
            {
                using (XmlReader xmlReader = XmlReader.Create(file.FullName))
                {
                    XDocument doc = XDocument.Load(xmlReader, LoadOptions.PreserveWhitespace);
                    Guid identifier = new Guid(doc.Element("QuestionForm").Attribute("id").Value);

                    // A mismatched id throws ArgumentException, which is not an
                    // ArgumentNullException, so the general catch below replaces it with the
                    // generic ArgumentException for stream.
                    if (identifier != this.Id)
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ExceptionResource.QuestionFormIdentifiersDontMatch, identifier.ToString()));
                    }

                    Version version = new Version(doc.Element("QuestionForm").Attribute("version").Value);

                    // Backups from the same or an older version are accepted and a newer one is
                    // rejected. Example: a form at 1.2 with a backup at 1.3 fails; a backup at 1.1
                    // or 1.2 passes.
                    if (version.CompareTo(this.Version) > 0)
                    {
                        throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ExceptionResource.QuestionFormVersionTooYoung, this.Version.ToString(), version.ToString()));
                    }

                    // For each question of the form, collects the stored entries whose chapterId,
                    // sectionId, lang and questionId equal its path exactly, with case taken into
                    // account.
                    foreach (Chapter chapter in this.Chapters)
                    {
                        foreach (Section section in chapter.Sections)
                        {
                            foreach (RegionInfo region in section.Questions.Keys)
                            {
                                foreach (Question question in section.Questions[region])
                                {
                                    var values = from value in doc.Descendants("QuestionFormValue")
                                        where
                                            value.Attribute("chapterId").Value == chapter.Id
                                            && value.Attribute("sectionId").Value == section.Id
                                            && value.Attribute("lang").Value == region.TwoLetterISORegionName
                                            && value.Attribute("questionId").Value == question.Id
                                        select
                                            new
                                            {
                                                ValueId = value.Attribute("valueId").Value,
                                                ValueObj = value.Value
                                            };

                                    IList<QuestionValue> questionValues = new List<QuestionValue>();

                                    // ToList runs the query once, before any value is decoded.
                                    foreach (var val in values.ToList())
                                    {
                                        // The value type comes from the question now in the form,
                                        // not from the backup, so each stored object is wrapped
                                        // with the question's current ValueType.
                                        Type questionValue = question.ValueType;
                                        Type[] generic = new Type[] { questionValue };

                                        Type questionValueType = typeof(QuestionValue<>);
                                        Type questionValueContructed = questionValueType.MakeGenericType(generic);

                                        // Decoding mirrors Load: UTF-8 bytes, then XmlSerializer
                                        // back to a byte array, then BinaryFormatter through
                                        // QuestionValueBinder.
                                        byte[] decodeInit = StringToUTF8ByteArray(val.ValueObj);
                                        using (MemoryStream msEncode = new MemoryStream(decodeInit))
                                        {
                                            /* Decoding to construct Value property */
                                            XmlSerializer deSerializerEncode = new XmlSerializer(typeof(byte[]));
                                            byte[] decodeTemp = deSerializerEncode.Deserialize(msEncode) as byte[];

                                            using (MemoryStream msDecode = new MemoryStream(decodeTemp))
                                            {
                                                BinaryFormatter bfDecode = new BinaryFormatter { Binder = new QuestionValueBinder() };

                                                object deserializedObject = bfDecode.Deserialize(msDecode);

                                                // The decoded object is wrapped in QuestionValue<T>
                                                // with the stored valueId.
                                                QuestionValue qQuestionValue = Activator.CreateInstance(questionValueContructed, val.ValueId, deserializedObject) as QuestionValue;

                                                questionValues.Add(qQuestionValue);
                                            }
                                        }
                                    }

                                    // The question is looked up again through the indexers from
                                    // its ids and region; SetAsActive is called even with an empty
                                    // list, keeping the cleared state for questions with no stored
                                    // entries.
                                    this[chapter.Id][section.Id][region][question.Id].SetAsActive(questionValues);
                                }
                            }
                        }
                    }

                    // Second pass over all stored entries to report those that no longer fit the
                    // form; an unknown lang value makes the RegionInfo constructor throw and fails
                    // the restore.
                    var xValues = from value in doc.Descendants("QuestionFormValue")
                        select new Tuple<string, string, RegionInfo, string, string>(
                            value.Attribute("chapterId").Value,
                            value.Attribute("sectionId").Value,
                            new RegionInfo(value.Attribute("lang").Value),
                            value.Attribute("questionId").Value,
                            value.Attribute("valueId").Value);

                    foreach (var xValue in xValues)
                    {
                        // The || chain stops at the first lookup that yields null, so a deeper
                        // indexer is only used on a non-null parent; any null level means the
                        // stored value has no question to land on.
                        if (this[xValue.Item1] == null
                            || this[xValue.Item1][xValue.Item2] == null
                            || this[xValue.Item1][xValue.Item2][xValue.Item3] == null
                            || this[xValue.Item1][xValue.Item2][xValue.Item3][xValue.Item4] == null)
                        {
                            // The event carries the backup's id and version plus the entry's
                            // chapter, section, question and value ids; the region is not passed.
                            MissingQuestionFormEventArgs e = new MissingQuestionFormEventArgs(identifier, version, xValue.Item1, xValue.Item2, xValue.Item4, xValue.Item5);
                            this.OnUnhandledMissingQuestions(e);
                        }
                    }
                }
            }
            catch (ArgumentNullException)
            {
            }
            catch
            {
                // An ArgumentNullException from inside the block is caught just above and ends the
                // restore without error, keeping whatever values were set up to that point; every
                // other failure becomes this ArgumentException.
                throw new ArgumentException(ExceptionResource.ErrorMessageArgumentGeneral, "stream");
            }
            finally
            {
                // Refresh updates the cached Exists before deciding whether to delete the
                // temporary file.
                file.Refresh();
                if (file.Exists)
                {
                    file.Delete();
                }
            }

            // Results are applied to this instance; the return value is null in every case.
            return null;
        }

        /// <summary>
        /// Restores the question form.
        /// </summary>
        /// <param name="file">A question form backup.</param>
        /// <returns>Always null.</returns>
        [Obsolete("Prefer using the method Restore(byte[])")]
        public QuestionForm Restore(FileSystemInfo file)
        {
            if (file == null)
            {
                // The backup file is required; a null argument is rejected before any work.
                throw new ArgumentNullException("file");
            }

            // Refresh makes Exists reflect the file's current state.
            file.Refresh();

            if (file.Exists == false)
            {
                throw new FileNotFoundException();
            }

            // As in the byte-array overload, values are cleared before the backup is validated.
            this.Reset();

            try
            {
                // Same reading, checks and matching as Restore(byte[]), but read straight from the
                // given file, which is left in place.
                XDocument doc = XDocument.Load(XmlReader.Create(file.FullName), LoadOptions.PreserveWhitespace);

                Guid identifier = new Guid(doc.Element("QuestionForm").Attribute("id").Value);

                // A mismatched id is turned into the general ArgumentException for file by the
                // catch below.
                if (identifier != this.Id)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ExceptionResource.QuestionFormIdentifiersDontMatch, identifier.ToString()));
                }

                Version version = new Version(doc.Element("QuestionForm").Attribute("version").Value);

                // Same rule as the other overload: only a backup version greater than the form's
                // is refused.
                if (version.CompareTo(this.Version) > 0)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ExceptionResource.QuestionFormVersionTooYoung, this.Version.ToString(), version.ToString()));
                }

                foreach (Chapter chapter in this.Chapters)
                {
                    foreach (Section section in chapter.Sections)
                    {
                        foreach (RegionInfo region in section.Questions.Keys)
                        {
                            foreach (Question question in section.Questions[region])
                            {
                                var values = from value in doc.Descendants("QuestionFormValue")
                                         where
                                             value.Attribute("chapterId").Value == chapter.Id
                                             && value.Attribute("sectionId").Value == section.Id
                                             && value.Attribute("lang").Value == region.TwoLetterISORegionName
                                             && value.Attribute("questionId").Value == question.Id
                                         select
                                             new
                                             {
                                                 ValueId = value.Attribute("valueId").Value,
                                                 ValueObj = value.Value
                                             };

                                IList<QuestionValue> questionValues = new List<QuestionValue>();

                                foreach (var value in values.ToList())
                                {
                                    Type questionValue = question.ValueType;
                                    Type[] generic = new Type[] { questionValue };

                                    Type questionValueType = typeof(QuestionValue<>);
                                    Type questionValueContructed = questionValueType.MakeGenericType(generic);

                                    byte[] decodeInit = StringToUTF8ByteArray(value.ValueObj);
                                    using (MemoryStream msEncode = new MemoryStream(decodeInit))
                                    {
                                        /* Decoding to construct Value property */
                                        XmlSerializer deSerializerEncode = new XmlSerializer(typeof(byte[]));
                                        byte[] decodeTemp = deSerializerEncode.Deserialize(msEncode) as byte[];

                                        using (MemoryStream msDecode = new MemoryStream(decodeTemp))
                                        {
                                            BinaryFormatter bfDecode = new BinaryFormatter { Binder = new QuestionValueBinder() };

                                            object deserializedObject = bfDecode.Deserialize(msDecode);

                                            QuestionValue qQuestionValue = Activator.CreateInstance(questionValueContructed, value.ValueId, deserializedObject) as QuestionValue;

                                            questionValues.Add(qQuestionValue);
                                        }
                                    }
                                }

                                // Each question receives its matched values, or an empty list when
                                // none were stored.
                                this[chapter.Id][section.Id][region][question.Id].SetAsActive(questionValues);
                            }
                        }
                    }
                }

                var xValues = from value in doc.Descendants("QuestionFormValue")
                             select new Tuple<string, string, RegionInfo, string, string>(
                                 value.Attribute("chapterId").Value,
                                 value.Attribute("sectionId").Value,
                                 new RegionInfo(value.Attribute("lang").Value),
                                 value.Attribute("questionId").Value,
                                 value.Attribute("valueId").Value);

                foreach (var value in xValues)
                {
                    // Any level resolving to null marks the entry as missing and raises
                    // UnhandledMissingQuestions.
                    if (this[value.Item1] == null
                        || this[value.Item1][value.Item2] == null
                        || this[value.Item1][value.Item2][value.Item3] == null
                        || this[value.Item1][value.Item2][value.Item3][value.Item4] == null)
                    {
                        MissingQuestionFormEventArgs e = new MissingQuestionFormEventArgs(identifier, version, value.Item1, value.Item2, value.Item4, value.Item5);
                        this.OnUnhandledMissingQuestions(e);
                    }
                }
            }
            catch (ArgumentNullException)
            {
            }
            catch
            {
                // An ArgumentNullException from the body ends the restore silently; everything
                // else becomes this ArgumentException.
                throw new ArgumentException(ExceptionResource.ErrorMessageArgumentGeneral, "file");
            }

            // The return value is null in every case.
            return null;
        }

        /// <summary>
        /// Gets the single question for the given region.
        /// </summary>
        /// <typeparam name="T">The type of value.</typeparam>
        /// <param name="regionInfo">The region.</param>
        /// <param name="questionId">The question identifier.</param>
        /// <returns>
        /// The question valid for the given parameter.
        /// </returns>
        public Question<T> SingleQuestion<T>(RegionInfo regionInfo, string questionId)
        {
            // The as cast gives null when the found question is not a Question<T>, as well as when
            // none is found.
            return this.SingleQuestion(regionInfo, questionId) as Question<T>;
        }

        /// <summary>
        /// Gets the single question using the default CurrentRegion.
        /// </summary>
        /// <typeparam name="T">The type of value.</typeparam>
        /// <param name="questionId">The question identifier.</param>
        /// <returns>
        /// The question valid for the given parameter.
        /// </returns>
        public Question<T> SingleQuestion<T>(string questionId)
        {
            // Same cast as the region overload, with the region taken from
            // RegionInfo.CurrentRegion.
            return this.SingleQuestion(questionId) as Question<T>;
        }

        /// <summary>
        /// Gets the single question for the given region.
        /// </summary>
        /// <param name="regionInfo">The region.</param>
        /// <param name="questionId">The question identifier.</param>
        /// <returns>
        /// The question valid for the given parameter.
        /// </returns>
        public Question SingleQuestion(RegionInfo regionInfo, string questionId)
        {
            Question singleQuestion = null;

            // Searches every chapter, section and region; region names and question ids are
            // compared exactly.
            var query = from chapter in this.Chapters
                from section in chapter.Sections
                from region in section.Questions.Keys
                from question in section.Questions[region]
                where region.TwoLetterISORegionName == regionInfo.TwoLetterISORegionName
                      && question.Id == questionId
                select question;

            // Count() re-runs the whole query each time it is called. No match returns null; more
            // than one match for that region, across chapters or sections, throws
            // InvalidOperationException.
            if (query.Count() == 0)
            {
                singleQuestion = null;
            }
            else if (query.Count() == 1)
            {
                singleQuestion = query.First();
            }
            else if (query.Count() > 1)
            {
                throw new InvalidOperationException();
            }

            return singleQuestion;
        }

        /// <summary>
        /// Gets the single question using the default CurrentRegion.
        /// </summary>
        /// <param name="questionId">The question identifier.</param>
        /// <returns>
        /// The question valid for the given parameter.
        /// </returns>
        public Question SingleQuestion(string questionId)
        {
            // The result depends on the region reported by RegionInfo.CurrentRegion at the time of
            // the call.
            return this.SingleQuestion(RegionInfo.CurrentRegion, questionId);
        }

        /// <summary>
        /// Inserts the specified chapter in the question form.
        /// </summary>
        /// <param name="index">The index to insert.</param>
        /// <param name="chapter">The chapter.</param>
        /// <exception cref="System.ArgumentNullException">The argument <paramref name="chapter"/> is null.</exception>
        /// <exception cref="System.ArgumentException">The exception <paramref name="chapter"/> already exists.</exception>
        public void Insert(int index, Chapter chapter)
        {
            if (chapter == null)
            {
                // A null chapter is rejected before the duplicate check would dereference it.
                throw new ArgumentNullException("chapter");
            }

            // Ids are compared with exact, case-sensitive equality, matching the indexer, so ids
            // that differ only in case are both accepted.
            if (chapters.Where(chapt => chapt.Id == chapter.Id).Count() > 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ExceptionResource.ChapterAlreadyExists, chapter.Id));
            }

            // Any out-of-range index, including the -1 Load passes, appends instead of failing.
            // Example: with 3 chapters, index 7 or -1 becomes 3.
            if (index < 0 || index > this.Chapters.Count)
            {
                index = this.Chapters.Count;
            }

            // Handlers are attached only after a successful insert, so when an override of
            // InsertChapter returns false the chapter is left unsubscribed.
            bool succeeded = this.InsertChapter(index, chapter);

            if (succeeded == true)
            {
                chapter.PropertyChanged += this.chapter_PropertyChanged;
                chapter.SelectedValuesChanged += this.chapter_SelectedValuesChanged;
            }
        }

        /// <summary>
        /// Forwards a chapter's selection change with this form as sender and fresh EventArgs, so
        /// listeners are not told which chapter changed.
        /// </summary>
        private void chapter_SelectedValuesChanged(object sender, EventArgs e)
        {
            EventHandler handler = this.SelectedValuesChanged;

            if (handler != null)
            {
                handler(this, new EventArgs());
            }
        }

        /// <summary>
        /// Moves a chapter from the old index the the new index.
        /// </summary>
        /// <param name="oldIndex">The old index.</param>
        /// <param name="newIndex">The new index.</param>
        public void Move(int oldIndex, int newIndex)
        {
            // No range check here; invalid indices are left to MoveChapter and
            // ObservableCollection.Move.
            this.MoveChapter(oldIndex, newIndex);
        }

        /// <summary>
        /// Removes the specified chapter from the question form.
        /// </summary>
        /// <param name="chapter">The chapter.</param>
        /// <returns>True in case of success otherwise false.</returns>
        /// <exception cref="System.ArgumentNullException">The argument <paramref name="chapter"/> is null.</exception>
        public bool Remove(Chapter chapter)
        {
            if (chapter == null)
            {
                throw new ArgumentNullException("chapter");
            }

            // IndexOf relies on Chapter's equality to find the chapter.
            int index = this.chapters.IndexOf(chapter);

            if (index >= 0)
            {
                // Handlers are detached only when RemoveChapter reports success, mirroring Insert.
                bool succeeded = this.RemoveChapter(index);

                if (succeeded == true)
                {
                    chapter.PropertyChanged -= this.chapter_PropertyChanged;
                    chapter.SelectedValuesChanged -= this.chapter_SelectedValuesChanged;
                }

                return succeeded;
            }

            // A chapter not in this form returns false rather than throwing.
            return false;
        }

        /// <summary>
        /// Resets all the questions forms selected values.
        /// </summary>
        public void Reset()
        {
            // Gives every question an empty active list; both Restore overloads rely on this as
            // their starting state.
            foreach (Chapter chapter in this.Chapters)
            {
                foreach (Section section in chapter.Sections)
                {
                    foreach (RegionInfo key in section.Questions.Keys)
                    {
                        foreach (Question question in section.Questions[key])
                        {
                            question.SetAsActive(new List<QuestionValue>());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Removes the at index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>True in case of success otherwise false.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">The argument <paramref name="index"/> is out of range.</exception>
        protected virtual bool RemoveChapter(int index)
        {
            // Valid indices are 0 to Count - 1.
            if (index < 0 || index >= this.chapters.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            this.chapters.RemoveAt(index);
            return true;
        }

        /// <summary>
        /// Inserts the specified chapter index.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="chapter">The chapter.</param>
        /// <returns>True in case of success otherwise false.</returns>
        /// <exception cref="System.ArgumentNullException">The argument <paramref name="chapter"/> is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">The argument <paramref name="index"/> is out of range.</exception>
        protected virtual bool InsertChapter(int index, Chapter chapter)
        {
            if (chapter == null)
            {
                throw new ArgumentNullException("chapter");
            }

            // Unlike Insert, this rejects an out-of-range index; Count itself is valid and means
            // append.
            if (index < 0 || index > this.Chapters.Count)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            this.chapters.Insert(index, chapter);
            return true;
        }

        /// <summary>
        /// Moves from old index to the new index.
        /// </summary>
        /// <param name="oldIndex">The old index.</param>
        /// <param name="newIndex">The new index.</param>
        /// <returns>True in case of success otherwise false.</returns>
        protected virtual bool MoveChapter(int oldIndex, int newIndex)
        {
            // Always reports success; ObservableCollection.Move throws for indices outside 0 to
            // Count - 1.
            this.chapters.Move(oldIndex, newIndex);
            return true;
        }

        private void chapter_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raises a chapter's PropertyChanged with the same property name but this form as
            // sender, so the arguments do not say which chapter changed.
            this.OnPropertyChanged(new PropertyChangedEventArgs(e.PropertyName));
        }

        /// <summary>
        /// Chapters, indicated by the given id.
        /// </summary>
        /// <param name="chapterId">
        /// The chapter id.
        /// </param>
        /// <returns>
        /// The <see cref="Chapter"/>.
        /// </returns>
        public Chapter this[string chapterId]
        {
            get
            {
                // Guards against a null chapters list, then searches linearly with case-sensitive
                // comparison, returning the first chapter with the id or null.
                if (this.chapters != null)
                {
                    foreach (Chapter chapter in this.chapters)
                    {
                        if (chapter.Id == chapterId)
                        {
                            return chapter;
                        }
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Event raised whenever a restored value refers to a question missing from the question form.
        /// </summary>
        public event EventHandler<MissingQuestionFormEventArgs> UnhandledMissingQuestions;

        /// <summary>
        /// Occurs when an unhandled missing question occurs.
        /// </summary>
        /// <param name="e">The arguments.</param>
        /// <exception cref="System.ArgumentNullException">The argument <paramref name="e"/> is null.</exception>
        protected void OnUnhandledMissingQuestions(MissingQuestionFormEventArgs e)
        {
            if (e == null)
            {
                // The guard makes the method usable only with real event data.
                throw new ArgumentNullException("e");
            }

            // Copied to a local so the handler list cannot turn null between the check and the
            // call.
            EventHandler<MissingQuestionFormEventArgs> handler = this.UnhandledMissingQuestions;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Occurs when the value of any property defined in this class has changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Occurs when the value of any property defined in this class has changed.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        /// <exception cref="System.ArgumentNullException">The argument <paramref name="e"/> is null.</exception>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (e == null)
            {
                throw new ArgumentNullException("e");
            }

            // Copied to a local so the handler list cannot turn null between the check and the
            // call.
            PropertyChangedEventHandler handler = this.PropertyChanged;

            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Gets the content of this resolver, the question form itself.
        /// </summary>
        public object Content
        {
            get
            {
                // The resolver's content is the form itself.
                return this;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this resolver is a leaf; always false.
        /// </summary>
        public bool IsLeaf
        {
            get
            {
                // Never a leaf: resolution always continues into a chapter.
                return false;
            }
        }

        /// <summary>
        /// Resolves the specified data reference.
        /// </summary>
        /// <param name="path">The data reference.</param>
        /// <param name="culture">The culture.</param>
        /// <returns>The resolver for the referenced element.</returns>
        public IDataReferenceResolver Resolve(DataReference path, CultureInfo culture)
        {
            if (path == null)
            {
                // Both the path and the culture are required even though this level only reads the
                // path.
                throw new ArgumentNullException("path");
            }

            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            // The path's current segment is taken as a chapter id.
            string current = path.Current;

            if (this[current] != null)
            {
                // Consume is called on the shared path before the chapter's Resolve receives it.
                path.Consume();
                return this[current].Resolve(path, culture);
            }

            // A segment that names no chapter throws UndefinedReferenceException.
            throw new UndefinedReferenceException();
        }

        /// <summary>
        /// Returns whether or not the specified object is equal to this object.
        /// </summary>
        /// <param name="other">Object to compare against.</param>
        /// <returns>True if equal, otherwise false.</returns>
        public bool Equals(QuestionForm other)
        {
            // A null argument returns false rather than throwing.
            if (object.Equals(other, null))
            {
                return false;
            }

            // Equality depends only on Id and Version, not on chapters or selected values;
            // Version's == compares components.
            return this.Id == other.Id && this.Version == other.Version;
        }

        /// <summary>
        /// Sets the <see cref="System.Runtime.Serialization.SerializationInfo"/> with the data of the question form.
        /// </summary>
        /// <param name="info">The <see cref="System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data.</param>
        /// <param name="context">The <see cref="System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        /// <exception cref="System.ArgumentNullException">The argument <paramref name="info"/> is null.</exception>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            // Keys and types must match those read by the deserialization constructor.
            info.AddValue("QuestionForm.Id", this.id, typeof(Guid));
            info.AddValue("QuestionForm.Version", this.version, typeof(Version));
            info.AddValue("QuestionForm.Chapters", this.chapters, typeof(System.Collections.ObjectModel.ObservableCollection<Chapter>));
        }

        /// <summary>
        /// Deserialization callback event
        /// </summary>
        /// <param name="sender">Callback object</param>
        public void OnDeserialization(object sender)
        {
            // Restores the CollectionChanged forwarding that the deserialization constructor
            // leaves out.
            this.chapters.CollectionChanged += this.chapters_CollectionChanged;
        }
    }
}
