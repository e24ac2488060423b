using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

using Aspose.Words;
using Aspose.Words.Fields;
using Aspose.Words.Tables;
using JaldeMex.CustomerSoftware.IdqsFoundations.DataModelAccessor;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
	/// Provides a way to find IDQS comments in a document.
	/// </summary>
    internal class CommentManager
    {
        #region internal members

        /// <summary>
        /// Initializes a new instance of the CommentManager class.
        /// </summary>
        /// <param name="template">
        /// A <see cref="Document"/> object that represents the template to 
        /// resolve.
        /// </param>
        /// <param name="resolver">
        /// A <see cref="IDataReferenceResolver"/> to find reference if they
        /// are undefined.
        /// </param>
        /// <param name="delimiter">
        /// The delimiter character.
        /// </param>
        public CommentManager(Document template, IDataReferenceResolver resolver, char delimiter)
        {
            if (template == null)
            {
                throw new ArgumentNullException("template");
            }

            if (resolver == null)
            {
                throw new ArgumentNullException("resolver");
            }

            this.asposeTemplate = template;
            this.dataResolver = resolver;
            this.delimiter = delimiter;
            this.headers = new Dictionary<string, SortedList<int, CommentHeader>>();
            this.headersProperties = new Dictionary<Table, IList<HeaderProperty>>();
        }

        /// <summary>
        /// Resolves and replaces IDQS comments. It verifies IF and applies FOR commands.
        /// </summary>
        /// <param name="culture">The culture use to parse data.</param>
        /// <returns>A list of encountered exceptions.</returns>
        public ArrayList Resolve(CultureInfo culture)
        {
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            // The table map is cleared before resolving, so a second call to Resolve does not
            // apply column changes twice.
            this.headersProperties.Clear();

            // headersProperties is used by TableHeaders to find tables which are affected by table header column.
            ArrayList exceptions = this.ResolveRecursive(culture);

            // Column changes run only after all recursive passes have finished. Moving columns
            // earlier would shift the cells that later passes still refer to.
            foreach (Table table in this.headersProperties.Keys)
            {
                try
                {
                    TableHeadersVisitor visitor = new TableHeadersVisitor(table, headersProperties[table]);
                    table.Accept(visitor);
                }
                catch (DocumentGeneratorException exception)
                {
                    // A failure in one table is recorded, and the remaining tables are still
                    // processed.
                    exceptions.Add(exception);
                }
            }

            // remove notes
            BlockNoteVisitor visitorNote = new BlockNoteVisitor();
            // Notes are removed last, so every earlier pass can still see them.
            asposeTemplate.Accept(visitorNote);

            return exceptions;
        }

        #endregion

        #region private

        /// <summary>
        /// Resolve comment. If there are some comments inside comments then recursively call itself.
        /// </summary>
        /// <param name="culture">The culture to use.</param>
        /// <returns>A list of found exceptions.</returns>
        private ArrayList ResolveRecursive(CultureInfo culture)
        {
            // Each pass collects a fresh list of field starts, because the blocks resolved in the
            // previous pass rewrote the document.
            bool moreResolve = false;

            // encountered exceptions
            ArrayList localExceptions = new ArrayList();

            // find all FieldStart, define a comment from it.
            FieldStartsVisitor fieldStartsVisitor = new FieldStartsVisitor();
            this.asposeTemplate.Accept(fieldStartsVisitor);

            // Header comments are grouped per pass; a TABLE comment only uses headers found
            // earlier in the same pass.
            this.headers.Clear();

            for (int i = 0; i < fieldStartsVisitor.Fields.Count; i++)
            {
                try
                {
                    FieldStart fieldStart = fieldStartsVisitor.Fields[i];
                    CommentType commentType = Comment.GetCommentType(fieldStart);

                    Block block = null;

                    // create a IDQS comment, and verify syntax.
                    switch (commentType)
                    {
                        case CommentType.Text:
                            {
                                block = new BlockText(new CommentText(fieldStart));
                                break;
                            }

                        case CommentType.Image:
                            {
                                block = new BlockImage(new CommentImage(fieldStart));
                                break;
                            }

                        case CommentType.Header:
                            {
                                CommentHeader header = new CommentHeader(fieldStart);
                                // Headers are keyed first by table name and then by column index;
                                // the SortedList keeps the headers in ascending column order for
                                // BlockTable.
                                if (this.headers.ContainsKey(header.TableName))
                                {
                                    // Add Header column index to the current table
                                    SortedList<int, CommentHeader> headerList = this.headers[header.TableName];
                                    if (!headerList.ContainsKey(header.ColumnIndex))
                                    {
                                        headerList.Add(header.ColumnIndex, header);
                                    }
                                    else
                                    {
                                        // Two headers with the same table name and column index
                                        // are reported as an error. Only the first one is kept as
                                        // the header, although a block is still created for the
                                        // duplicate.
                                        throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.HeaderIndexDuplicated, header.GetResultAsString()));
                                    }
                                }
                                else
                                {
                                    SortedList<int, CommentHeader> headerList = new SortedList<int, CommentHeader>();
                                    headerList.Add(header.ColumnIndex, header);
                                    this.headers.Add(header.TableName, headerList);
                                }
                                block = new BlockHeader(header);
                                break;
                            }

                        case CommentType.If:
                            {
                                IList<FieldStart> fieldComments = GetComments(
                                        fieldStartsVisitor.Fields,
                                        i,
                                        CommentType.If,
                                        CommentType.EndIf);

                                FieldStart commentElse = CommentElse.GetCommentElse(fieldStartsVisitor.Fields, i);

                                // Update index i after retrieve all comments
                                i = fieldStartsVisitor.Fields.IndexOf(fieldComments[fieldComments.Count - 1]);

                                if (commentElse != null)
                                {
                                    block = new BlockCondition(new CommentIf(fieldComments[0]), new CommentElse(commentElse), new CommentEndIf(fieldComments[fieldComments.Count - 1]));
                                }
                                else
                                {
                                    block = new BlockCondition(new CommentIf(fieldComments[0]), new CommentEndIf(fieldComments[fieldComments.Count - 1]));
                                }

                                break;
                            }

                        case CommentType.For:
                            {
                                IList<FieldStart> fieldComments = GetComments(
                                        fieldStartsVisitor.Fields,
                                        i,
                                        CommentType.For,
                                        CommentType.EndFor);

                                // Update index i after retrieve all comments
                                i = fieldStartsVisitor.Fields.IndexOf(fieldComments[fieldComments.Count - 1]);

                                block = new BlockLoop(new CommentFor(fieldComments[0]), new CommentEndFor(fieldComments[fieldComments.Count - 1]));

                                break;
                            }

                        case CommentType.Table:
                            {
                                // Skip the field starts in the row after this one, so fields
                                // belonging to the table are not handled as separate comments.
                                i += JumpToNextField(fieldStart);
                                CommentTable tableComment = new CommentTable(fieldStart);

                                // Create block and use headers if exist.
                                SortedList<int, CommentHeader> tableHeaders = null;

                                if (!string.IsNullOrEmpty(tableComment.Name))
                                {
                                    if (this.headers.ContainsKey(tableComment.Name))
                                    {
                                        tableHeaders = this.headers[tableComment.Name];
                                        // Each header group is used by one table only; the group
                                        // is removed so a later table with the same name starts
                                        // empty.
                                        this.headers.Remove(tableComment.Name);
                                    }
                                }

                                if (tableComment.Name != null && tableHeaders != null)
                                {
                                    block = new BlockTable(tableComment, tableHeaders);
                                }
                                else
                                {
                                    block = new BlockTable(tableComment);
                                }

                                break;
                            }

                        case CommentType.Template:
                            {
                                block = new BlockTemplate(new CommentTemplate(fieldStart));
                                break;
                            }

                        case CommentType.RichText:
                            {
                                block = new BlockRichText(new CommentRichText(fieldStart));
                                break;
                            }

                        case CommentType.HeaderColumn:
                            {
                                CommentTableHeaderColumn column = new CommentTableHeaderColumn(fieldStart);
                                block = new BlockTableHeaderColumn(column);
                                break;
                            }

                        case CommentType.Note:
                            {
                                block = new BlockNote(new CommentNote(fieldStart));
                                break;
                            }
                    }

                    if (block != null)
                    {
                        // Resolve reference and remove IDQS comment and middle comment. Update 
                        // moreResolve to true if an inside comment was changed.
                        if (block.ResolveBlock(asposeTemplate, this.dataResolver, this.delimiter, culture))
                        {
                            moreResolve = true;
                        }

                        if (commentType == CommentType.HeaderColumn)
                        {
                            // Because of special behaviour of table header column, we can't parse table headers
                            // at the same time of the resolve of block.
                            HeaderProperty header = (block as BlockTableHeaderColumn).Property;
                            // An OldColumnIndex of -1 means the column could not be found, so
                            // nothing is queued for it.
                            if (header != null && header.Table != null && header.OldColumnIndex != -1)
                            {
                                if (!this.headersProperties.ContainsKey(header.Table))
                                {
                                    this.headersProperties.Add(header.Table, new List<HeaderProperty>());
                                }
                                this.headersProperties[header.Table].Add(header);
                            }
                        }
                    }

                }
                catch (DocumentGeneratorException exception)
                {
                    localExceptions.Add(exception);
                }
                catch (ArgumentException exception)
                {
                    // ArgumentException comes from comment syntax checks, such as a missing FOR
                    // argument. It is collected so the other comments are still processed.
                    localExceptions.Add(exception);
                }
            }

            // Check again if there are some comment to resolve.
            // example to resolve IF inside IF, the first IF comment is removed, so
            // the second must be resolved.
            // examlpe <COMMENT><COMMENT>text</COMMENT></COMMENT>
            // if only one <COMMENT></COMMENT> is found it is removed, so the second remaining one must be parsed.
            if (moreResolve)
            {
                localExceptions.AddRange(this.ResolveRecursive(culture));
            }

            return localExceptions;
        }

        /// <summary>
        /// Handle when FieldStart is inside a cell and just before a table. Asking Range.Fields will find the table.
        /// </summary>
        /// <param name="fieldStart">The field starting the comment definition.</param>
        /// <returns>The number of field to jump.</returns>
        private static int JumpToNextField(FieldStart fieldStart)
        {
            // This assumes the field sits at paragraph → cell → row depth and that a next row
            // exists; otherwise the cast or the SelectNodes call fails.
            Row row = (Row)fieldStart.ParentNode.ParentNode.ParentNode;
            Row nextRow = (Row)row.NextSibling;

            // Selecting node has benn useful because ParentNode was not working for cells.
            // SelectNodes("field/fieldstart").count; although is not faster than List<FieldStart>.
            NodeList s = nextRow.SelectNodes(".//FieldStart");

            return s.Count;
        }

        /// <summary>
        /// Gets a list of comments. Retrieve a all IDQS comments guess by the 
        /// startCommentType and endCommentType.
        /// </summary>
        /// <param name="fieldStarts">
        /// The list of fieldStart to search sequence.
        /// </param>
        /// <param name="index">
        /// The index in the listFieldStart where fieldStart IDQS comment 
        /// starts.
        /// </param>
        /// <param name="startCommentType">
        /// The start IDQS comment type to search.
        /// </param>
        /// <param name="endCommentType">
        /// The end IDQS comment type to search.
        /// </param>
        /// <returns>A new instance of Comment.</returns>
        /// <exception cref="DocumentGeneratorException">
        /// DocumentGeneratorException if Comment is malformed (Comment are 
        /// missing or overlapping one another).
        /// </exception>
        private static IList<FieldStart> GetComments(
            IList<FieldStart> fieldStarts,
            int index,
            CommentType startCommentType,
            CommentType endCommentType)
        {
            // The counter starts at -1, so the opening comment itself brings it to 0; each nested
            // start adds 1, and only the end comment that matches at depth 0 returns.
            int commentCount = -1;
            IList<FieldStart> comments = new List<FieldStart>();

            for (int i = index; i < fieldStarts.Count; i++)
            {
                FieldStart fieldStart = fieldStarts[i];

                // Only comment fields are counted. Other field types are neither added to the
                // result nor checked.
                if (fieldStart.FieldType == FieldType.FieldComments)
                {
                    CommentType commentType = Comment.GetCommentType(fieldStart);
                    comments.Add(fieldStart);

                    if (commentType == startCommentType)
                    {
                        commentCount++;
                    }

                    if (commentType == endCommentType)
                    {
                        if (commentCount == 0)
                        {
                            return comments;
                        }
                        else
                        {
                            commentCount--;
                        }
                    }
                }
            }

            // Reaching here means there is no matching end comment. The message quotes the text
            // three nodes after the start, which assumes the normal field layout.
            throw new DocumentGeneratorException(string.Format(CultureInfo.InvariantCulture, NonLocalizedResources.EndlessInstruction, fieldStarts[index].NextSibling.NextSibling.NextSibling.GetText()));
        }

        #endregion private

        #region Fields

        /// <summary>
        /// Template document to resolve.
        /// </summary>
        private Document asposeTemplate;

        /// <summary>
        /// Resolver for undefined reference.
        /// </summary>
        private IDataReferenceResolver dataResolver;

        /// <summary>
        /// Delimiter character.
        /// </summary>
        private char delimiter;

        /// <summary>
        /// Dictionary to hold header for every table of the document.
        /// </summary>
        private IDictionary<string, SortedList<int, CommentHeader>> headers;

        /// <summary>
        /// Dictionary to hold header properties for each Table to act on it.
        /// </summary>
        private IDictionary<Table, IList<HeaderProperty>> headersProperties;

        #endregion Fields
    }
}
