using System;
using System.Collections.Generic;
using System.Text;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// Defines a Software list.
    /// </summary>
    public class SoftwareList
    {
        /// <summary>
        /// The list is created once and never replaced, so the null check in ToString never fires.
        /// </summary>
        private readonly IList<ApplicationDescription> applications = new List<ApplicationDescription>();

        /// <summary>
        /// Gets applications.
        /// </summary>
        public IList<ApplicationDescription> Applications
        {
            get
            {
                return this.applications;
            }
        }


        /// <summary>
        /// Override ToString method
        /// </summary>
        /// <returns>String equivalent of the current object configuration.</returns>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder();
            if (this.applications != null)
            {
                foreach (ApplicationDescription application in this.applications)
                {
                    if (application != null)
                    {
                        // Nulls are skipped, so the printed line count may be lower than
                        // Applications.Count.
                        text.AppendLine(application.ToString());
                    }
                }
            }

            return text.ToString();
        }
    }
}
