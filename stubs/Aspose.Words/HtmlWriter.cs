// Stand-in for the paid Aspose.Words library: writes the in-memory tree as a plain HTML page
// (paragraphs, tables, bold, italic and underlined runs, field results without their codes).
namespace Aspose.Words
{
    using System.IO;
    using System.Net;
    using System.Text;
    using Aspose.Words.Fields;
    using Aspose.Words.Tables;

    internal static class HtmlWriter
    {
        internal static void Save(Document doc, Stream stream)
        {
            StringBuilder html = new StringBuilder("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\"></head><body>\n");
            int fieldCode = 0;
            foreach (Section section in doc.Sections)
                foreach (Node node in section.Body.ChildNodes)
                    WriteBlock(html, node, ref fieldCode);
            html.Append("</body></html>\n");
            byte[] bytes = Encoding.UTF8.GetBytes(html.ToString());
            stream.Write(bytes, 0, bytes.Length);
        }

        private static void WriteBlock(StringBuilder html, Node node, ref int fieldCode)
        {
            if (node is Paragraph)
            {
                html.Append("<p>");
                foreach (Node inline in ((Paragraph)node).ChildNodes)
                {
                    // Between a field start and its separator is the field code, which is not shown.
                    if (inline is FieldStart) fieldCode++;
                    else if ((inline is FieldSeparator || inline is FieldEnd) && fieldCode > 0) fieldCode--;
                    else if (inline is Run && fieldCode == 0)
                    {
                        Font font = ((Run)inline).Font;
                        string text = WebUtility.HtmlEncode(((Run)inline).Text);
                        if (font.Bold) text = "<b>" + text + "</b>";
                        if (font.Italic) text = "<i>" + text + "</i>";
                        if (font.Underline != Underline.None) text = "<u>" + text + "</u>";
                        html.Append(text);
                    }
                }
                html.Append("</p>\n");
            }
            else if (node is Table)
            {
                html.Append("<table border=\"1\">\n");
                foreach (Row row in ((Table)node).Rows)
                {
                    html.Append("<tr>");
                    foreach (Cell cell in row.Cells)
                    {
                        html.Append("<td>");
                        foreach (Node child in cell.ChildNodes)
                            WriteBlock(html, child, ref fieldCode);
                        html.Append("</td>");
                    }
                    html.Append("</tr>\n");
                }
                html.Append("</table>\n");
            }
        }
    }
}
