using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Globalization;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms
{

    /// <summary>
    /// Represents a collection of questions with unique identifiers.
    /// </summary>
    [Serializable]
    public class QuestionCollection : ObservableCollection<Question>
    {

        protected override void InsertItem(int index, Question item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // Ids are compared without regard to case, so "Q1" and "q1" collide. SingleOrDefault
            // would itself throw if the collection already held two matching items.
            Question check = this.SingleOrDefault<Question>(x => string.Equals(x.Id, item.Id, StringComparison.OrdinalIgnoreCase));
            if (check != null)
            {
                // The message names the existing question's id, which may differ in case from the
                // new one.
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ExceptionResource.QuestionAlreadyExists, check.Id));
            }

            base.InsertItem(index, item);
        }


        protected override void SetItem(int index, Question item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // The check covers every item except the one at index, so replacing a question
            // with one that has the same id is allowed.
            Question check = this.Where((x, i) => i != index && string.Equals(x.Id, item.Id, StringComparison.OrdinalIgnoreCase)).SingleOrDefault<Question>();
            if (check != null)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, ExceptionResource.QuestionAlreadyExists, check.Id));
            }

            base.SetItem(index, item);
        }

        /// <summary>
        /// Gets a question for a given identifier string.
        /// </summary>
        /// <param name="questionId">Question identifier string</param>
        /// <returns>Question</returns>
        public Question this[string questionId]
        {
            get
            {
                foreach (Question question in this)
                {
                    // Lookup by id here is case-sensitive and exact, while insertion treats ids as
                    // equal regardless of case. A missing id returns null rather than throwing.
                    if (question.Id == questionId)
                    {
                        return question;
                    }
                }

                //else
                return null;
            }
        }
    }
}
