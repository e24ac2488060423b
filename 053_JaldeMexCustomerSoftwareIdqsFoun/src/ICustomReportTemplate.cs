using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Interface for custom template.
    /// </summary>
    public interface ICustomReportTemplate : IReportTemplate
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        new IMutableGlobalObject<string> Name { get; set; }

        /// <summary>
        /// Adds the specified report element.
        /// </summary>
        /// <param name="reportElement">The report element.</param>
        /// <returns>Template item created from report element.</returns>
        ITemplateItem Add(IReportElement reportElement);

        /// <summary>
        /// Removes the specified template item.
        /// </summary>
        /// <param name="templateItem">The template item.</param>
        void Remove(ITemplateItem templateItem);

        /// <summary>
        /// Changes the index of the template item.
        /// </summary>
        /// <param name="itemIndex">Index of the item.</param>
        /// <param name="templateItem">The template item.</param>
        void ChangeTemplateItemOrder(int itemIndex, ITemplateItem templateItem);
    }
}
