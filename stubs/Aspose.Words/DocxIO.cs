// Stand-in for the paid Aspose.Words library: reads and writes the in-memory tree as a Word
// (.docx) file through the served DocumentFormat.OpenXml package. Text, runs with their basic
// font, fields, paragraphs, tables, sections with page setup, headers, footers and inline images.
namespace Aspose.Words
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Aspose.Words.Drawing;
    using Aspose.Words.Fields;
    using Aspose.Words.Tables;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using W = DocumentFormat.OpenXml.Wordprocessing;
    using A = DocumentFormat.OpenXml.Drawing;
    using DW = DocumentFormat.OpenXml.Drawing.Wordprocessing;
    using PIC = DocumentFormat.OpenXml.Drawing.Pictures;

    internal static class DocxIO
    {
        private const double EmuPerPoint = 12700;

        #region load

        internal static void Load(Document doc, Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            using (WordprocessingDocument word = WordprocessingDocument.Open(copy, false))
            {
                MainDocumentPart main = word.MainDocumentPart;
                Reader reader = new Reader(doc, main);
                Section section = NewSection(doc);
                foreach (OpenXmlElement element in main.Document.Body.ChildElements)
                {
                    W.SectionProperties sectPr = element as W.SectionProperties;
                    if (sectPr != null)
                    {
                        reader.ReadSectionProperties(section, sectPr);
                        continue;
                    }
                    reader.ReadBlock(section.Body, element);
                    W.Paragraph paragraph = element as W.Paragraph;
                    if (paragraph != null && paragraph.ParagraphProperties != null && paragraph.ParagraphProperties.SectionProperties != null)
                    {
                        reader.ReadSectionProperties(section, paragraph.ParagraphProperties.SectionProperties);
                        section = NewSection(doc);
                    }
                }
                if (!section.Body.HasChildNodes)
                    section.Body.AppendChild(new Paragraph(doc));
            }
        }

        private static Section NewSection(Document doc)
        {
            Section section = new Section(doc);
            doc.AppendChild(section);
            section.AppendChild(new Body(doc));
            return section;
        }

        private class Reader
        {
            private readonly Document doc;
            private readonly OpenXmlPart part;
            private readonly MainDocumentPart main;
            private readonly Stack<List<Node>> openFields = new Stack<List<Node>>();

            internal Reader(Document doc, MainDocumentPart main) : this(doc, main, main)
            {
            }

            private Reader(Document doc, MainDocumentPart main, OpenXmlPart part)
            {
                this.doc = doc;
                this.main = main;
                this.part = part;
            }

            internal void ReadSectionProperties(Section section, W.SectionProperties sectPr)
            {
                W.PageSize size = sectPr.GetFirstChild<W.PageSize>();
                if (size != null)
                {
                    if (size.Width != null) section.PageSetup.PageWidth = size.Width.Value / 20.0;
                    if (size.Height != null) section.PageSetup.PageHeight = size.Height.Value / 20.0;
                    if (size.Orient != null && size.Orient.Value == W.PageOrientationValues.Landscape)
                        section.PageSetup.Orientation = Orientation.Landscape;
                }
                W.PageMargin margin = sectPr.GetFirstChild<W.PageMargin>();
                if (margin != null)
                {
                    if (margin.Top != null) section.PageSetup.TopMargin = margin.Top.Value / 20.0;
                    if (margin.Bottom != null) section.PageSetup.BottomMargin = margin.Bottom.Value / 20.0;
                    if (margin.Left != null) section.PageSetup.LeftMargin = margin.Left.Value / 20.0;
                    if (margin.Right != null) section.PageSetup.RightMargin = margin.Right.Value / 20.0;
                }
                W.PageNumberType numbering = sectPr.GetFirstChild<W.PageNumberType>();
                if (numbering != null && numbering.Start != null)
                {
                    section.PageSetup.RestartPageNumbering = true;
                    section.PageSetup.PageStartingNumber = numbering.Start.Value;
                }
                foreach (W.HeaderReference reference in sectPr.Elements<W.HeaderReference>())
                {
                    HeaderPart headerPart = (HeaderPart)main.GetPartById(reference.Id);
                    ReadHeaderFooter(section, headerPart, headerPart.Header, HeaderType(reference.Type, true));
                }
                foreach (W.FooterReference reference in sectPr.Elements<W.FooterReference>())
                {
                    FooterPart footerPart = (FooterPart)main.GetPartById(reference.Id);
                    ReadHeaderFooter(section, footerPart, footerPart.Footer, HeaderType(reference.Type, false));
                }
            }

            private void ReadHeaderFooter(Section section, OpenXmlPart headerPart, OpenXmlElement root, HeaderFooterType type)
            {
                HeaderFooter headerFooter = new HeaderFooter(doc, type);
                section.InsertBefore(headerFooter, section.Body);
                Reader reader = new Reader(doc, main, headerPart);
                foreach (OpenXmlElement element in root.ChildElements)
                    reader.ReadBlock(headerFooter, element);
            }

            private static HeaderFooterType HeaderType(EnumValue<W.HeaderFooterValues> type, bool header)
            {
                if (type != null && type.Value == W.HeaderFooterValues.First)
                    return header ? HeaderFooterType.HeaderFirst : HeaderFooterType.FooterFirst;
                if (type != null && type.Value == W.HeaderFooterValues.Even)
                    return header ? HeaderFooterType.HeaderEven : HeaderFooterType.FooterEven;
                return header ? HeaderFooterType.HeaderPrimary : HeaderFooterType.FooterPrimary;
            }

            internal void ReadBlock(CompositeNode parent, OpenXmlElement element)
            {
                if (element is W.Paragraph)
                {
                    Paragraph paragraph = new Paragraph(doc);
                    parent.AppendChild(paragraph);
                    ReadParagraph(paragraph, (W.Paragraph)element);
                }
                else if (element is W.Table)
                {
                    Table table = new Table(doc);
                    parent.AppendChild(table);
                    foreach (W.TableRow tr in element.Elements<W.TableRow>())
                    {
                        Row row = new Row(doc);
                        table.AppendChild(row);
                        foreach (W.TableCell tc in tr.Elements<W.TableCell>())
                        {
                            Cell cell = new Cell(doc);
                            row.AppendChild(cell);
                            W.TableCellWidth width = tc.TableCellProperties == null ? null : tc.TableCellProperties.TableCellWidth;
                            double twips;
                            if (width != null && width.Width != null && double.TryParse(width.Width.Value, out twips))
                                cell.CellFormat.Width = twips / 20.0;
                            foreach (OpenXmlElement child in tc.ChildElements)
                                ReadBlock(cell, child);
                        }
                    }
                }
                else if (element is W.SdtBlock)
                {
                    W.SdtContentBlock content = ((W.SdtBlock)element).SdtContentBlock;
                    if (content != null)
                        foreach (OpenXmlElement child in content.ChildElements)
                            ReadBlock(parent, child);
                }
            }

            private void ReadParagraph(Paragraph paragraph, W.Paragraph p)
            {
                W.ParagraphProperties pPr = p.ParagraphProperties;
                if (pPr != null)
                {
                    if (pPr.ParagraphStyleId != null) paragraph.ParagraphFormat.StyleName = pPr.ParagraphStyleId.Val;
                    if (pPr.Justification != null && pPr.Justification.Val != null)
                    {
                        W.JustificationValues jc = pPr.Justification.Val.Value;
                        paragraph.ParagraphFormat.Alignment = jc == W.JustificationValues.Center ? ParagraphAlignment.Center
                            : jc == W.JustificationValues.Right ? ParagraphAlignment.Right
                            : jc == W.JustificationValues.Both ? ParagraphAlignment.Justify : ParagraphAlignment.Left;
                    }
                    if (pPr.PageBreakBefore != null) paragraph.ParagraphFormat.PageBreakBefore = true;
                }
                ReadInlines(paragraph, p);
            }

            private void ReadInlines(Paragraph paragraph, OpenXmlElement container)
            {
                foreach (OpenXmlElement element in container.ChildElements)
                {
                    if (element is W.Run)
                        ReadRun(paragraph, (W.Run)element);
                    else if (element is W.SimpleField)
                    {
                        W.SimpleField field = (W.SimpleField)element;
                        FieldType type = TypeOf(field.Instruction);
                        paragraph.AppendChild(new FieldStart(doc, type));
                        paragraph.AppendChild(new Run(doc, field.Instruction));
                        paragraph.AppendChild(new FieldSeparator(doc, type));
                        ReadInlines(paragraph, field);
                        paragraph.AppendChild(new FieldEnd(doc, type));
                    }
                    else if (element is W.Hyperlink || element is W.SdtRun || element is W.SdtContentRun || element is W.InsertedRun)
                        ReadInlines(paragraph, element);
                    else if (element is W.BookmarkStart)
                        paragraph.AppendChild(new BookmarkStart(doc, ((W.BookmarkStart)element).Name));
                    else if (element is W.BookmarkEnd)
                        paragraph.AppendChild(new BookmarkEnd(doc, ((W.BookmarkEnd)element).Id));
                }
            }

            private void ReadRun(Paragraph paragraph, W.Run r)
            {
                Font font = new Font();
                ReadFont(font, r.RunProperties);
                foreach (OpenXmlElement element in r.ChildElements)
                {
                    Node node = null;
                    if (element is W.Text || element is W.FieldCode)
                        node = new Run(doc, element.InnerText);
                    else if (element is W.TabChar)
                        node = new Run(doc, "\t");
                    else if (element is W.Break)
                        node = new SpecialChar(doc, ((W.Break)element).Type != null && ((W.Break)element).Type.Value == W.BreakValues.Page ? "\f" : "\v");
                    else if (element is W.FieldChar)
                    {
                        W.FieldCharValues kind = ((W.FieldChar)element).FieldCharType.Value;
                        if (kind == W.FieldCharValues.Begin)
                        {
                            node = new FieldStart(doc, FieldType.FieldNone);
                            openFields.Push(new List<Node> { node });
                        }
                        else if (kind == W.FieldCharValues.Separate)
                            node = new FieldSeparator(doc, FieldType.FieldNone);
                        else
                            node = new FieldEnd(doc, FieldType.FieldNone);
                        if (kind != W.FieldCharValues.Begin && openFields.Count > 0)
                        {
                            openFields.Peek().Add(node);
                            if (kind == W.FieldCharValues.End)
                                CloseField(openFields.Pop());
                        }
                    }
                    else if (element is W.Drawing)
                        node = ReadDrawing((W.Drawing)element);
                    if (node == null)
                        continue;
                    if (node is Inline)
                        ReplaceFont(((Inline)node), font);
                    paragraph.AppendChild(node);
                    if (node is Run && openFields.Count > 0)
                        openFields.Peek().Add(node);
                }
            }

            /// <summary>The field type comes from the first word of its code, read once the field is complete.</summary>
            private static void CloseField(List<Node> nodes)
            {
                string code = string.Empty;
                foreach (Node node in nodes)
                {
                    if (node is FieldSeparator) break;
                    if (node is Run) code += ((Run)node).Text;
                }
                FieldType type = TypeOf(code);
                foreach (Node node in nodes)
                    if (node is FieldChar && (node == nodes[0] || node.ParentNode != null))
                        ((FieldChar)node).FieldType = type;
            }

            private static FieldType TypeOf(string code)
            {
                string word = (code ?? string.Empty).Trim().Split(' ')[0].ToUpperInvariant();
                switch (word)
                {
                    case "COMMENTS": return FieldType.FieldComments;
                    case "MERGEFIELD": return FieldType.FieldMergeField;
                    case "PAGE": return FieldType.FieldPage;
                    case "NUMPAGES": return FieldType.FieldNumPages;
                    case "DATE": return FieldType.FieldDate;
                    default: return FieldType.FieldOther;
                }
            }

            private Shape ReadDrawing(W.Drawing drawing)
            {
                A.Blip blip = drawing.Descendants<A.Blip>().FirstOrDefault();
                DW.Extent extent = drawing.Descendants<DW.Extent>().FirstOrDefault();
                if (blip == null || blip.Embed == null)
                    return null;
                Shape shape = new Shape(doc, ShapeType.Image);
                using (Stream image = part.GetPartById(blip.Embed.Value).GetStream())
                using (MemoryStream bytes = new MemoryStream())
                {
                    image.CopyTo(bytes);
                    shape.ImageData.ImageBytes = bytes.ToArray();
                }
                if (extent != null)
                {
                    shape.Width = extent.Cx.Value / EmuPerPoint;
                    shape.Height = extent.Cy.Value / EmuPerPoint;
                }
                DW.Anchor anchor = drawing.GetFirstChild<DW.Anchor>();
                if (anchor != null)
                {
                    shape.BehindText = anchor.BehindDoc != null && anchor.BehindDoc.Value;
                    if (anchor.GetFirstChild<DW.WrapNone>() != null) shape.WrapType = WrapType.None;
                }
                return shape;
            }
        }

        private static void ReadFont(Font font, W.RunProperties rPr)
        {
            if (rPr == null) return;
            if (rPr.Bold != null) font.Bold = rPr.Bold.Val == null || rPr.Bold.Val.Value;
            if (rPr.Italic != null) font.Italic = rPr.Italic.Val == null || rPr.Italic.Val.Value;
            if (rPr.FontSize != null) font.Size = double.Parse(rPr.FontSize.Val.Value) / 2;
            if (rPr.RunFonts != null && rPr.RunFonts.Ascii != null) font.Name = rPr.RunFonts.Ascii.Value;
            if (rPr.Color != null && rPr.Color.Val != null && rPr.Color.Val.Value != "auto")
                font.Color = System.Drawing.ColorTranslator.FromHtml("#" + rPr.Color.Val.Value);
            if (rPr.Underline != null) font.Underline = Underline.Single;
        }

        private static void ReplaceFont(Inline inline, Font font)
        {
            typeof(Inline).GetField("font", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(inline, font.Copy());
        }

        #endregion

        #region save

        internal static void Save(Document doc, Stream stream)
        {
            MemoryStream buffer = new MemoryStream();
            using (WordprocessingDocument word = WordprocessingDocument.Create(buffer, WordprocessingDocumentType.Document))
            {
                MainDocumentPart main = word.AddMainDocumentPart();
                W.Body body = new W.Body();
                main.Document = new W.Document(body);
                Writer writer = new Writer(main, main);
                List<Section> sections = doc.GetChildNodes(NodeType.Section, false).ToList().Cast<Section>().ToList();
                for (int i = 0; i < sections.Count; i++)
                {
                    foreach (Node node in sections[i].Body.ChildNodes)
                        writer.WriteBlock(body, node);
                    W.SectionProperties sectPr = writer.WriteSectionProperties(sections[i]);
                    if (i == sections.Count - 1)
                        body.AppendChild(sectPr);
                    else
                    {
                        W.Paragraph last = body.Elements<W.Paragraph>().LastOrDefault();
                        if (last == null || last != body.LastChild)
                            last = body.AppendChild(new W.Paragraph());
                        if (last.ParagraphProperties == null)
                            last.PrependChild(new W.ParagraphProperties());
                        last.ParagraphProperties.AppendChild(sectPr);
                    }
                }
                main.Document.Save();
            }
            buffer.Position = 0;
            buffer.CopyTo(stream);
        }

        private class Writer
        {
            private readonly MainDocumentPart main;
            private readonly OpenXmlPart part;
            private int fieldDepth;
            private bool inFieldCode;
            private static uint drawingId;

            internal Writer(MainDocumentPart main, OpenXmlPart part)
            {
                this.main = main;
                this.part = part;
            }

            internal W.SectionProperties WriteSectionProperties(Section section)
            {
                W.SectionProperties sectPr = new W.SectionProperties();
                foreach (HeaderFooter headerFooter in section.HeadersFooters)
                {
                    bool header = headerFooter.HeaderFooterType == HeaderFooterType.HeaderPrimary || headerFooter.HeaderFooterType == HeaderFooterType.HeaderFirst || headerFooter.HeaderFooterType == HeaderFooterType.HeaderEven;
                    W.HeaderFooterValues type = headerFooter.HeaderFooterType == HeaderFooterType.HeaderFirst || headerFooter.HeaderFooterType == HeaderFooterType.FooterFirst ? W.HeaderFooterValues.First
                        : headerFooter.HeaderFooterType == HeaderFooterType.HeaderEven || headerFooter.HeaderFooterType == HeaderFooterType.FooterEven ? W.HeaderFooterValues.Even : W.HeaderFooterValues.Default;
                    if (header)
                    {
                        HeaderPart headerPart = main.AddNewPart<HeaderPart>();
                        W.Header root = new W.Header();
                        WriteStory(new Writer(main, headerPart), root, headerFooter);
                        headerPart.Header = root;
                        sectPr.AppendChild(new W.HeaderReference { Type = type, Id = main.GetIdOfPart(headerPart) });
                    }
                    else
                    {
                        FooterPart footerPart = main.AddNewPart<FooterPart>();
                        W.Footer root = new W.Footer();
                        WriteStory(new Writer(main, footerPart), root, headerFooter);
                        footerPart.Footer = root;
                        sectPr.AppendChild(new W.FooterReference { Type = type, Id = main.GetIdOfPart(footerPart) });
                    }
                }
                PageSetup setup = section.PageSetup;
                bool landscape = setup.Orientation == Orientation.Landscape;
                double width = landscape ? Math.Max(setup.PageWidth, setup.PageHeight) : Math.Min(setup.PageWidth, setup.PageHeight);
                double height = landscape ? Math.Min(setup.PageWidth, setup.PageHeight) : Math.Max(setup.PageWidth, setup.PageHeight);
                W.PageSize size = new W.PageSize { Width = (UInt32Value)(uint)(width * 20), Height = (UInt32Value)(uint)(height * 20) };
                if (landscape) size.Orient = W.PageOrientationValues.Landscape;
                sectPr.AppendChild(size);
                sectPr.AppendChild(new W.PageMargin
                {
                    Top = (int)(setup.TopMargin * 20), Bottom = (int)(setup.BottomMargin * 20),
                    Left = (UInt32Value)(uint)(setup.LeftMargin * 20), Right = (UInt32Value)(uint)(setup.RightMargin * 20)
                });
                if (setup.RestartPageNumbering)
                    sectPr.AppendChild(new W.PageNumberType { Start = setup.PageStartingNumber });
                return sectPr;
            }

            private static void WriteStory(Writer writer, OpenXmlCompositeElement root, CompositeNode story)
            {
                foreach (Node node in story.ChildNodes)
                    writer.WriteBlock(root, node);
                if (!root.HasChildren)
                    root.AppendChild(new W.Paragraph());
            }

            internal void WriteBlock(OpenXmlCompositeElement parent, Node node)
            {
                if (node is Paragraph)
                {
                    Paragraph paragraph = (Paragraph)node;
                    W.Paragraph p = parent.AppendChild(new W.Paragraph());
                    W.ParagraphProperties pPr = new W.ParagraphProperties();
                    if (!string.IsNullOrEmpty(paragraph.ParagraphFormat.StyleName))
                        pPr.ParagraphStyleId = new W.ParagraphStyleId { Val = paragraph.ParagraphFormat.StyleName };
                    if (paragraph.ParagraphFormat.PageBreakBefore)
                        pPr.PageBreakBefore = new W.PageBreakBefore();
                    if (paragraph.ParagraphFormat.Alignment != ParagraphAlignment.Left)
                        pPr.Justification = new W.Justification
                        {
                            Val = paragraph.ParagraphFormat.Alignment == ParagraphAlignment.Center ? W.JustificationValues.Center
                                : paragraph.ParagraphFormat.Alignment == ParagraphAlignment.Right ? W.JustificationValues.Right : W.JustificationValues.Both
                        };
                    if (pPr.HasChildren)
                        p.AppendChild(pPr);
                    foreach (Node inline in paragraph.ChildNodes)
                        WriteInline(p, inline);
                }
                else if (node is Table)
                {
                    W.Table tbl = parent.AppendChild(new W.Table(new W.TableProperties(new W.TableBorders(
                        new W.TopBorder { Val = W.BorderValues.Single, Size = 4 }, new W.BottomBorder { Val = W.BorderValues.Single, Size = 4 },
                        new W.LeftBorder { Val = W.BorderValues.Single, Size = 4 }, new W.RightBorder { Val = W.BorderValues.Single, Size = 4 },
                        new W.InsideHorizontalBorder { Val = W.BorderValues.Single, Size = 4 }, new W.InsideVerticalBorder { Val = W.BorderValues.Single, Size = 4 }))));
                    foreach (Row row in ((Table)node).Rows)
                    {
                        W.TableRow tr = tbl.AppendChild(new W.TableRow());
                        foreach (Cell cell in row.Cells)
                        {
                            W.TableCell tc = tr.AppendChild(new W.TableCell());
                            if (cell.CellFormat.Width > 0)
                                tc.AppendChild(new W.TableCellProperties(new W.TableCellWidth { Width = ((int)(cell.CellFormat.Width * 20)).ToString(), Type = W.TableWidthUnitValues.Dxa }));
                            foreach (Node child in cell.ChildNodes)
                                WriteBlock(tc, child);
                            if (!(tc.LastChild is W.Paragraph))
                                tc.AppendChild(new W.Paragraph());
                        }
                    }
                }
            }

            private void WriteInline(W.Paragraph p, Node node)
            {
                W.Run r = new W.Run();
                Inline inline = node as Inline;
                if (inline != null)
                {
                    W.RunProperties rPr = WriteFont(inline.Font);
                    if (rPr.HasChildren) r.AppendChild(rPr);
                }
                if (node is FieldStart)
                {
                    r.AppendChild(new W.FieldChar { FieldCharType = W.FieldCharValues.Begin });
                    fieldDepth++;
                    inFieldCode = true;
                }
                else if (node is FieldSeparator)
                {
                    r.AppendChild(new W.FieldChar { FieldCharType = W.FieldCharValues.Separate });
                    inFieldCode = false;
                }
                else if (node is FieldEnd)
                {
                    r.AppendChild(new W.FieldChar { FieldCharType = W.FieldCharValues.End });
                    fieldDepth = Math.Max(0, fieldDepth - 1);
                    inFieldCode = false;
                }
                else if (node is Run || node is SpecialChar)
                {
                    string text = node.GetText();
                    string[] pieces = text.Split('\t');
                    for (int i = 0; i < pieces.Length; i++)
                    {
                        if (i > 0) r.AppendChild(new W.TabChar());
                        if (pieces[i] == "\v") r.AppendChild(new W.Break());
                        else if (pieces[i] == "\f") r.AppendChild(new W.Break { Type = W.BreakValues.Page });
                        else if (pieces[i].Length > 0)
                            r.AppendChild(inFieldCode
                                ? (OpenXmlElement)new W.FieldCode(pieces[i]) { Space = SpaceProcessingModeValues.Preserve }
                                : new W.Text(pieces[i]) { Space = SpaceProcessingModeValues.Preserve });
                    }
                }
                else if (node is Shape && ((Shape)node).ImageData.ImageBytes != null)
                    r.AppendChild(WriteImage((Shape)node));
                else if (node is BookmarkStart || node is BookmarkEnd)
                    return;
                else
                    return;
                p.AppendChild(r);
            }

            private static W.RunProperties WriteFont(Font font)
            {
                W.RunProperties rPr = new W.RunProperties();
                if (!string.IsNullOrEmpty(font.Name) && font.Name != Font.DefaultName) rPr.AppendChild(new W.RunFonts { Ascii = font.Name, HighAnsi = font.Name });
                if (font.Bold) rPr.AppendChild(new W.Bold());
                if (font.Italic) rPr.AppendChild(new W.Italic());
                if (!font.Color.IsEmpty) rPr.AppendChild(new W.Color { Val = string.Format("{0:X2}{1:X2}{2:X2}", font.Color.R, font.Color.G, font.Color.B) });
                if (font.Size > 0 && font.Size != Font.DefaultSize) rPr.AppendChild(new W.FontSize { Val = ((int)(font.Size * 2)).ToString() });
                if (font.Underline != Underline.None) rPr.AppendChild(new W.Underline { Val = W.UnderlineValues.Single });
                return rPr;
            }

            private W.Drawing WriteImage(Shape shape)
            {
                ImagePart imagePart = part is HeaderPart ? ((HeaderPart)part).AddImagePart(ImagePartType.Png)
                    : part is FooterPart ? ((FooterPart)part).AddImagePart(ImagePartType.Png) : main.AddImagePart(ImagePartType.Png);
                using (MemoryStream png = new MemoryStream())
                {
                    using (System.Drawing.Image image = System.Drawing.Image.FromStream(new MemoryStream(shape.ImageData.ImageBytes)))
                        image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                    png.Position = 0;
                    imagePart.FeedData(png);
                }
                string relationshipId = part.GetIdOfPart(imagePart);
                long cx = (long)(shape.Width * EmuPerPoint), cy = (long)(shape.Height * EmuPerPoint);
                uint id = ++drawingId;
                A.Graphic graphic = new A.Graphic(new A.GraphicData(
                    new PIC.Picture(
                        new PIC.NonVisualPictureProperties(new PIC.NonVisualDrawingProperties { Id = id, Name = "Image" + id }, new PIC.NonVisualPictureDrawingProperties()),
                        new PIC.BlipFill(new A.Blip { Embed = relationshipId }, new A.Stretch(new A.FillRectangle())),
                        new PIC.ShapeProperties(new A.Transform2D(new A.Offset { X = 0, Y = 0 }, new A.Extents { Cx = cx, Cy = cy }), new A.PresetGeometry { Preset = A.ShapeTypeValues.Rectangle }))
                ) { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" });
                if (shape.WrapType == WrapType.Inline)
                    return new W.Drawing(new DW.Inline(new DW.Extent { Cx = cx, Cy = cy }, new DW.DocProperties { Id = id, Name = "Image" + id }, graphic));
                return new W.Drawing(new DW.Anchor(
                    new DW.SimplePosition { X = 0, Y = 0 },
                    new DW.HorizontalPosition(new DW.HorizontalAlignment("center")) { RelativeFrom = DW.HorizontalRelativePositionValues.Page },
                    new DW.VerticalPosition(new DW.VerticalAlignment("center")) { RelativeFrom = DW.VerticalRelativePositionValues.Page },
                    new DW.Extent { Cx = cx, Cy = cy }, new DW.WrapNone(), new DW.DocProperties { Id = id, Name = "Image" + id }, graphic)
                { BehindDoc = shape.BehindText, SimplePos = false, RelativeHeight = 0, Locked = false, LayoutInCell = true, AllowOverlap = true, DistanceFromTop = 0, DistanceFromBottom = 0, DistanceFromLeft = 0, DistanceFromRight = 0 });
            }
        }

        #endregion
    }
}
