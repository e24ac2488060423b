using System;
using System.Globalization;
using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// This class represents a table Aspose.
    /// </summary>
    internal class TableVisitor : DocumentVisitor
    {
        #region Fields
        private string var;
        private int index;
        private char delimiter;
        #endregion



        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="TableVisitor"/> class.
        /// </summary>
        /// <param name="var">The variable.</param>
        /// <param name="index">The index.</param>
        /// <param name="delimiter">The data delimiter.</param>
        public TableVisitor(string var, int index, char delimiter)
        {
            this.var = var;
            this.index = index;
            this.delimiter = delimiter;
        }
        #endregion



        #region Methods
        /// <summary>
        /// Called when visiting a <see cref="T:Aspose.Words.Run"/> node has began.
        /// </summary>
        /// <param name="run">The <see cref="T:Aspose.Words.Run"/> node. This node is not processed yet.</param>
        /// <exception cref="ArgumentNullException">If the parameter is a null object.</exception>
        /// <returns>The <see cref="T:Aspose.Words.VisitorAction"/> value that will determine what the visitor does next.</returns>
        public override VisitorAction VisitRun(Run run)
        {
            if (run == null)
            {
                throw new ArgumentNullException("run");
            }

            // For example, with delimiter '.', var "i" and index 0, ".i." becomes ".0."; the
            // escaped-quote form is tried only when the delimited form is absent.
            if (run.Text.Contains(delimiter + var + delimiter))
            {
                run.Text = run.Text.Replace(delimiter + var + delimiter, delimiter + index.ToString(CultureInfo.InvariantCulture) + delimiter);
            }
            else
            {
                if (run.Text.Contains(delimiter + var + "\\\""))
                {
                    run.Text = run.Text.Replace(delimiter + var + "\\\"", delimiter + index.ToString(CultureInfo.InvariantCulture) + "\\\"");
                }
            }
            return base.VisitRun(run);
        }
        #endregion
    }
}
