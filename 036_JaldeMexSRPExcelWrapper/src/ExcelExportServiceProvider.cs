/*
 * Writes a dictionary of named tables into an Excel file, one worksheet per entry, through the
 * Workbook and Worksheet wrapper types. Two overloads open the template at the Excel path and copy
 * a template sheet once per table. The third of them first fills a summary sheet from the XML cell
 * map. The remaining overload builds a new workbook and writes bordered cells one at a time. Each
 * overload catches exceptions inside its workbook block and returns an ExportOperationResult
 * holding the exception message, or "SUCCESS" on completion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace JaldeMex.SRP.ExcelWrapper
{
    public class ExcelExportServiceProvider: IExportServiceProvider
    {
        private string _pathToXML = "";
        private string _pathToExcel = "";

        /// <summary>
        /// Only stores the two paths; neither file is read until an export method runs.
        /// </summary>
        public ExcelExportServiceProvider(string pathToXML, string pathToExcel)
        {

            _pathToExcel = pathToExcel;
            _pathToXML = pathToXML;
        }
 

        public ExportOperationResult ExportTheData(Dictionary<string, object[][]> data, string saveProjectPath)
        {
            using (Workbook workbook = new Workbook())
            {
                try
                {
                    // The template given to the constructor must contain a sheet named "Sheet 1".
                    workbook.Open(_pathToExcel);

                    Worksheet worksheet_product_copy = null;
                    Worksheet worksheet_to_copy = workbook.Worksheets["Sheet 1"];


                    foreach (var item in data)
                    {



                        var values = item.Value;
                        // Each dictionary key becomes the name of a new copy of the template
                        // sheet, so keys are sheet names.
                        worksheet_product_copy = workbook.CopyAndMoveWorkSheet(item.Key, worksheet_to_copy);
                        // Writes all rows at once, made rectangular, into rows 1 to the row count and
                        // columns 1 to the width of the first row.
                        worksheet_product_copy.SelectRange(1, values.Length, 1, values[0].Length).SetValue(ConvertJaggedArrayToNormalArray(values));

                    }

                    // The template is deleted only after all copies exist, leaving just the data
                    // sheets in the saved file.
                    workbook.DeleteWorksheet("Sheet 1");
                    workbook.SaveAs(saveProjectPath);

                    if (worksheet_product_copy != null)
                    {
                        worksheet_product_copy.Dispose();
                    }
                    if (worksheet_to_copy != null)
                    {
                        worksheet_to_copy.Dispose();
                    }

                    workbook.Close();
                    workbook.Dispose();
                }
                catch (Exception e)
                {
                    workbook.Close();
                    workbook.Dispose();
                    return new ExportOperationResult(false, e.Message);
                }



            }

            return new ExportOperationResult(true, "SUCCESS");
        }

        public ExportOperationResult ExportTheData(Dictionary<string, object[][]> data, string saveProjectPath, BackgroundWorker process)
        {
            using (Workbook workbook = new Workbook())
            {
                try
                {
                    workbook.Create("Test");

                    Worksheet worksheet_product_copy = null;

                    int count = 0;
                    foreach (var item in data)
                    {
                        count++;
                        var values = item.Value;
                        worksheet_product_copy = workbook.AddWorksheet(item.Key);



                        // Cells are 1-based, so values[r][c] lands at row r+1, column c+1; rows
                        // may differ in length here because each row's own length bounds the inner
                        // loop.
                        for (int row = 0; row < values.Length; row++)
                        {
                            for (int column = 0; column < values[row].Length; column++)
                            {
                                worksheet_product_copy.SelectCell(row + 1, column + 1).SetValue(values[row][column]);
                                worksheet_product_copy.SelectCell(row + 1, column + 1).SetBorder(Borders.Bottom);
                                worksheet_product_copy.SelectCell(row + 1, column + 1).SetBorder(Borders.Top);
                                worksheet_product_copy.SelectCell(row + 1, column + 1).SetBorder(Borders.Left);
                                worksheet_product_copy.SelectCell(row + 1, column + 1).SetBorder(Borders.Right);
                            }
                        }

                        // Shades the header row: row 1, columns 1 through the width of the first
                        // row.
                        worksheet_product_copy.SelectRange(1, 1, 1, values[0].Length).SetBackground(Color.Gainsboro.ToArgb());
                        // Progress is the share of tables finished, truncated: with 3 tables,
                        // after the second it reports (int)(2/3f*100) = 66, and 100 after the
                        // last.
                        process.ReportProgress((int)(((float)count / data.Count) * 100));
                    }


                    // Removes the sheet named "Test" before saving, so only the sheets added per
                    // table remain.
                    workbook.DeleteWorksheet("Test");
                    workbook.SaveAs(saveProjectPath);

                    if (worksheet_product_copy != null)
                    {
                        worksheet_product_copy.Dispose();
                    }

                    workbook.Close();

                    workbook.Dispose();
                }
                catch (Exception e)
                {
                    workbook.Close();
                    workbook.Dispose();
                    return new ExportOperationResult(false, e.Message);
                }



            }

            return new ExportOperationResult(true, "SUCCESS");
        }


        /// <summary>
        /// Builds a rectangular copy sized by the row count and the first row's width. For rows of
        /// lengths 3 and 2 the result is 2x3 with data[1,2] left null; a row longer than the first
        /// throws IndexOutOfRangeException. An empty outer array throws on values[0], which the
        /// callers' catch turns into a failed result.
        /// </summary>
        private object[,] ConvertJaggedArrayToNormalArray(object[][] values)
        {
            object[,] data=new object[values.Length,values[0].Length];

            for (int row = 0; row < values.Length; row++)
            {
                for (int column = 0; column < values[row].Length; column++)
                {
                    data[row, column] = values[row][column];
                }
            }

            return data;
        }

        /// <summary>
        /// Each child of the XML root must carry name, rowno and columnno attributes; each name
        /// maps to a single row/column pair. A repeated name makes Add throw, and a missing
        /// attribute throws on .Value.
        /// </summary>
        private Dictionary<string,Dictionary<int,int>> GetPropertyToIndexMapper()
        {
            Dictionary<string,Dictionary<int,int>> _properties=new Dictionary<string, Dictionary<int, int>>();
            
            XElement xmlTree = XElement.Load(_pathToXML);
            foreach (XElement item in xmlTree.Elements())
            {
                Dictionary<int, int> pair=new Dictionary<int, int>();
                pair.Add(int.Parse(item.Attribute("rowno").Value,CultureInfo.InvariantCulture), int.Parse(item.Attribute("columnno").Value, CultureInfo.InvariantCulture));

                _properties.Add(item.Attribute("name").Value, pair);
            }

            return _properties;
        }
        

        public ExportOperationResult ExportTheData(Dictionary<string, object[][]> data, Dictionary<string, string> projectInformation, string saveProjectPath, BackgroundWorker process)
        {
            // Runs before the try block, so errors reading or parsing the XML map propagate to the
            // caller instead of becoming a failed ExportOperationResult.
            var exportProperties = GetPropertyToIndexMapper();

            using (Workbook workbook = new Workbook())
            {
                try
                {
                     workbook.Open(_pathToExcel);

                    Worksheet worksheet_product_copy = null;
                    // The first entry of the workbook's sheet collection is used as the summary
                    // sheet and the second as the per-table template.
                    Worksheet worksheet_summary = workbook.Worksheets.ToArray()[0].Value;
                    
                    foreach (var property in exportProperties)
                    {
                        foreach (var maping in property.Value)
                        {
                            // Every name in the XML map must be a key in projectInformation,
                            // otherwise the lookup throws and the export fails with that message.
                            worksheet_summary.SelectCell(maping.Key, maping.Value).SetValue(projectInformation[property.Key]);
                        }
                    }

                    Worksheet worksheet_to_copy = workbook.Worksheets.ToArray()[1].Value;
                    // The name is captured now because the template sheet is deleted by name after
                    // all copies are made.
                    string worksheet_to_copy_name = workbook.Worksheets.ToArray()[1].Key;

                    int count = 0;
                    foreach (var item in data)
                    {
                        count++;

                        var values = item.Value;

                        var safeArray  = ConvertJaggedArrayToNormalArray(values);

                        worksheet_product_copy = workbook.CopyAndMoveWorkSheet(item.Key, worksheet_to_copy);
                        worksheet_product_copy.SelectRange(1, values.Length, 1, values[0].Length).SetValue(safeArray);
                        process.ReportProgress((int)(((float)count / data.Count) * 100));

                    }

                    workbook.DeleteWorksheet(worksheet_to_copy_name);
                    workbook.SaveAs(saveProjectPath);

                    if (worksheet_product_copy != null)
                    {
                        worksheet_product_copy.Dispose();
                    }
                    if (worksheet_to_copy != null)
                    {
                        worksheet_to_copy.Dispose();
                    }

                    workbook.Close();
                    workbook.Dispose();
                }
                catch (Exception e)
                {
                    workbook.Close();
                    workbook.Dispose();
                    return new ExportOperationResult(false, e.Message);
                }
            }

            return new ExportOperationResult(true, "SUCCESS");
        }
    }
}
