using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Properties;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms
{
    /// <summary>
    /// Unremovable collection of questions
    /// </summary>
    [Serializable]
    public class UnremovableQuestionCollection : QuestionCollection
    {
        /// <summary>
        /// This holds the questions present at construction. Only these are protected, and
        /// questions added later can be removed normally.
        /// </summary>
        IList<Question> questions;

        /// <summary>
        /// Creates a new instance of UnremovableQuestionCollection class.
        /// </summary>
        /// <param name="collection">A collection of question forms</param>
        public UnremovableQuestionCollection(QuestionCollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            this.questions = new List<Question>();
            foreach (Question question in collection)
            {
                this.questions.Add(question);
                // The copy is kept by reference, so a question here is the same object as in the
                // source collection.
                base.Add(question);
            }
        }

        /// <summary>
        /// Removes the question at the specified index of the System.Collections.ObjectModel.ObservableCollection`1.
        /// </summary>
        /// <param name="index">The zero-based index of the element to remove.</param>
        protected override void RemoveItem(int index)
        {
            Question question = this.Items[index];
            // Membership is checked by reference or by Question equality, not by id.
            if (questions.Contains(question) == true)
            {
                // Removing a protected question throws, while chapters and sections return false
                // in the same case, so callers must expect an exception here.
                throw new NotSupportedException();
            }

            //else
            base.RemoveItem(index);
        }

        /// <summary>
        /// Removes all elements from the System.Collections.ObjectModel.ObservableCollection`1.
        /// </summary>
        protected override void ClearItems()
        {
            // The items are copied first because Remove changes Items during the loop.
            IList<Question> removableQuestions = new List<Question>(this.Items);
            foreach (Question question in removableQuestions)
            {
                // Clear keeps the protected questions and removes only the others, so the
                // collection is never empty after Clear if it started with protected questions.
                if (questions.Contains(question) == false)
                {
                    //remove all removable questions
                    this.Remove(question);
                }
            }
        }
    }
}
