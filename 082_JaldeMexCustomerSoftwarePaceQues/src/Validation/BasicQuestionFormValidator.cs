using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using System;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Validation
{

    /// <summary>
    /// Basic implementation of a question form validator.
    /// </summary>
    public class BasicQuestionFormValidator : IQuestionFormValidator
    {

        #region IQuestionFormValidator Members

        /// <summary>
        /// Gets the question form observed by a given validator.
        /// </summary>
        public QuestionForm ObservedQuestionForm
        {
            get;
            private set;
        }


        /// <summary>
        /// Retrieves the most recent error that happened during the last
        /// validation cycle.
        /// </summary>
        public IGlobalObject<string> LastError { get { return lastError; } }


        /// <summary>
        /// Initializes a new instance of the BasicQuestionFormValidator class.
        /// </summary>
        /// <param name="questionForm">
        /// Question form that the validator observes
        /// </param>
        public BasicQuestionFormValidator(QuestionForm questionForm)
        {
            if (questionForm == null)
            {
                throw new ArgumentNullException("questionForm");
            }
            ObservedQuestionForm = questionForm;
            resources = new ResourceBasedStrings(Properties.Resource.ResourceManager);
        }


        /// <summary>
        /// Determines whether a given question form is valid in a given culture.
        /// </summary>
        /// <param name="region">Region which should be checked</param>
        /// <returns>
        /// true if a given question form is valid in a given culture;
        /// otherwise, false;
        /// </returns>
        public bool IsValid(RegionInfo region)
        {
            if (region == null)
            {
                throw new ArgumentNullException("region");
            }

            // IsValid is true only when IsComplete returns exactly 1.0; a missing region
            // collection gives -1.0 and any gap gives a fraction below one, so both count as
            // invalid.
            float completness = IsComplete(region);
            // Equals boxes both floats and compares them exactly, so the result is true only for
            // exactly 1.0.
            return Equals(completness, 1.0f);
        }


        /// <summary>
        /// Determines a degree of completeness of a given question for a given region.
        /// </summary>
        /// <param name="region">Region which should be checked</param>
        /// <returns>Degree of completeness</returns>
        public float IsComplete(RegionInfo region)
        {
            if (region == null)
            {
                throw new ArgumentNullException("region");
            }

            // Each Person question adds 9 to the required count and each Company question adds 6,
            // so one contact weighs as much as nine plain questions in the ratio.
            int requiredQuestionsCount = 0;
            int completedRequiredQuestionsCount = 0;

            //We assume that the form is complete since no requiredQuestionsCount
            //are found.
            lastError = resources["NoError"];


            //Look for all questions in a given region, so we can accommodate
            //for region-specific questions
            foreach (Chapter chapter in this.ObservedQuestionForm.Chapters)
            {
                // Hidden chapters, hidden sections and hidden questions are skipped entirely and
                // add nothing to either count.
                if (chapter.IsVisible)
                {
                    foreach (Section section in chapter.Sections)
                    {
                        if (section.IsVisible)
                        {
                            // A visible section with no collection for the region ends the whole
                            // check at once with -1.0, even if earlier sections were already
                            // counted.
                            if (section.Questions.ContainsKey(region))
                            {
                                foreach (Question question in section.Questions[region])
                                {
                                    if (question.IsVisible && question.IsRequired)
                                    {
                                        if (Equals(question.ValueType, typeof(Person)))
                                        {
                                            // Nine fields are counted: name, first name, work
                                            // phone, mobile phone, work email, and street,
                                            // locality, zip code and country of the work address.
                                            // With only a name and a work phone filled in, 2 of 9
                                            // count as complete.
                                            requiredQuestionsCount += 9;

                                            // Only the first selected value is examined. If there
                                            // is no value, or it is not a Person, all nine fields
                                            // stay counted as missing.
                                            if (question.SelectedValues.Count > 0)
                                            {
                                                Person person = question.SelectedValues[0].Value as Person;
                                                if (person != null)
                                                {
                                                    if (!string.IsNullOrEmpty(person.Name))
                                                    {
                                                        completedRequiredQuestionsCount++;
                                                    }

                                                    if (!string.IsNullOrEmpty(person.FirstName))
                                                    {
                                                        completedRequiredQuestionsCount++;
                                                    }

                                                    if (person.PhoneCollection.ContainsKey("WORK")
                                                        && !string.IsNullOrEmpty(person.PhoneCollection["WORK"].Number))
                                                    {
                                                        completedRequiredQuestionsCount++;
                                                    }

                                                    if (person.PhoneCollection.ContainsKey("MOBILE")
                                                        && !string.IsNullOrEmpty(person.PhoneCollection["MOBILE"].Number))
                                                    {
                                                        completedRequiredQuestionsCount++;
                                                    }

                                                    if (person.EmailCollection.ContainsKey("WORK")
                                                        && !string.IsNullOrEmpty(person.EmailCollection["WORK"].EmailAddress))
                                                    {
                                                        completedRequiredQuestionsCount++;
                                                    }

                                                    // Without a WORK address all four address fields
                                                    // count as missing. The key lookup is repeated for
                                                    // each field.
                                                    if (person.AddressCollection.ContainsKey("WORK"))
                                                    {
                                                        if (!string.IsNullOrEmpty(person.AddressCollection["WORK"].Street))
                                                        {
                                                            completedRequiredQuestionsCount++;
                                                        }

                                                        if (!string.IsNullOrEmpty(person.AddressCollection["WORK"].Locality))
                                                        {
                                                            completedRequiredQuestionsCount++;
                                                        }

                                                        if (!string.IsNullOrEmpty(person.AddressCollection["WORK"].ZipCode))
                                                        {
                                                            completedRequiredQuestionsCount++;
                                                        }


                                                        if (!string.IsNullOrEmpty(person.AddressCollection["WORK"].Country))
                                                        {
                                                            completedRequiredQuestionsCount++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (Equals(question.ValueType, typeof(Company)))
                                        {
                                            // Six fields are counted: name, work phone, and
                                            // street, locality, zip code and country of the work
                                            // address. There is no email or mobile phone, unlike
                                            // Person.
                                            requiredQuestionsCount += 6;

                                            if (question.SelectedValues.Count > 0)
                                            {
                                                Company company = question.SelectedValues[0].Value as Company;
                                                if (company != null)
                                                {
                                                    if (!string.IsNullOrEmpty(company.Name))
                                                    {
                                                        completedRequiredQuestionsCount++;
                                                    }

                                                    if (company.PhoneCollection.ContainsKey("WORK")
                                                        && !string.IsNullOrEmpty(company.PhoneCollection["WORK"].Number))
                                                    {
                                                        completedRequiredQuestionsCount++;
                                                    }

                                                    if (company.AddressCollection.ContainsKey("WORK"))
                                                    {
                                                        if (!string.IsNullOrEmpty(company.AddressCollection["WORK"].Street))
                                                        {
                                                            completedRequiredQuestionsCount++;
                                                        }

                                                        if (!string.IsNullOrEmpty(company.AddressCollection["WORK"].Locality))
                                                        {
                                                            completedRequiredQuestionsCount++;
                                                        }

                                                        if (!string.IsNullOrEmpty(company.AddressCollection["WORK"].ZipCode))
                                                        {
                                                            completedRequiredQuestionsCount++;
                                                        }


                                                        if (!string.IsNullOrEmpty(company.AddressCollection["WORK"].Country))
                                                        {
                                                            completedRequiredQuestionsCount++;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else //basic handling
                                        {
                                            string type = question.ValueType.FullName;

                                            // Any other value type counts as one required
                                            // question. A default value counts as answered even if
                                            // nothing has been selected.
                                            requiredQuestionsCount++;

                                            if (question.SelectedValues.Count > 0 || question.DefaultValues.Count > 0)
                                            {
                                                completedRequiredQuestionsCount++;
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                object[] arguments = new object[] { region.DisplayName };
                                // The error names the region's display name. The caller can tell
                                // this case apart from a partial form by the negative return
                                // value.
                                lastError = new FormattedString(resources["ErrorNoQuestionsCollectionForGivenCulture"], arguments);

                                return -1.0f;
                            }
                        }
                    }
                }
            }

            //If there are not required questions, the form is always complete
            if (requiredQuestionsCount == 0)
            {

                return 1.0f;
            }

            if (completedRequiredQuestionsCount != requiredQuestionsCount)
            {
                // The message carries the number of missing fields, where each Person or Company
                // field counts on its own. For example, 15 required and 11 answered reports 4.
                object[] arguments = new object[] { requiredQuestionsCount - completedRequiredQuestionsCount };
                lastError = new FormattedString(resources["ErrorMissingRequiredQuestions"], arguments);

            }

            // Example: 11 of 15 gives about 0.733. The result is never above 1 because each field
            // adds to the answered count at most once.
            return (float)completedRequiredQuestionsCount / (float)requiredQuestionsCount;
        }

        #endregion


        IGlobalObject<string> lastError;

        ResourceBasedStrings resources;
    }
}
