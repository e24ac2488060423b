using System;
using System.Collections.Generic;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Tables;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Records the nodes between the end of a FOR comment and the start of its /FOR comment, in
    /// the form that <see cref="BlockLoop"/> copies them: inline nodes one by one, a paragraph or
    /// section where it begins, a table or shape as one node.
    /// </summary>
    internal class BlockLoopVisitor : DocumentVisitor
    {
        private CommentFor commentFor;
        private CommentEndFor commentEndFor;
        private bool record;
        private bool needToBeResolvedAgain;
        private IList<Node> nodes = new List<Node>();

        public BlockLoopVisitor(CommentFor commentFor, CommentEndFor commentEndFor)
        {
            if (commentFor == null)
            {
                throw new ArgumentNullException("commentFor");
            }

            if (commentEndFor == null)
            {
                throw new ArgumentNullException("commentEndFor");
            }

            this.commentFor = commentFor;
            this.commentEndFor = commentEndFor;
        }

        public IList<Node> Nodes
        {
            get { return this.nodes; }
        }

        /// <summary>True when the loop body holds comments, which the copies bring in unresolved.</summary>
        public bool NeedToBeResolvedAgain
        {
            get { return this.needToBeResolvedAgain; }
        }

        public override VisitorAction VisitFieldStart(FieldStart fieldStart)
        {
            if (fieldStart == this.commentEndFor.FieldStart)
            {
                return VisitorAction.Stop;
            }

            if (this.record && Comment.GetCommentType(fieldStart) != CommentType.None)
            {
                this.needToBeResolvedAgain = true;
            }

            return Record(fieldStart);
        }

        public override VisitorAction VisitFieldSeparator(FieldSeparator fieldSeparator)
        {
            return Record(fieldSeparator);
        }

        public override VisitorAction VisitFieldEnd(FieldEnd fieldEnd)
        {
            if (fieldEnd == this.commentFor.FieldEnd)
            {
                this.record = true;
                return VisitorAction.Continue;
            }

            return Record(fieldEnd);
        }

        public override VisitorAction VisitRun(Run run)
        {
            return Record(run);
        }

        public override VisitorAction VisitParagraphStart(Paragraph paragraph)
        {
            return Record(paragraph);
        }

        public override VisitorAction VisitSectionStart(Section section)
        {
            return Record(section);
        }

        public override VisitorAction VisitTableStart(Table table)
        {
            return RecordWhole(table);
        }

        public override VisitorAction VisitShapeStart(Shape shape)
        {
            return RecordWhole(shape);
        }

        private VisitorAction Record(Node node)
        {
            if (this.record)
            {
                this.nodes.Add(node);
            }

            return VisitorAction.Continue;
        }

        private VisitorAction RecordWhole(CompositeNode node)
        {
            if (!this.record)
            {
                return VisitorAction.Continue;
            }

            this.nodes.Add(node);
            foreach (Node fieldStart in node.GetChildNodes(NodeType.FieldStart, true))
            {
                if (Comment.GetCommentType((FieldStart)fieldStart) != CommentType.None)
                {
                    this.needToBeResolvedAgain = true;
                }
            }

            return VisitorAction.SkipThisNode;
        }
    }
}
