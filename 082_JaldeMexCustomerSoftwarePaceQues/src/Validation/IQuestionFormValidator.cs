using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using System.Globalization;

namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Validation
{

    /// <summary>
    /// Represents a custom question form validator.
    /// </summary>
    public interface IQuestionFormValidator
    {

        /// <summary>
        /// Gets the question form observed by a given validator.
        /// </summary>
        QuestionForm ObservedQuestionForm { get; }

        /// <summary>
        /// Determines whether a given question form is valid in a given culture.
        /// </summary>
        /// <param name="region">Region which should be checked</param>
        /// <returns>
        /// true if a given question form is valid in a given culture;
        /// otherwise, false;
        /// </returns>
        bool IsValid(RegionInfo region);


        /// <summary>
        /// Determines a degree of completeness of a given question for a given region.
        /// </summary>
        /// <param name="region">Region which should be checked</param>
        /// <returns>Degree of completeness</returns>
        float IsComplete(RegionInfo region);


        /// <summary>
        /// Retrieves the most recent error that happened during the last
        /// validation cycle.
        /// </summary>
        IGlobalObject<string> LastError { get; }
    }
}
