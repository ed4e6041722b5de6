/*
 * Builds a discussion list from one or more project database files and writes it twice: as a
 * two-sheet Excel workbook and as a tab-separated text file beside it. CreateReport stores the
 * background worker in static fields. GetDataDetailed then opens each file, regenerates its
 * capacity streams and walks each system's scenario groups, simple scenarios and, optionally,
 * vessels that no scenario row named. Each record goes through a FillDataTable overload, which has
 * a FillGroup overload fill a dictionary keyed by '@' field names and queue it for the text
 * output, then turns it into a row of column values plus four flag strings, or an empty row when
 * the record is left out. CreateTextOutput writes the queued dictionaries, and the workbook code
 * writes a header row, one styled row per kept record and a sheet of input file names. The helpers
 * read the static worker, event args and text queue, so they rely on CreateReport having set them
 * first.
 */
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using Helpers;
using calnoVio.DBObj;
using calnoVio.Report.Model;
using Scenario = calnoVio.Report.Model.Scenario;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Tools;
using calnoVio.ReportCommon;
using static calnoVio.ReportCommon.ReportArgs;
using calnoVio.ScObj;
using calnoVio.StreamBuilder;
using calnoVio.StreamBuilder.Models;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace calnoVio.Report.Reports.SpreadSheets
{
    public class SYRAVIODiscussionListHelper
    {
        /// <summary>
        /// Unit labels for relief pressure, relief temperature and flow rate, taken from the second
        /// space-separated part of the capacity object's quantity strings in the capacity-scenario
        /// FillGroup. Being static, they keep the values from the last capacity group filled, in
        /// this run or an earlier one, and CreateReport passes them on as its unit list.
        /// </summary>
        public static string strReliefPUnits = null;
        public static string strReliefTUnits = null;
        public static string strFlowRateUnits = null;
        /// <summary>
        /// Worker and event args from the current CreateReport call. The static data and row
        /// methods report progress and check for cancellation through them, so CreateReport must
        /// set them before any of those methods run.
        /// </summary>
        static BackgroundWorker bkWorker;
        static DoWorkEventArgs bkEventArgs;
        /// <summary>
        /// Queue of field dictionaries in fill order, one for each record filled by any FillGroup
        /// overload. CreateReport resets it before reading data, and CreateTextOutput writes one
        /// text line per entry, so its count becomes the MaxRow value.
        /// </summary>
        static ArrayList _listForTextFile;
        /// <summary>
        /// Set from InChkEquipVal by CreateReport. When true, GetDataDetailed adds an
        /// equipment-only row for each vessel that no scenario row of the same file has named.
        /// </summary>
        public bool chkEquipVal = false;

        /// <summary>
        /// The columns of a list made from the screen, where no column file chose them: a row's
        /// main fields, under the titles that the sheet styles and flags by.
        /// </summary>
        public static ArrayList DefaultColumns()
        {
            var columns = new ArrayList();
            // Each triple is the title, the '@' field key and the format. The key must match a key
            // that the FillGroup methods add. The format decides whether the cell is a number or a
            // string, and whether the text output quotes the value.
            foreach (string[] c in new[]
            {
                new[] { "File Name", "@FileName", "String" }, new[] { "Scenario Key", "@ScenarioKey", "String" },
                new[] { "Scenario Name", "@ScenarioName", "String" }, new[] { "EQUIPMENT TAG", "@EquipmentTag", "String" },
                new[] { "EQUIPMENT DESCRIPTION", "@EquipmentDescription", "String" }, new[] { "PRD Tag", "@PRDTag", "String" },
                new[] { "Set Pressure", "@SetPressure", "Numeric" }, new[] { "Required Relief Rate ([FLOWRATE UNIT])", "@Rate", "Numeric" },
                new[] { "Required Area ([AREA UNIT])", "@RequiredArea", "Numeric" }, new[] { "Actual Area", "@ActualArea", "Numeric" },
                new[] { "Inlet Line Loss (% of Set P)", "@InletPLoss", "Numeric" }, new[] { "Back Pressure(% of Set P)", "@Backpressure", "Numeric" }
            })
            {
                // ShortName drops the leading '@', so '@SetPressure' becomes 'SetPressure' for the
                // text output's Describe lines. A StyleIndex of -1 leaves the cell unstyled unless
                // its title is one of the four flagged titles. Every default column is 20 wide.
                columns.Add(new DiscussionListColumn { Title = c[0], TitleWithUnit = c[0], ShortName = c[1].Substring(1), UnderlyingField = c[1], Format = c[2], StyleIndex = -1, ColumnWidth = 20 });
            }
            return columns;
        }

        /// <summary>
        /// Create spreadsheet with supplied unit files and generation options
        /// </summary>
        /// <param name="inputFiles">Unit files to extract report data</param>
        /// <param name="outputFull">Output spreadsheet file name</param>
        /// <param name="USCurUnits">Unit system to use when generating spreadsheet data</param>
        /// <param name="bDetailed">Generate detailed report</param>
        /// <param name="bDisplayAllFlow">Include detailed deviceds even if rate not required</param>
        /// <param name="acc">Accuracy</param>
        public string CreateReport(string[] inputFiles
            , string outputFull
            , calnoVio.ioUnit.UnitSystem USCurUnits
            , AccuracyEnum acc
            , bool bDetailed
            , bool bDisplayAllFlow
            , ArrayList selectedColumns
            , BackgroundWorker worker
            , DoWorkEventArgs workerEvents
            , bool continueForUnprepared
            , List<ioUnit.Unit> userDefinedUnits
            , bool InChkEquipVal
            , string IDFile
            , string TPPFile
            , DLColumnOpertator colOperator)
        {

          

            // A non-empty ID bank path switches the shared Global flag to service mode.
            // GetDataDetailed uses this path as the bank only when TPPFile is also given.
            if (!String.IsNullOrEmpty(IDFile))
            {
                Helpers.Global.isService = true;
            }

            chkEquipVal = InChkEquipVal;

            // Kept in static fields because the static data and row methods read them for progress
            // reports and cancellation.
            bkWorker = worker;
            bkEventArgs = workerEvents;

            List<List<string>> list;
            DocumentFormat.OpenXml.Spreadsheet.SheetData sheetData = null;
            DocumentFormat.OpenXml.Spreadsheet.SheetData sheetDataUnits = null;
            // Reset before the data pass so the text output holds only this run's records. The
            // FillGroup methods append to it.
            _listForTextFile = new ArrayList();
            // Returns null only when a single input file fails stream generation. With several
            // files, a failing file is skipped and the others still produce rows.
            list = GetDataDetailed(inputFiles, acc, USCurUnits, bDisplayAllFlow, selectedColumns, continueForUnprepared, userDefinedUnits, IDFile, TPPFile, colOperator);
           
            // The progress bar is set to 100 before the message string goes back to the caller as
            // the error result.
            if (list == null)
            {
                bkWorker.ReportProgress(100, "");
                return "Please prepare the SuperChems™ file before generating report!";
            }

            // Built after the data pass because the three static unit fields are set only while
            // capacity groups are filled. With no capacity rows they hold whatever an earlier fill
            // left, or null.
            List<string> unitList = new List<string>();
            unitList.Add(strReliefPUnits);
            unitList.Add(strReliefTUnits);
            unitList.Add(strFlowRateUnits);

            // The text file is written before the workbook, from the dictionaries queued during
            // the data pass. Its name is the output name with '.xlsx' replaced by '.txt'.
            CreateTextOutput(outputFull, selectedColumns, unitList);
            SpreadsheetDocument document = null;
            try
            {
                // Creates the workbook package at outputFull. The content is built in memory and
                // written when Close is called at the end.
                document = DocumentFormat.OpenXml.Packaging.SpreadsheetDocument.Create(outputFull, DocumentFormat.OpenXml.SpreadsheetDocumentType.Workbook);

                DocumentFormat.OpenXml.Packaging.WorkbookPart workbookPart = document.AddWorkbookPart();
                DocumentFormat.OpenXml.Spreadsheet.Workbook workbook = new DocumentFormat.OpenXml.Spreadsheet.Workbook();
                DocumentFormat.OpenXml.Packaging.WorksheetPart worksheetPart = workbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();
                DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheet = new DocumentFormat.OpenXml.Spreadsheet.Worksheet();
                Columns cols = new Columns();
               
                    // Column widths come from each selected column's ColumnWidth, in selection
                    // order, so they line up with the header and data cells.
                    cols = SetDetailDiscussionSheetCols(cols, selectedColumns);

                // The Columns element is appended before the SheetData, as the worksheet schema
                // requires cols to come before sheetData.
                worksheet.Append(cols);

                // The stylesheet defines the cell formats whose list positions are the StyleIndex
                // values set on header and data cells. See GetCellFormats for that index map.
                DocumentFormat.OpenXml.Packaging.WorkbookStylesPart stylesPart = workbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorkbookStylesPart>();
                stylesPart.Stylesheet = CreateStylesheet();
                stylesPart.Stylesheet.Save();
                // Registers the custom number formats 166 to 170, which several cell formats refer
                // to by id.
                stylesPart.Stylesheet.NumberingFormats = CreateNumberingFormats(stylesPart);

                // Row 1 is the header row, so data rows start at row 2.
                uint rowIndex = 1;

                int units = 0;

                if (units == 0)//want units as last row
                {
                    // The header-row builder also creates the SheetData that every data row is
                    // appended to.
                    sheetData = InsertUnitDetailedDiscussionRow(inputFiles, rowIndex, unitList, bDetailed, selectedColumns);
                    rowIndex++;
                }
                // Counts processed rows from 1 for the progress percentage.
                int r = 1;

                // Holds the percentages already reported, so each multiple of 5 is sent once even
                // when several rows truncate to it.
                ArrayList percentages = new ArrayList();
                foreach (List<string> rowData in list)
                {
                    // If the user cancels, the method returns before the workbook is saved.
                    if (bkWorker.CancellationPending && bkWorker.CancellationPending)
                    {
                        bkEventArgs.Cancel = true;
                        return "cancelled";
                    }
                    // The fraction of rows done, times 100; for example, row 3 of 12 gives 25.
                    double percent = (double)r / (double)list.Count;
                    percent = percent * 100;

                    // Only whole multiples of 5 are reported. With 40 rows, r = 2 gives 5.0 and is
                    // reported, while r = 3 gives 7.5 and is not. With 3 rows the values truncate
                    // to 33, 66 and 100, so only the last row reports.
                    if ((int)percent % 5 == 0 && !percentages.Contains((int)percent))
                    {
                        bkWorker.ReportProgress((int)percent, string.Format("Generating Spreadsheet. ({0}% completed)", Math.Round(percent)));
                        percentages.Add((int)percent);
                    }

                    // Each data row is appended to the header's SheetData at the next row index.
                    // The list order is the order in which GetDataDetailed gathered the rows.
                    if (sheetData != null)
                        InsertDetailDiscussionRow(sheetData, rowIndex, rowData, bDetailed, selectedColumns);
                    rowIndex++;
                    r++;
                }

                // AppendChild places the SheetData after the Columns element added earlier.
                worksheet.AppendChild(sheetData);
                worksheetPart.Worksheet = worksheet;
                worksheetPart.Worksheet.Save();

                Sheets sheets = new Sheets();
                // SheetId values must be unique within the workbook: this sheet is 1 and the file
                // list is 2.
                Sheet sheet = new Sheet() { Id = workbookPart.GetIdOfPart(worksheetPart), SheetId = 1, Name = "Discussion List" };
                sheets.Append(sheet);

                
                //Create the file list sheet
                uint rowFiles = 1;
                // A second worksheet lists the input file names, one per row.
                DocumentFormat.OpenXml.Packaging.WorksheetPart worksheetPartFiles = workbookPart.AddNewPart<DocumentFormat.OpenXml.Packaging.WorksheetPart>();

                DocumentFormat.OpenXml.Spreadsheet.Worksheet worksheetFiles = new DocumentFormat.OpenXml.Spreadsheet.Worksheet();

                Columns colsFiles = new Columns();
                colsFiles = SetFileListSheetCols(colsFiles);
                worksheetFiles.Append(colsFiles);
                // Puts the sheet title in A1 and returns the SheetData that the file rows join.
                sheetDataUnits = InitializeUnitFiles(rowFiles);

                //Other sheets
                rowFiles = 3;
                foreach (string file in inputFiles)
                {
                    // The post-increment gives each file its own row; three files fill rows 3, 4
                    // and 5.
                    InsertFileRow(sheetDataUnits, rowFiles++, file);
                }

                worksheetFiles.AppendChild(sheetDataUnits);
                worksheetPartFiles.Worksheet = worksheetFiles;
                worksheetPartFiles.Worksheet.Save();
                Sheet sheetFiles = new Sheet() { Id = workbookPart.GetIdOfPart(worksheetPartFiles), SheetId = 2, Name = "Unit Files" };
                sheets.Append(sheetFiles);

                // FileVersion is appended before Sheets to follow the workbook element order.
                FileVersion fv = new FileVersion();
                fv.ApplicationName = "Microsoft Office Excel";
                workbook.Append(fv);
                workbook.Append(sheets);

                // The workbook object is attached only after both sheets are registered, and is
                // then saved.
                document.WorkbookPart.Workbook = workbook;

                document.WorkbookPart.Workbook.Save();
                // Close writes the package to disk. If an exception is thrown earlier, the
                // document is disposed below and only the message is returned.
                document.Close();


                // Cleared after Close so that the finally block disposes only a document left open
                // by an exception.
                document = null;


                // Null is the success result. Any string returned is a message for the caller.
                return null;
            }
            catch (Exception exc)
            {
                // Any failure while building the workbook becomes the returned message instead of
                // an exception.
                return exc.Message;
            }
            finally
            {
                if (document != null)
                    document.Dispose();
            }
        }

        /// <summary>
        /// Writes str as numOfLines separate lines: 1 writes it once, 4 writes it four times, and
        /// zero or a negative count writes nothing.
        /// </summary>
        private void AddLines(string str, System.IO.StreamWriter file, int numOfLines)
        {

            if (numOfLines == 1)
            {
                file.WriteLine(str);
            }
            else
            {
                for (int i = 1; i <= numOfLines; i++)
                {
                    file.WriteLine(str);
                }
            }

        }

        /// <summary>
        /// Writes the text companion of the workbook in three passes: a header that describes each
        /// column, one line per queued dictionary, and a closing block. Each pass opens the file in
        /// append mode, so the text is added after whatever the file already held.
        /// </summary>
        private void CreateTextOutput(string outputFull, ArrayList selectedColumns, List<string> listReliefUnits)
        {
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(outputFull.Replace(".xlsx", ".txt"), true))
            {
                try
                {


                    // Header layout: a blank line, the title line, then four blank lines before
                    // the column descriptions.
                    AddLines("", file, 1);
                    AddLines("C SuperChems™ Data Analytics", file, 1);
                    AddLines("", file, 4);
                    int colNumber = 1;
                    // Writes one Describe line per selected column, numbered from 1 in selection
                    // order, with ShortName and TitleWithUnit in double quotes and a double tab
                    // after each field. The first default column gives 'Describe 1', '"FileName"'
                    // and '"File Name"'.
                    foreach (DiscussionListColumn discussionListCol in selectedColumns)
                    {

                        // Cancelling here returns from the whole method, so no data lines and no
                        // closing block are written.
                        if (bkWorker.CancellationPending && bkWorker.CancellationPending)
                        {
                            bkEventArgs.Cancel = true;
                            return;
                        }

                        StringBuilder strDescribe = new StringBuilder();
                        strDescribe.Append("Describe " + colNumber.ToString() + "\t\t");
                        strDescribe.Append("\"" + discussionListCol.ShortName + "\"\t\t");

                        string colTitle = discussionListCol.TitleWithUnit;
                        strDescribe.Append("\"" + colTitle + "\"\t\t");
                        AddLines((strDescribe.ToString()), file, 1);


                        colNumber += 1;
                    }

                    AddLines("", file, 3);


                    // MaxRow counts every queued dictionary, including records that the
                    // spreadsheet leaves out through bRed or the column filters.
                    AddLines("MaxRow = " + _listForTextFile.Count.ToString(), file, 1);
                    AddLines("MaxCol = " + selectedColumns.Count.ToString(), file, 1);
                    AddLines("", file, 2);


                    // The quoted START marks where the data lines begin. The matching END is
                    // written after the data loop.
                    AddLines("\"START\"", file, 1);

                }
                catch (Exception ex)
                {
                    string str = ex.Message;
                }


            }


            // Second pass: one line per dictionary, in the order the FillGroup methods queued
            // them. Progress is reported at multiples of 5 percent, as in the spreadsheet loop.
            int r = 1;

            ArrayList percentages = new ArrayList();
            foreach (Dictionary<string, string> dict in _listForTextFile)
            {
                double percent = (double)r / (double)_listForTextFile.Count;
                percent = percent * 100;

                if ((int)percent % 5 == 0 && !percentages.Contains((int)percent))
                {
                    bkWorker.ReportProgress((int)percent, string.Format("Generating text output. ({0}% completed)", Math.Round(percent)));
                    percentages.Add((int)percent);
                }

                // The file is reopened in append mode for each line, so each line is written and
                // the file closed before the next line.
                using (System.IO.StreamWriter file = new System.IO.StreamWriter(outputFull.Replace(".xlsx", ".txt"), true))
                {
                    StringBuilder lineStr = new StringBuilder();
                    foreach (DiscussionListColumn discussionListCol in selectedColumns)
                    {

                        string d = "";
                        dict.TryGetValue(discussionListCol.UnderlyingField, out d);
                        // String columns are always quoted. Numeric columns stay bare only when
                        // the text parses as a double, so 'NA' becomes "NA" while 12.5 stays 12.5.
                        if (discussionListCol.Format == "String")
                        {
                            d = ("\"" + d + "\"");
                        }
                        else
                        {
                            try
                            {
                                var n = Convert.ToDouble(d);

                            }
                            catch (Exception ex)
                            {
                                d = ("\"" + d + "\"");
                                string err = ex.Message;
                            }

                        }
                        // Each value, including the last, is followed by two tabs, matching the
                        // layout of the Describe lines.
                        lineStr.Append(d);
                        lineStr.Append("\t\t");
                    }



                    AddLines((lineStr.ToString()), file, 1);
                }

                r += 1;
            }
            // Closing block: END, two blank lines, then one Analyze line that numbers every
            // column.
            using (System.IO.StreamWriter file = new System.IO.StreamWriter(outputFull.Replace(".xlsx", ".txt"), true))
            {
                AddLines("\"END\"", file, 1);
                AddLines("", file, 2);

                int analyzeNum = 1;
                StringBuilder str = new StringBuilder();
                str.Append("Analyze ");
                // Three columns give 'Analyze 1,2,3'. No comma follows the last number.
                foreach (DiscussionListColumn discussionListCol in selectedColumns)
                {
                    str.Append(analyzeNum.ToString());
                    if (analyzeNum < selectedColumns.Count)
                    {
                        str.Append(",");
                    }
                    analyzeNum += 1;
                }
                AddLines((str.ToString()), file, 1);

                AddLines("", file, 2);
            }


        }

        /// <summary>
        /// Joins the notes of each simple scenario in the system whose name equals strScName, with
        /// a newline after each note. Returns an empty string when no scenario matches or a match
        /// has no notes. Two scenarios with the same name both contribute, in list order.
        /// </summary>
        private static string GetScenarioRationalle(string strScName, ScSystem system)
        {
            string result = string.Empty;
            foreach (ScenarioSimple sSc in system.AllSimpleScenarioList)
            {

                for (int i = 0; i < sSc.NoteList.Count; i++)
                {
                    if (sSc.Name == strScName)
                    {
                        result = result + sSc.NoteList[i] + "\n";
                    }
                }



            }
            return result;

        }

        /// <summary>
        /// Defines a single custom-width column, A, 100 wide, for the file-name sheet. Only slot 1
        /// of the width array is read.
        /// </summary>
        private static Columns SetFileListSheetCols(Columns cols)
        {
            int[] actualwitdths = new int[15];
            actualwitdths[1] = 100;
            UInt32Value i = (UInt32Value)(uint)1;
            DocumentFormat.OpenXml.Spreadsheet.Column col1 = new DocumentFormat.OpenXml.Spreadsheet.Column();
            col1.Width = actualwitdths[i];
            col1.CustomWidth = true;
            col1.Min = i;
            col1.Max = i;
            cols.Append(col1);

            return cols;
        }

        /// <summary>
        /// Replaces the stylesheet's numbering formats with five custom codes, ids 166 to 170. In
        /// order they are scientific with three decimals, then four, zero, one and two decimals
        /// with thousands separators. Cell formats 2 to 6 and 8 to 11 refer to these ids. Returns
        /// the same collection it sets on the stylesheet.
        /// </summary>
        private static DocumentFormat.OpenXml.Spreadsheet.NumberingFormats CreateNumberingFormats(DocumentFormat.OpenXml.Packaging.WorkbookStylesPart wbsp)
        {

            wbsp.Stylesheet.NumberingFormats = new DocumentFormat.OpenXml.Spreadsheet.NumberingFormats();
            DocumentFormat.OpenXml.Spreadsheet.NumberingFormat nfexp = new DocumentFormat.OpenXml.Spreadsheet.NumberingFormat() { NumberFormatId = 166, FormatCode = StringValue.FromString("0.000E+00") };
            wbsp.Stylesheet.NumberingFormats.Append(nfexp);
            DocumentFormat.OpenXml.Spreadsheet.NumberingFormat nfexp2 = new DocumentFormat.OpenXml.Spreadsheet.NumberingFormat() { NumberFormatId = 167, FormatCode = StringValue.FromString("#,##0.0000") };
            wbsp.Stylesheet.NumberingFormats.Append(nfexp2);
            DocumentFormat.OpenXml.Spreadsheet.NumberingFormat nfexp3 = new DocumentFormat.OpenXml.Spreadsheet.NumberingFormat() { NumberFormatId = 168, FormatCode = StringValue.FromString("#,###0") };
            wbsp.Stylesheet.NumberingFormats.Append(nfexp3);
            DocumentFormat.OpenXml.Spreadsheet.NumberingFormat nfexp4 = new DocumentFormat.OpenXml.Spreadsheet.NumberingFormat() { NumberFormatId = 169, FormatCode = StringValue.FromString("#,##0.0") };
            wbsp.Stylesheet.NumberingFormats.Append(nfexp4);
            DocumentFormat.OpenXml.Spreadsheet.NumberingFormat nfexp5 = new DocumentFormat.OpenXml.Spreadsheet.NumberingFormat() { NumberFormatId = 170, FormatCode = StringValue.FromString("#,##0.00") };
            wbsp.Stylesheet.NumberingFormats.Append(nfexp5);
            return wbsp.Stylesheet.NumberingFormats;


        }

        /// <summary>
        /// Starts the file-list sheet with one title cell in column A of rowIndex. The cell uses
        /// format 1, the bold font on fill 4, which GetFills marks as gray.
        /// </summary>
        private static SheetData InitializeUnitFiles(UInt32Value rowIndex)
        {
            DocumentFormat.OpenXml.Spreadsheet.SheetData retSheetData = new DocumentFormat.OpenXml.Spreadsheet.SheetData();

            string[] cellValues = new string[]
            {
                       "Files Included in Discussion List",

            };
            Row row = new Row() { RowIndex = rowIndex };
            int z = 1;
            UInt32Value k = (UInt32Value)(uint)0;
            string cellReference = string.Format("{0}{1}", Letter(z), rowIndex);
            Cell cell = new Cell() { CellReference = cellReference, StyleIndex = 1 };
            string str1 = cellValues[k];
            cell.CellValue = new CellValue(str1);
            cell.DataType = new EnumValue<CellValues>(CellValues.String);

            row.Append(cell);
            retSheetData.Append(row);



            return retSheetData;
        }

        /// <summary>
        /// Gives each selected column its own Column entry, with Min and Max set to its 1-based
        /// position. Widths are first copied into a 1-based array, so widths 20, 30 and 15 give A =
        /// 20, B = 30 and C = 15.
        /// </summary>
        private static Columns SetDetailDiscussionSheetCols(Columns cols, ArrayList selectedColumns)
        {
            int[] actualwitdths = new int[selectedColumns.Count + 1];
            int i = 1;
            foreach (DiscussionListColumn disCol in selectedColumns)
            {
                actualwitdths[i] = disCol.ColumnWidth;
                i += 1;
            }
            for (UInt32Value j = (UInt32Value)(uint)1; j <= selectedColumns.Count; j++)
            {
                DocumentFormat.OpenXml.Spreadsheet.Column col = new DocumentFormat.OpenXml.Spreadsheet.Column();
                col.Width = actualwitdths[j];
                col.CustomWidth = true;
                col.Min = j;
                col.Max = j;
                cols.Append(col);
            }

            return cols;
        }

        /// <summary>
        /// Same width layout as SetDetailDiscussionSheetCols: column j takes the ColumnWidth of the
        /// j-th selected column.
        /// </summary>
        private static Columns SetDiscussionSheetCols(Columns cols, ArrayList selectedColumns)
        {
            int[] actualwitdths = new int[selectedColumns.Count + 1];
            int i = 1;
            foreach (DiscussionListColumn disCol in selectedColumns)
            {
                actualwitdths[i] = disCol.ColumnWidth;
                i += 1;
            }
            for (UInt32Value j = (UInt32Value)(uint)1; j <= selectedColumns.Count; j++)
            {
                DocumentFormat.OpenXml.Spreadsheet.Column col = new DocumentFormat.OpenXml.Spreadsheet.Column();
                col.Width = actualwitdths[j];
                col.CustomWidth = true;
                col.Min = j;
                col.Max = j;
                cols.Append(col);
            }

            return cols;
        }

        /// <summary>
        /// Get all data from SuperChems™ unit files
        /// </summary>
        /// <param name="files">SuperChems™ unit files</param>
        /// <param name="acc">Required accuracy</param>
        /// <param name="USCurUnits">Unit Syste</param>
        /// <param name="bDisplayAllFlow">Include detailed devices</param>
        /// <param name="columns">Report columns</param>
        /// <param name="continueForUnprepared">Whether to continue report generation without preparing unprepared project files</param>
        /// <param name="userDefinedUnits">User-defined units for generating SuperChems™ unit strings</param>
        /// <param name="IDFile">ID bank file</param>
        /// <param name="TPPFile">TPP bank file</param>
        /// <returns></returns>
        private List<List<string>> GetDataDetailed(string[] files, AccuracyEnum acc, ioUnit.UnitSystem USCurUnits, bool bDisplayAllFlow,
            ArrayList columns, bool continueForUnprepared, List<ioUnit.Unit> userDefinedUnits, string IDFile, string TPPFile, DLColumnOpertator colOperator)
        {
            // Rows collected across all files. Each row is one list of cell strings and flags from
            // a FillDataTable overload.
            List<List<string>> db = new List<List<string>>();

            // The unit settings go into SuperHelper before any file is read, so every value
            // converted later uses them.
            if (USCurUnits == ioUnit.UnitSystem.UserDefined)
            {
                SuperHelper.SetUserDefinedUnits(userDefinedUnits);
            }
            else
            {
                SuperHelper.SetUnitSystem(USCurUnits);
            }
            // Custom banks are used only when both paths are given; otherwise both come from
            // SuperHelper's default paths.
            if (string.IsNullOrEmpty(IDFile) == false && string.IsNullOrEmpty(TPPFile) == false)
            {
                SuperHelper.SetIBank(IDFile);
                SuperHelper.SetTBank(TPPFile);
            }
            else
            {
                SuperHelper.SetIBank(SuperHelper.GetIBankPath());
                SuperHelper.SetTBank(SuperHelper.GetTBankPath());
            }

            // A 1-based file counter for the progress text and percentage. It advances on every
            // path, including skipped and failed files.
            int intFileCount = 1;
            foreach (string file in files)
            {
                try
                {
                    // Percent of files started, rounded; file 2 of 3 reports 67.
                    double percent = (double)intFileCount / (double)files.Length;
                    percent = percent * 100;

                    percent = Math.Round(percent);
                    string fileName = System.IO.Path.GetFileName(file);

                    // A '-dec' suffix is removed only from the name shown in progress. strFileName
                    // below keeps the full name for the rows.
                    if (fileName.EndsWith("-dec"))
                        fileName = fileName.Substring(0, fileName.Length - 4);

                    string progressString = string.Format("Reading [{0}] ({1} of {2})...", fileName, intFileCount, files.Length);

                    bkWorker.ReportProgress((int)percent, progressString);

                    // Cancelling returns the rows gathered so far. The caller's later checks see
                    // the same pending cancellation.
                    if (bkWorker.CancellationPending && bkWorker.CancellationPending)
                    {
                        bkEventArgs.Cancel = true;
                        return db;
                    }

                    // Each file gets its own database, installed as SuperHelper's current one. The
                    // Project built next and every DB lookup in the helpers below read from it, so
                    // files are processed strictly one at a time.
                    DBManager dbTemp = new DBManager(file);

                    string strFileName = System.IO.Path.GetFileName(file);
                    SuperHelper.SetDb(dbTemp);

                    // A new Project replaces the shared ProjectHelper.Project for this file. This
                    // pass constructs it with true, whereas GetData passes false.
                    ProjectHelper.Project = new Project(true);

                    //Generate stream for detailed
                    var streamResult = GenerateStreams(continueForUnprepared);

                    // A non-empty result from GenerateStreams counts as an error. With one input
                    // file the method returns null, which CreateReport turns into its prepare
                    // message. With several files, the file is reported and skipped.
                    if (!string.IsNullOrEmpty(streamResult))
                    {
                        Global.bWarningEncountered = true;
                        streamResult = string.Format("[ERROR]: {0}-{1}", file, streamResult);
                  
                        Tools.Messenger.Show(streamResult, "", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                            MessageBoxDefaultButton.Button1, files.Length != 1, false);

                 
                            bkWorker.ReportProgress((int)percent, streamResult);

               
                        if (files.Length == 1)
                        {
                            return null;
                        }
                        else
                        {
                            intFileCount++;
                            continue;
                        }
                    }

                    // Scenario names already handled in the current system, and vessels already
                    // written anywhere in this file. allVessels decides which vessels still need
                    // an equipment-only row.
                    ArrayList allScName = new ArrayList();
                    List<string> allVessels = new List<string>();
                    foreach (ScSystem sys in ProjectHelper.Project.SystemList)//system.db can't get MAWP when vessel not in any scenario
                    {
                        // Reset per system, so a simple scenario is skipped only when a group in
                        // the same system named it.
                        allScName = new ArrayList();
                        // Systems with scenario groups take the group path. Systems without groups
                        // get one row per simple scenario, with no device.
                        if (sys.ScenarioGroupList.Count > 0)
                        {
                            foreach (ScenarioGroup group in sys.ScenarioGroupList)
                            {

                                try
                                {
                                    // Recording the main scenario's name keeps the matching simple
                                    // scenario out of the later pass. If MainSc is null this line
                                    // throws, and the catch below skips the rest of the group.
                                    allScName.Add(group.MainSc.Name);
                                    // A group with capacity scenarios yields one row per capacity
                                    // scenario. Any other group yields one row per required
                                    // scenario.
                                    if (group.CapList.Count > 0)
                                    {
                                        foreach (CapacityScenario capSc in group.CapList)
                                        {
                                            allScName.Add(capSc.Name);
                                            if (!allVessels.Contains(capSc.VesselName))
                                                allVessels.Add(capSc.VesselName);
                                            // Capacity rows go through the overload that scales
                                            // the group's required rate and area by this device's
                                            // share of the area. The row comes back empty, and is
                                            // left out, when nothing was flagged and
                                            // bDisplayAllFlow is off, or when the filters reject
                                            // it.
                                            List<string> dr = FillDataTable(capSc, strFileName, group, sys, acc, bDisplayAllFlow, columns,colOperator);
                                            if (dr.Count > 0)
                                                db.Add(dr);
                                        }
                                    }
                                    else
                                    {
                                        foreach (Scenario sc in group.GetRequiredScenarios())
                                        {
                                            allScName.Add(sc.Name);
                                            // A required scenario with a relief device is filled
                                            // from that device. One without a device goes through
                                            // the vessel overload with a null vessel, which then
                                            // takes the vessel from the scenario.
                                            if (sc.Piping.ReliefDevice != null)
                                            {
                                                if (!allVessels.Contains(sc.VesselName))
                                                    allVessels.Add(sc.VesselName);
                                                List<string> dr = FillDataTable(sc, sc.Piping.ReliefDevice, group, strFileName, sys, acc, bDisplayAllFlow, columns,colOperator);
                                                if (dr.Count > 0)
                                                    db.Add(dr);
                                            }
                                            else
                                            {
                                                if (!allVessels.Contains(sc.VesselName))
                                                    allVessels.Add(sc.VesselName);
                                                List<string> dr = FillDataTable(sc, group, null, strFileName, sys, acc, bDisplayAllFlow, columns,colOperator);
                                                if (dr.Count > 0)
                                                    db.Add(dr);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Helpers.Global.writeLog("No main scenario found", true, null);

                                    string str = ex.Message;
                                }
                            }

                            // Simple scenarios that no group in this system named get one row per
                            // device on their vessel. A scenario whose vessel has no devices adds
                            // nothing.
                            foreach (ScenarioSimple simpSc in sys.SimpleScenarioList)
                            {
                                if (!allScName.Contains(simpSc.Name))
                                {
                                    foreach (IReliefDevice device in simpSc.Vessel.AllDeviceList)
                                    {
                                        if (!allVessels.Contains(simpSc.VesselName))
                                            allVessels.Add(simpSc.VesselName);
                                        List<string> dr = FillDataTable(simpSc, device, strFileName, sys, acc, bDisplayAllFlow, columns,colOperator);
                                        if (dr.Count > 0)
                                            db.Add(dr);

                                    }
                                }
                            }
                            continue;
                        }
                        else
                        {
                            // The device argument is null here, so the row shows NA for the device
                            // fields.
                            foreach (ScenarioSimple simpSc in sys.SimpleScenarioList)
                            {
                                if (!allVessels.Contains(simpSc.VesselName))
                                    allVessels.Add(simpSc.VesselName);
                                List<string> dr = FillDataTable(simpSc, null, strFileName, sys, acc, bDisplayAllFlow, columns,colOperator);
                                if (dr.Count > 0)
                                    db.Add(dr);

                            }
                        }
                    }

                    // Equipment-only rows come after all scenario rows of the file: one for each
                    // vessel of any system that allVessels does not contain.
                    if (chkEquipVal)
                    {
                        foreach (ScSystem sys in ProjectHelper.Project.SystemList)//system.db can't get MAWP when vessel not in any scenario
                        {
                            foreach (Vessel v in sys.VesselList)
                            {
                                if (!allVessels.Contains(v.Name))
                                {
                                    List<string> dr = FillDataTable(null, null, v, strFileName, sys, acc, bDisplayAllFlow, columns,colOperator);
                                    if (dr.Count > 0)
                                        db.Add(dr);
                                }

                            }
                        }
                    }


                    // The finish message is followed by a line of asterisks of the same length, as
                    // a separator.
                    progressString = string.Format("File {0} Finished. ({1} % completed)", file, Math.Round(percent));

                    bkWorker.ReportProgress((int)percent, progressString);
                    bkWorker.ReportProgress((int)percent, new string('*', progressString.Length));

                    intFileCount++;
                }
                catch (Exception exc)
                {
                    // Any exception while reading the file is reported as a warning and the file
                    // is skipped. Rows already added from that file stay in the result.
                    Global.bWarningEncountered = true;
                    string msg = string.Format("[WARNING]: {0}-{1}", file, exc.Message);

                    Tools.Messenger.Show(msg, "", MessageBoxButtons.OK, MessageBoxIcon.Warning,
                           MessageBoxDefaultButton.Button1, files.Length != 1, false);


                        bkWorker.ReportProgress(0, msg);
                    intFileCount++;
                }
            }

            // Rows from all readable files, in file order; the list is partial if the run was
            // cancelled.
            return db;

        }

        /// <summary>
        /// Decides whether valueToCompare passes one column filter. Ordered comparisons parse both
        /// strings as decimals and fail when either does not parse, so 'NA' never passes
        /// GreaterThan '5'. Between expects 'from*to'. Contains and DoesNotContain compare
        /// lower-cased text.
        /// </summary>
        private static bool CheckFilter(DLFilterType filterType, string filterValue, string valueToCompare)
        {
            decimal filt = 0;
            decimal value = 0;
            Decimal.TryParse(filterValue, out filt);
            Decimal.TryParse(valueToCompare, out value);

            //Not applicable for filters: DLFilterType.Contains,DLFilterType.DoesNotContain,DLFilterType.Between
            if ((filterType != DLFilterType.Contains)
                && (filterType != DLFilterType.DoesNotContain)
                && (filterType != DLFilterType.Between)
                )
            {
                // For the ordered comparisons, a filter or value that does not parse makes this
                // filter fail, instead of comparing as 0.
                if (!Decimal.TryParse(filterValue, out filt))
                { return false; }
                if (!Decimal.TryParse(valueToCompare, out value))
                { return false; }
            }

            switch (filterType)
            {
                case DLFilterType.Equals:
                    return value == filt;
                case DLFilterType.LessThan:
                    return value < filt;
                case DLFilterType.LessThanEqualsTo:
                    return value <= filt;
                case DLFilterType.GreaterThan:
                    return value > filt;
                case DLFilterType.GreaterThanEqualsTo:
                    return value >= filt;
                case DLFilterType.NotEqualsTo:
                    return filt != value;
                case DLFilterType.Between:



                    // Only the first two '*'-separated parts are read. Fewer than two parts
                    // throws, and the exception escapes to GetDataDetailed's catch blocks.
                    string[] betweenFlts = filterValue.Split('*');

                    if (betweenFlts.Length < 2)
                        throw new Exception("Between operator values are not sent properly.");

                    if (!Decimal.TryParse(valueToCompare, out value))
                        return false;

                    decimal from = Convert.ToDecimal(betweenFlts.GetValue(0).ToString());
                    decimal to = Convert.ToDecimal(betweenFlts.GetValue(1).ToString());
                    decimal val = Convert.ToDecimal(valueToCompare);

                    // Both ends are inclusive: '10*20' passes 15 and 20 but not 21.
                    return (val >= from && val <= to);
                case DLFilterType.Contains:
                    // Case-insensitive substring test, done by lower-casing both sides.
                    return valueToCompare.ToLower().Contains(filterValue.ToLower());
                case DLFilterType.DoesNotContain:
                    return !valueToCompare.ToLower().Contains(filterValue.ToLower());

                default:
                    // Any other filter type throws.
                    throw new Exception("Filter not supported.");

            }

        }

        /// <summary>
        /// Fill a dictionary with all data from a capacity scenario.
        /// </summary>
        /// <param name="capSc">capacity scenario</param>
        /// <param name="strFileName">Filename for capSc</param>
        /// <param name="group3">main scenario</param>
        /// <param name="system">Scenario parent</param>
        /// <param name="acc">Required accuracy</param>
        /// <param name="bDisplayAllFlow">Whether to inlcude extra devices even if no flow is needed.</param>
        /// <param name="objcolumns">Column of rows-object that going to be filled</param>
        /// <returns>A dictionary that has all the data from project files</returns>
        private static List<string> FillDataTable(CapacityScenario capSc, String strFileName, ScenarioGroup group3, ScSystem system, AccuracyEnum acc, bool bDisplayAllFlow, ArrayList objcolumns, DLColumnOpertator colOperator)
        {
            string scName;
            bool bRed = false;
            List<List<string>> result2 = new List<List<string>>();
            List<string> tRow = new List<string>();
            // Titles of the selected columns, used only to test for the FILENAME and SCENARIO
            // RATIONALE extras.
            ArrayList columns = new ArrayList();

            foreach (DiscussionListColumn disclist in objcolumns)
            {
                columns.Add(disclist.Title);
            }



            Dictionary<string, string> dict = new Dictionary<string, string>();
            // FillGroup fills the dictionary, sets bRed from the capacity checks and queues the
            // dictionary for the text file.
            dict = FillGroup(capSc, group3, acc, ref dict, ref bRed, system);
            // FillGroup does not set '@FileName' itself, so this Add cannot clash with an existing
            // key.
            dict.Add("@FileName", strFileName);



            // The row is built only when a check flagged the record or the caller asked for all
            // rows; otherwise the empty list tells GetDataDetailed to skip it. Both operands of
            // the non-short-circuit | are plain bools, so both are evaluated.
            if (bRed | bDisplayAllFlow)
            {
                // A column titled exactly 'FILENAME' puts the file name before all column values.
                if (columns.Contains("FILENAME"))
                {
                    tRow.Add(strFileName);
                }

                string temp;
                dict.TryGetValue("@ScName", out temp);
                scName = temp;
                bool checkColumn = false;
                bool filterApplied = false;
                bool cToRless = true;
                // Adds one cell per selected column, in selection order. An '@' field takes its
                // dictionary value, or null when the dictionary lacks the key; any other field
                // gives an empty string.
                foreach (DiscussionListColumn discussionListCol in objcolumns)
                {

                    if (discussionListCol.UnderlyingField.Contains("@"))
                    {
                        dict.TryGetValue(discussionListCol.UnderlyingField, out temp);
                        tRow.Add(temp);

                        // The filters fold into cToRless, which starts true. Under OR it turns
                        // false at the first passing filter; otherwise it stays true only while
                        // every filter passes. With two filters where the first passes and the
                        // second fails, OR ends false and keeps the row; AND ends false, is
                        // inverted to true and clears the row; NOT ends false and keeps the row.
                        if (discussionListCol.isFiltered && discussionListCol.FilterType != DLFilterType.None)
                        {
                            filterApplied = true;
                            checkColumn = CheckFilter(discussionListCol.FilterType, discussionListCol.FilterValue, temp);

                            if (colOperator == DLColumnOpertator.OR)
                            {
                                if (cToRless == true)
                                {
                                    cToRless = (checkColumn == true) ? false : true;
                                }
                            }
                            else
                            {
                                cToRless = (checkColumn == true && cToRless == true) ? true : false;
                            }
                        }

                    }
                    else
                        tRow.Add("");
                }


                // A column titled 'SCENARIO RATIONALE' appends the joined notes of the simple
                // scenarios named like this row's scenario. The notes come after the column values
                // and before the flags.
                if (columns.Contains("SCENARIO RATIONALE"))
                {
                    string redString = string.Empty;
                    foreach (ScenarioSimple sSc in system.AllSimpleScenarioList)
                    {
                        if (sSc.Name == scName)
                        {
                            foreach (string nodeTemp in sSc.NoteList)
                            {
                                redString = redString + nodeTemp + "\n";
                            }
                        }

                    }
                    tRow.Add(redString);
                }

                // The four flag strings, 'True' or 'False', follow the values.
                // InsertDetailDiscussionRow reads them right after one entry per selected column
                // to pick the flagged styles.
                dict.TryGetValue("@RedList0", out temp);
                tRow.Add(temp);

                dict.TryGetValue("@RedList1", out temp);
                tRow.Add(temp);

                dict.TryGetValue("@RedList2", out temp);
                tRow.Add(temp);

                dict.TryGetValue("@RedList3", out temp);
                tRow.Add(temp);
                // AND inverts the final result. A cleared row is the signal to the caller, which
                // only adds rows with Count > 0.
                if (filterApplied)
                {
                    if (colOperator != DLColumnOpertator.OR && colOperator != DLColumnOpertator.NOT)
                    {
                        cToRless = (cToRless == true) ? false : true;
                    }
                    if (cToRless)
                    {                        
                        tRow.Clear();

                    }

                }

            }


            // Empty when the row was not built or was cleared by the filters.
            return tRow;
        }

        /// <summary>
        /// Fill a dictionary with all date from a simple scenario.
        /// </summary>
        /// <param name="simpleScenario">simple scenario</param>
        /// <param name="strFileName">Filename for simpleScenario</param>
        /// <param name="system">Scenario parent</param>
        /// <returns>A dictionary that has all the data from project files</returns>
        private static List<string> FillDataTable(Scenario simpleScenario, IReliefDevice reliefDevice, ScenarioGroup group, String strFileName, ScSystem system, AccuracyEnum acc, bool bDisplayAllFlow, ArrayList objcolumns, DLColumnOpertator colOperator)
        {
            string scName;
            bool bRed = false;

            List<List<string>> result2 = new List<List<string>>();
            List<string> tRow = new List<string>();
            ArrayList columns = new ArrayList();

            foreach (DiscussionListColumn discList in objcolumns)
            {
                columns.Add(discList.Title);
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();
            // The vessel comes from the scenario itself, and reliefDevice decides which device
            // fields FillGroup fills. On this path FillGroup adds no flag entries, so bRed stays
            // false and the row appears only when bDisplayAllFlow is on.
            dict = FillGroup(simpleScenario, simpleScenario.Vessel, reliefDevice, group, acc, ref dict, ref bRed, system);
            dict.Add("@FileName", strFileName);



            if (bRed | bDisplayAllFlow)
            {
                if (columns.Contains("FILENAME"))
                {
                    tRow.Add(strFileName);
                }

                string temp;
                dict.TryGetValue("@ScName", out temp);
                scName = temp;
                bool checkColumn = false;
                bool filterApplied = false;
                bool cToRless = true;
                foreach (DiscussionListColumn discussionListCol in objcolumns)
                {
                    if (discussionListCol.UnderlyingField.Contains("@"))
                    {
                        // A missing key gives a null cell, which the inserter turns into an empty
                        // string.
                        dict.TryGetValue(discussionListCol.UnderlyingField, out temp);
                        tRow.Add(temp);
                        if (discussionListCol.isFiltered && discussionListCol.FilterType != DLFilterType.None)
                        {
                            filterApplied = true;
                            checkColumn = CheckFilter(discussionListCol.FilterType, discussionListCol.FilterValue, temp);
                            if (colOperator == DLColumnOpertator.OR)
                            {
                                if (cToRless == true)
                                {
                                    cToRless = (checkColumn == true) ? false : true;
                                }
                            }
                            else
                            {
                                cToRless = (checkColumn == true && cToRless == true) ? true : false;
                            }
                        }
                    }

                    else
                        tRow.Add("");
                }

                if (columns.Contains("SCENARIO RATIONALE"))
                {
                    string redString = string.Empty;
                    foreach (ScenarioSimple sSc in system.AllSimpleScenarioList)
                    {
                        if (sSc.Name == scName)
                        {
                            foreach (string nodeTemp in sSc.NoteList)
                            {
                                redString = redString + nodeTemp + "\n";
                            }
                        }

                    }
                    tRow.Add(redString);
                }


                // This FillGroup sets no '@RedList' keys, so the four flag entries are null and
                // the inserter uses the unflagged styles.
                dict.TryGetValue("@RedList0", out temp);
                tRow.Add(temp);

                dict.TryGetValue("@RedList1", out temp);
                tRow.Add(temp);

                dict.TryGetValue("@RedList2", out temp);
                tRow.Add(temp);

                dict.TryGetValue("@RedList3", out temp);
                tRow.Add(temp);

                // Same rejection rule as the capacity overload. Under OR the row is cleared when
                // no filter passed. Under AND, or any operator other than OR or NOT, it is cleared
                // when any filter failed. Under NOT it is cleared when all filters passed.
                if (filterApplied)
                {
                    if (colOperator != DLColumnOpertator.OR && colOperator != DLColumnOpertator.NOT)
                    {
                        cToRless = (cToRless == true) ? false : true;
                    }
                    if (cToRless)
                    {
                        tRow.Clear();
                    }

                }

            }


            return tRow;
        }




        /// <summary>
        /// Fills a row for a scenario that has no relief device or, when simpleScenario is null,
        /// for the bare vessel v. The scenario is passed to FillGroup as a ScenarioSimple together
        /// with its own vessel; v is used only when there is no scenario. The row is built and
        /// filtered as in the other overloads.
        /// </summary>
        private static List<string> FillDataTable(Scenario simpleScenario, ScenarioGroup group, Vessel v, String strFileName, ScSystem system, AccuracyEnum acc, bool bDisplayAllFlow, ArrayList objcolumns, DLColumnOpertator colOperator)
        {
            string scName;
            bool bRed = false;

            List<List<string>> result2 = new List<List<string>>();
            List<string> tRow = new List<string>();
            ArrayList columns = new ArrayList();

            foreach (DiscussionListColumn discList in objcolumns)
            {
                columns.Add(discList.Title);
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();

            // With a null scenario the cast passes null through, and FillGroup writes NA for the
            // scenario fields and takes the equipment fields from v.
            if (simpleScenario != null)
                dict = FillGroup((ScenarioSimple)simpleScenario, simpleScenario.Vessel, acc, ref dict, ref bRed, system);
            else
                dict = FillGroup((ScenarioSimple)simpleScenario, v, acc, ref dict, ref bRed, system);

            dict.Add("@FileName", strFileName);



            // This FillGroup never sets bRed, so these rows appear only when bDisplayAllFlow is
            // on.
            if (bRed | bDisplayAllFlow)
            {
                if (columns.Contains("FILENAME"))
                {
                    tRow.Add(strFileName);
                }


                string temp;
                dict.TryGetValue("@ScName", out temp);
                scName = temp;
                bool checkColumn = false;
                bool filterApplied = false;
                bool cToRless = true;
                foreach (DiscussionListColumn discussionListCol in objcolumns)
                {

                    if (discussionListCol.UnderlyingField.Contains("@"))
                    {
                        dict.TryGetValue(discussionListCol.UnderlyingField, out temp);
                        tRow.Add(temp);
                        if (discussionListCol.isFiltered && discussionListCol.FilterType != DLFilterType.None)
                        {
                            filterApplied = true;
                            checkColumn = CheckFilter(discussionListCol.FilterType, discussionListCol.FilterValue, temp);
                            if (colOperator == DLColumnOpertator.OR)
                            {
                                if (cToRless == true)
                                {
                                    cToRless = (checkColumn == true) ? false : true;
                                }
                            }
                            else
                            {
                                cToRless = (checkColumn == true && cToRless == true) ? true : false;
                            }
                        }

                    }

                    else
                        tRow.Add("");
                }

                // For equipment-only rows scName is 'NA', so the rationale stays empty unless a
                // simple scenario is actually named 'NA'.
                if (columns.Contains("SCENARIO RATIONALE"))
                {
                    string redString = string.Empty;
                    foreach (ScenarioSimple sSc in system.AllSimpleScenarioList)
                    {
                        if (sSc.Name == scName)
                        {
                            foreach (string nodeTemp in sSc.NoteList)
                            {
                                redString = redString + nodeTemp + "\n";
                            }
                        }

                    }
                    tRow.Add(redString);
                }


                dict.TryGetValue("@RedList0", out temp);
                tRow.Add(temp);

                dict.TryGetValue("@RedList1", out temp);
                tRow.Add(temp);

                dict.TryGetValue("@RedList2", out temp);
                tRow.Add(temp);

                dict.TryGetValue("@RedList3", out temp);
                tRow.Add(temp);

                if (filterApplied)
                {
                    if (colOperator != DLColumnOpertator.OR && colOperator != DLColumnOpertator.NOT)
                    {
                        cToRless = (cToRless == true) ? false : true;
                    }
                    if (cToRless)
                    {
                        tRow.Clear();
                    }
                }

            }


            return tRow;
        }




        /// <summary>
        /// Fills a row for a simple scenario and one device on its vessel, or for no device when
        /// reliefDevice is null. This overload adds no rationale cell, so the four flag entries
        /// follow the column values directly.
        /// </summary>
        private static List<string> FillDataTable(ScenarioSimple simpleScenario, IReliefDevice reliefDevice, String strFileName, ScSystem system, AccuracyEnum acc, bool bDisplayAllFlow, ArrayList objcolumns, DLColumnOpertator colOperator)
        {
            bool bRed = false;

            List<List<string>> result2 = new List<List<string>>();
            List<string> tRow = new List<string>();
            ArrayList columns = new ArrayList();

            foreach (DiscussionListColumn discList in objcolumns)
            {
                columns.Add(discList.Title);
            }

            Dictionary<string, string> dict = new Dictionary<string, string>();
            dict = FillGroup(simpleScenario, simpleScenario.Vessel, reliefDevice, acc, ref dict, ref bRed, system);
            dict.Add("@FileName", strFileName);



            if (bRed | bDisplayAllFlow)
            {
                if (columns.Contains("FILENAME"))
                {
                    tRow.Add(strFileName);
                }

                string temp;
                dict.TryGetValue("@ScName", out temp);

                bool checkColumn = false;
                bool filterApplied = false;
                bool cToRless = true;
                foreach (DiscussionListColumn discussionListCol in objcolumns)
                {
                    if (discussionListCol.UnderlyingField.Contains("@"))
                    {
                        dict.TryGetValue(discussionListCol.UnderlyingField, out temp);
                        tRow.Add(temp);
                        if (discussionListCol.isFiltered && discussionListCol.FilterType != DLFilterType.None)
                        {
                            filterApplied = true;
                            checkColumn = CheckFilter(discussionListCol.FilterType, discussionListCol.FilterValue, temp);
                            if (colOperator == DLColumnOpertator.OR)
                            {
                                if (cToRless == true)
                                {
                                    cToRless = (checkColumn == true) ? false : true;
                                }
                            }
                            else
                            {
                                cToRless = (checkColumn == true && cToRless == true) ? true : false;
                            }
                        }
                    }

                    else
                        tRow.Add("");
                }


                // Simple-scenario dictionaries carry no '@RedList' keys, so these four cells are
                // null and never select a flagged style.
                dict.TryGetValue("@RedList0", out temp);
                tRow.Add(temp);

                dict.TryGetValue("@RedList1", out temp);
                tRow.Add(temp);

                dict.TryGetValue("@RedList2", out temp);
                tRow.Add(temp);

                dict.TryGetValue("@RedList3", out temp);
                tRow.Add(temp);

                if (filterApplied)
                {
                    if (colOperator != DLColumnOpertator.OR && colOperator != DLColumnOpertator.NOT)
                    {
                        cToRless = (cToRless == true) ? false : true;
                    }
                    if (cToRless)
                    {
                        tRow.Clear();
                    }

                }

            }


            return tRow;
        }

        /// <summary>
        /// Fill a dictionary with all date from a main scenario and some scenario columns.
        /// </summary>
        /// <param name="capSc">capacity scenario</param>
        /// <param name="group3">main scenario</param>
        /// <param name="system">Scenario parent</param>
        /// <param name="acc">Required accuracy</param>
        /// <param name="bRed">if scenario requires extra rate or area</param>
        /// <param name="dict">column of rows-object that going to be filled</param>
        /// <returns>A dictionary that has all the data from project files</returns>
        private static Dictionary<string, string> FillGroup(CapacityScenario capSc, ScenarioGroup group3, AccuracyEnum acc, ref Dictionary<string, string> dict, ref bool bRed, ScSystem system)
        {
            bRed = false;

            int allDataCount = 0;

            double allRequiredArea = 0;
            double allCapacity = 0;
            double allRequiredRate = 0;
            double allActualArea = 0;
            string reliefTString = String.Empty;
            string reliefPString = String.Empty;
            string vaporQuality = String.Empty;
            string vaporMW = String.Empty;



            int capCount = group3.CapList.Count;
            int spareCount = group3.SpareCapList.Count;
            //for OK alert the row
            const int INDEX_RRATE = 0;
            const int INDEX_RAREA = 1;
            const int INDEX_INLET = 2;
            const int INDEX_BACKP = 3;
            List<TurnRedDataNoRow> redDataList = new List<TurnRedDataNoRow>();
            int index = 0;

            // Flags in the order rate, area, inlet loss and back pressure. Each becomes one
            // '@RedList' entry and selects the flagged style of its column.
            bool[] isRedArrray = new bool[4];

            // '@VaporQuality' is added first, from the capacity stream's vapor mass percent.
            FillVaporQuality(dict, capSc);
            IReliefDevice d = capSc.ReliefDevice;
            dict.Add("@ScName", group3.ScName);
            ioUnit.DivQuantity capacity = null;
            ioUnit.DivQuantity requiredRate = null;
            ioUnit.Quantity requiredArea = null;
            ioUnit.Quantity actualArea = null;
            // With a device, the fields come from that device. Without one, the else branch writes
            // NA for most fields and takes the area from the piping's minimum area.
            if (d != null)
            {


                // A device that is not a PRV gets NA for the valve-specific fields but keeps its
                // P&ID number.
                PRV pRD = d as PRV;
                if (pRD == null)
                {
                    dict.Add("@Unit", "NA");
                    dict.Add("@PidNo", d.PidNo);
                    dict.Add("@Model", "NA");
                    dict.Add("@Manufacturer", "NA");
                    dict.Add("@Letter", "NA");
                    dict.Add("@ActualSize", "NA");
                    dict.Add("@Trim", "NA");
                    dict.Add("@KdVapor", "NA");
                    dict.Add("@KdLiquid", "NA");
                    dict.Add("@Kd2p", "NA");
                    dict.Add("@DischargeTo", "NA");
                    dict.Add("@SetPressure", "NA");
                    dict.Add("@Design", "NA");
                    dict.Add("@ProtectedEquipment", "NA");

                    // The equipment tag falls back from the capacity scenario's vessel to the
                    // group's main vessel, and then to NA.
                    if (capSc.Vessel == null)
                    {
                        if (group3.MainVessel == null)
                        {
                            dict.Add("@EquipmentTag", "NA");

                        }
                        else
                        {
                            dict.Add("@EquipmentTag", group3.MainVessel.Name);
                        }
                    }
                    else
                    {
                        dict.Add("@EquipmentTag", capSc.Vessel.Name);
                    }


                    if (capSc.Vessel == null)
                    {
                        if (group3.MainVessel == null)
                        {
                            dict.Add("@EquipmentDescription", "NA");

                        }
                        else
                        {
                            dict.Add("@EquipmentDescription", group3.MainVessel.Desc);
                        }
                    }
                    else
                    {
                        dict.Add("@EquipmentDescription", capSc.Vessel.Desc);
                    }

                    dict.Add("@PRVSize", "NA");
                }
                else
                {

                    dict.Add("@Unit", pRD.Unit);
                    dict.Add("@PidNo", pRD.Pid);
                    dict.Add("@Model", pRD.Model);
                    dict.Add("@Manufacturer", pRD.Manufacturer);
                    dict.Add("@Letter", pRD.Letter);
                    dict.Add("@ActualSize", pRD.FlowArea.Val.ToString());
                    dict.Add("@Trim", pRD.Trim);
                    dict.Add("@KdVapor", pRD.KdGasString);
                    dict.Add("@KdLiquid", pRD.KdLiqString);
                    dict.Add("@Kd2p", pRD.Kd2pString);
                    dict.Add("@DischargeTo", pRD.DischargeTo);
                    dict.Add("@SetPressure", pRD.SetP.Val.ToString());
                    dict.Add("@Design", pRD.DesignType);
                    dict.Add("@ProtectedEquipment", pRD.LineNo);

                    if (capSc.Vessel == null)
                    {
                        if (group3.MainVessel == null)
                        {
                            dict.Add("@EquipmentTag", "NA");

                        }
                        else
                        {
                            dict.Add("@EquipmentTag", group3.MainVessel.Name);
                        }
                    }
                    else
                    {
                        dict.Add("@EquipmentTag", capSc.Vessel.Name);
                    }


                    if (capSc.Vessel == null)
                    {
                        if (group3.MainVessel == null)
                        {
                            dict.Add("@EquipmentDescription", "NA");

                        }
                        else
                        {
                            dict.Add("@EquipmentDescription", group3.MainVessel.Desc);
                        }
                    }
                    else
                    {
                        dict.Add("@EquipmentDescription", capSc.Vessel.Desc);
                    }



                    // The size is three parts joined with no separator: Npsi '3', Letter 'L' and
                    // Npso '4' give '3L4'.
                    dict.Add("@PRVSize", pRD.Npsi + pRD.Letter + pRD.Npso);
                }
                dict.Add("@ScenarioKey", group3.KeyNumber);
                dict.Add("@ScenarioName", group3.ScName);
                try
                {
                    // A NaN pressure gives NA; otherwise '#.##' keeps up to two decimals, so
                    // 12.345 becomes '12.35'. A missing main scenario throws into the catch, which
                    // also writes NA.
                    double syspress = group3.MainSc.SysPress;
                    if (!double.IsNaN(syspress))
                    {
                        string syspressString = syspress.ToString("#.##");
                        dict.Add("@SystemPressure", syspressString);
                    }
                    else
                    {
                        dict.Add("@SystemPressure", "NA");
                    }

                }
                catch (Exception ex)
                {
                    dict.Add("@SystemPressure", "NA");
                    string str = ex.Message;
                }
                // Applicability comes from the first scenario-and-model pair whose scenario name
                // matches the group's name. With no match, the key is not added.
                foreach (var scAndModel in group3.GetScenarioAndModels())
                {
                    if (scAndModel.Item1.Name == group3.ScName)
                    {
                        var model = scAndModel.Item2;
                        if (model.Scenario.IsNotApp)
                        {
                            dict.Add("@ScenarioApplicable", "N");
                        }
                        else
                        {
                            dict.Add("@ScenarioApplicable", "Y");
                        }
                        break;
                    }
                }

                // Ten comment slots: the i-th comment of each protected vessel is appended to slot
                // i with a trailing ';'. Vessels with comments 'a','b' and 'c','d' give
                // '@Comment1' = 'a;c;' and '@Comment2' = 'b;d;'.
                string[] cols2 = new string[]
                {
                        "", "", "", "", "","","","","",""
                };

                if (pRD == null)
                {
                    foreach (Vessel v in d.ProtectedEquip)
                    {
                        for (int i = 0; i < v.Comments.Count; i++)
                        {
                            cols2[i] = cols2[i] + v.Comments[i].ToString() + ";";
                        }


                    }
                }
                else
                {
                    foreach (Vessel v in pRD.ProtectedEquip)
                    {
                        for (int i = 0; i < v.Comments.Count; i++)
                        {
                            cols2[i] = cols2[i] + v.Comments[i].ToString() + ";";
                        }


                    }
                }

                // '@Comment1' to '@Comment10' are added on every call that has a device, left
                // empty where no vessel had that many comments.
                for (int i = 1; i <= 10; i++)
                {
                    dict.Add("@Comment" + i.ToString(), cols2[i - 1]);
                }

                // Piping objects and low-pressure vents skip the inlet and back-pressure checks,
                // as RDs do below.
                bool bNoPRV = d is Piping || (pRD != null && pRD.IsLowPressureVent);//No series areas


                bool isRd = d is RD;//burst area



                dict.Add("@PrdName", d.Name);
                // The actual area is the capacity scenario's own area. It is also the numerator of
                // the derating factor.
                actualArea = capSc.ActualArea;
                dict.Add("@ActualArea", actualArea.Val.ToString());
                allActualArea += actualArea.Val;
                double derate = 1;

                if (group3.MainSc == null || group3.MainSc.RequiredFlowRate == null)
                {
                    dict.Add("@Rate", "");
                }
                else
                {
                    // The derate factor is this device's share of the group's total area, in SI
                    // units. A device of area 2 in a group totalling 8 gives 0.25, so a required
                    // rate of 1000 shows as 250. The same factor scales the required area below.
                    // Without a main scenario or rate, derate stays 1.
                    derate = actualArea.SiVal / group3.TotalAreaSi;
                    requiredRate = group3.MainSc.RequiredFlowRate * derate;
                    dict.Add("@Rate", requiredRate.Val.ToString());
                    allRequiredRate += requiredRate.Val;
                }


                capacity = capSc.CapObj.DeviceCapacity;
                // Capacity is shown only when it is present and valid; otherwise the cell is
                // empty.
                dict.Add("@Capacity", capacity != null && capacity.NotValid == false ? capacity.Val.ToString() : "");

                if (capacity != null && capacity.IsValid)
                    allCapacity += capacity.Val;


                if (bNoPRV || isRd)
                {
                    dict.Add("@InletPLoss", "NA");
                    dict.Add("@Backpressure", "NA");

                }
                else
                {
                    // When a stability scenario exists, it replaces the capacity scenario for the
                    // inlet and back-pressure figures.
                    CapacityScenario sc = (capSc.StabilityScenario == null) ? capSc : capSc.StabilityScenario;
                    bool isRed;
                    double redValue;
                    string inletP = NumberHelper.GetInletPStr(sc, d, acc, out isRed, out redValue);
                    dict.Add("@InletPLoss", inletP);
                    isRedArrray[INDEX_INLET] = isRed;

                    string backP = NumberHelper.GetBackPStr(sc, d, acc, out isRed, out redValue);
                    dict.Add("@Backpressure", backP);
                    isRedArrray[INDEX_BACKP] = isRed;



                }

                if (group3.MainSc == null || group3.MainSc.RequiredArea == null)
                {
                    dict.Add("@RequiredArea", "");
                }
                else
                    if (StringHelper.ToAreaString(group3.MainSc.RequiredArea) == string.Empty)
                {
                    dict.Add("@RequiredArea", "");
                }
                else
                {

                    requiredArea = group3.MainSc.RequiredArea * derate;
                    dict.Add("@RequiredArea", requiredArea.Val.ToString());

                    allRequiredArea += requiredArea.Val;
                }

            }
            else
            {
                dict.Add("@Unit", "NA");
                dict.Add("@PidNo", "NA");
                dict.Add("@Model", "NA");
                dict.Add("@Manufacturer", "NA");
                dict.Add("@Letter", "NA");
                dict.Add("@ActualSize", "NA");
                dict.Add("@Trim", "NA");
                dict.Add("@KdVapor", "NA");
                dict.Add("@KdLiquid", "NA");
                dict.Add("@Kd2p", "NA");
                dict.Add("@DischargeTo", "NA");
                dict.Add("@SetPressure", "NA");
                dict.Add("@Design", "NA");
                dict.Add("@ProtectedEquipment", "NA");
                dict.Add("@EquipmentTag", "NA");

                dict.Add("@EquipmentDescription", "NA");

                dict.Add("@PRVSize", "NA");


                dict.Add("@PRDTag", "NA");
                dict.Add("@SystemPressure", "NA");
                dict.Add("@PrdName", "");

                // Without a device, the actual area is the piping's minimum area and no derating
                // applies: rate and area are the main scenario's full values.
                actualArea = capSc.Piping.MinArea;
                dict.Add("@ActualArea", actualArea.Val.ToString());
                if (group3.MainSc == null)
                {
                    dict.Add("@Rate", "");
                }
                else
                {
                    requiredRate = group3.MainSc.RequiredFlowRate;
                    dict.Add("@Rate", requiredRate.Val.ToString());
                }

                capacity = capSc.CapObj.DeviceCapacity;
                dict.Add("@Capacity", capacity != null && capacity.NotValid == false ? capacity.Val.ToString() : "");

                dict.Add("@InletPLoss", "NA");
                dict.Add("@Backpressure", "NA");
                if (group3.MainSc == null)
                {
                    dict.Add("@RequiredArea", "");
                }
                else
                {
                    requiredArea = group3.MainSc.RequiredArea;
                    dict.Add("@RequiredArea", requiredArea.ToString());
                }

            }

            // Units come from the group's first capacity scenario; GetDataDetailed calls this
            // method only when CapList is non-empty. Each quantity string is split on spaces, so
            // '150 kPa' gives the value '150' and the unit 'kPa'.
            reliefPString = group3.CapList[0].CapObj.ReliefP.ToString();
            string[] reliefPStrings = reliefPString.Split(' ');
            reliefPString = reliefPStrings[0];
            strReliefPUnits = reliefPStrings[1];
            dict.Add("@ReliefP", reliefPString);
            reliefTString = group3.CapList[0].CapObj.ReliefT.ToString();
            string[] reliefTStrings = reliefTString.Split(' ');
            reliefTString = reliefTStrings[0];
            strReliefTUnits = reliefTStrings[1];
            dict.Add("@ReliefT", reliefTString);

            // Only the relief rate's unit is kept, in the static field used for the unit list.
            strFlowRateUnits = group3.CapList[0].CapObj.ReliefRate.ToString().Split(' ')[1];

            vaporMW = capSc.CapStream.MwOrGravity;
            dict.Add("@VaporMw", vaporMW);


            // The rate is flagged when the required rate exceeds capacity by more than 0.001
            // percent of the required rate, in SI units. Required 1000 against capacity 999.995
            // differs by 0.005, under the 0.01 margin, and is not flagged; capacity 999 is
            // flagged. Negative values skip the check.
            if (requiredRate != null && requiredRate.SiVal >= 0 && capacity != null && capacity.SiVal >= 0)
            {
                if (requiredRate.SiVal > capacity.SiVal)
                {
                    if (requiredRate.SiVal - capacity.SiVal > 0.00001 * requiredRate.SiVal)
                    {
                        isRedArrray[INDEX_RRATE] = true;
                    }
                }
            }

            // The area check uses the same relative margin, comparing the required area with the
            // actual area.
            if (requiredArea != null)
            {
                if (requiredArea.SiVal > actualArea.SiVal)
                    if (requiredArea.SiVal - actualArea.SiVal > 0.00001 * requiredArea.SiVal)
                        isRedArrray[INDEX_RAREA] = true;
            }

            if (index++ == 0)
            {
                TurnRedDataNoRow data1No = new TurnRedDataNoRow()
                {
                    RedList = isRedArrray,
                    ShouldMinorsOne = false
                };

                redDataList.Add(data1No);
            }
            else
            {

                TurnRedDataNoRow data2No = new TurnRedDataNoRow()
                {
                    RedList = isRedArrray,
                    ShouldMinorsOne = true
                };


                redDataList.Add(data2No);

            }
            try
            {

                // Without a device, reading Name throws and the catch writes NA through the
                // indexer. The indexer also overwrites the NA already added in the no-device
                // branch, where Add would fail on the duplicate key.
                dict.Add("@PRDTag", capSc.ReliefDevice.Name);


            }
            catch (Exception ex)
            {

                dict["@PRDTag"] = "NA";
                string str = ex.Message;
            }


            string redScString = GetScenarioRationalle(group3.ScName, system);
            dict.Add("@ScRationale", redScString);

            try
            {
                // Molecular weight and gravity are NA when the stream value is NaN or '@VaporMw'
                // is 'NA'. A missing stream throws into the catch, which also writes NA.
                if (double.IsNaN(capSc.CapStream.MwVal) || vaporMW.CompareTo("NA") == 0)
                {
                    dict.Add("@Mw", "NA");
                }
                else
                    dict.Add("@Mw", capSc.CapStream.MwVal.ToString());



            }
            catch (Exception ex)
            {
                dict.Add("@Mw", "NA");
                string str = ex.Message;

            }
            try
            {
                if (double.IsNaN(capSc.CapStream.GravityVal) || vaporMW.CompareTo("NA") == 0)
                {
                    dict.Add("@Sg", "NA");
                }
                else
                    dict.Add("@Sg", capSc.CapStream.GravityVal.ToString());



            }
            catch (Exception ex)
            {
                dict.Add("@Sg", "NA");
                string str = ex.Message;
            }


            // MAWP, volume and liquid level come from DB lookups for the group's main vessel, and
            // read NA when the group has none.
            string mawpString = GetVesselMAWP(group3, system);
            dict.Add("@VesselMAWP", mawpString.ToString());

            // The mixture name is looked up under the group's scenario name, then used as the key
            // prefix for the liquid density.
            string mixtureName = GetMixtureName(group3.ScName, system);
            dict.Add("@MixtureName", mixtureName);
            string liqDensityStr = GetLiquidDensity(mixtureName);
            dict.Add("@LiqDen", liqDensityStr);

            string vesselVolStr = GetVesselVolume(group3, system);
            dict.Add("@VesselVol", vesselVolStr);

            string liquidLevelPercent = GetLiquidLevelPercent(group3, system);
            dict.Add("@LiquidLevelPercent", liquidLevelPercent);

            // Twelve rank fields are added under the group's scenario name.
            dict = AddSYRAVIORank(dict, group3.ScName, system);
            allDataCount++;

            // bRed becomes true when any of the four flags is set.
            foreach (TurnRedDataNoRow data in redDataList)
            {
                if (data.RedList[INDEX_RRATE] || data.RedList[INDEX_RAREA] || data.RedList[INDEX_INLET] || data.RedList[INDEX_BACKP])
                {
                    bRed = true;
                }
            }


            // The flags are stored as 'True' or 'False' strings; FillDataTable copies them into
            // the row's trailing entries.
            dict.Add("@RedList0", redDataList[0].RedList[0].ToString());
            dict.Add("@RedList1", redDataList[0].RedList[1].ToString());
            dict.Add("@RedList2", redDataList[0].RedList[2].ToString());
            dict.Add("@RedList3", redDataList[0].RedList[3].ToString());


            // Queued for the text output whether or not the sheet keeps this row.
            _listForTextFile.Add(dict);
            return dict;
        }

        /// <summary>
        /// Adds twelve rank fields: a value ('txt') and a description ('desc') for Likelihood,
        /// Consequence, Residualrisk, Environmental, Cost and Security. Each is read from the DB by
        /// GetRankInfo under the given scenario name. Dictionary.Add throws on a repeated key, so
        /// this can run only once per dictionary.
        /// </summary>
        private static Dictionary<string, string> AddSYRAVIORank(Dictionary<string, string> dict, string strScName,
            ScSystem system)
        {
            string likelihood = GetLikelihood(strScName, system);
            dict.Add("@Likelihood", $"{likelihood}");

            string likelihoodDesc = GetLikelihoodDesc(strScName, system);
            dict.Add("@LikelihoodDesc", likelihoodDesc);

            string consequence = GetConsequence(strScName, system);
            dict.Add("@Consequence", consequence);

            string consequenceDesc = GetConsequenceDesc(strScName, system);
            dict.Add("@ConsequenceDesc", consequenceDesc);

            string resi = GetResidualrisk(strScName, system);
            dict.Add("@Residualrisk", resi);

            string resiDesc = GetResidualriskDesc(strScName, system);
            dict.Add("@ResidualriskDesc", resiDesc);

            string environmental = GetEnvironmental(strScName, system);
            dict.Add("@Environmental", environmental);

            string environmentalDesc = GetEnvironmentalDesc(strScName, system);
            dict.Add("@EnvironmentalDesc", environmentalDesc);

            string cost = GetCost(strScName, system);
            dict.Add("@Cost", cost);

            string costDesc = GetCostDesc(strScName, system);
            dict.Add("@CostDesc", costDesc);

            string security = GetSecurity(strScName, system);
            dict.Add("@Security", security);

            string securityDesc = GetSecurityDesc(strScName, system);
            dict.Add("@SecurityDesc", securityDesc);

            return dict;
        }

        /// <summary>
        /// Fill a dictionary with all date from a scenario group and some scenario columns.
        /// </summary>
        /// <param name="scenario">A detailed scenario.</param>
        /// <param name="v">Equipment/Vessel.</param>
        /// <param name="reliefDevice">Relief device.</param>
        /// <param name="system">Scenario parent.</param>
        /// <param name="acc">Required accuracy.</param>
        /// <param name="bRed">if scenario requires extra rate or area.</param>
        /// <param name="dict">A dictionary that has all the data from project files.</param>
        /// <returns>A dictionary that has all the data from project files.</returns>
        private static Dictionary<string, string> FillGroup(Scenario scenario, Vessel v, IReliefDevice reliefDevice, ScenarioGroup group, AccuracyEnum acc, ref Dictionary<string, string> dict, ref bool bRed, ScSystem system)
        {
            bRed = false;

            int allDataCount = 0;

            string mawpString = string.Empty;
            string reliefPString = String.Empty;
            string reliefTString = String.Empty;
            string vaporQuality = String.Empty;
            string vaporMW = String.Empty;
            string vaporMwSg = string.Empty;
            string vaporViscosity = string.Empty;
            string vaporCP = string.Empty;
            string vaporK = string.Empty;
            string vaporDensity = string.Empty;
            string liqDensityStr = String.Empty;
            string liqViscStr = String.Empty;
            string liqCpStr = String.Empty;
            string liqKStr = String.Empty;
            string liqSpecVolStr = String.Empty;
            string liqMWString = String.Empty;
            string liquidLevelPercent = String.Empty;

            //for OK alert the row
            const int INDEX_RRATE = 0;
            const int INDEX_RAREA = 1;
            const int INDEX_INLET = 2;
            const int INDEX_BACKP = 3;
            List<TurnRedDataNoRow> redDataList = new List<TurnRedDataNoRow>();
            int index = 0;

            bool[] isRedArrray = new bool[4];

            // Each key is added once: Dictionary.Add throws on a repeated key, so every branch
            // below may add a given key at most once. FillDataTable reads '@ScName' for the
            // rationale lookup.
            dict.Add("@ScName", scenario.Name);

            // A null device makes Name throw, and the catch records NA.
            try
            {
                dict.Add("@PRDTag", reliefDevice.Name);


            }
            catch (Exception ex)
            {

                dict.Add("@PRDTag", "NA");
                string str = ex.Message;
            }

            try
            {
                // System pressure comes from the group's main scenario, not from this scenario. A
                // missing main scenario lands in the catch as NA.
                double syspress = group.MainSc.SysPress;
                if (!double.IsNaN(syspress))
                {
                    string syspressString = syspress.ToString("#.##");
                    dict.Add("@SystemPressure", syspressString);
                }
                else
                {
                    dict.Add("@SystemPressure", "NA");
                }

            }
            catch (Exception ex)
            {
                dict.Add("@SystemPressure", "NA");
                string str = ex.Message;
            }

            // Three branches by device type: PRV, RD, and anything else, including a null device.
            PRV pRD = reliefDevice as PRV;

            if (pRD == null)
            {
                RD rd = reliefDevice as RD;
                if (rd == null)
                {

                    dict.Add("@Unit", "NA");
                    try
                    {
                        // Reading PidNo on a null device throws, and the catch writes NA.
                        dict.Add("@PidNo", reliefDevice.PidNo);


                    }
                    catch (Exception ex)
                    {

                        dict.Add("@PidNo", "NA");
                        string str = ex.Message;
                    }


                    dict.Add("@Model", "NA");
                    dict.Add("@Manufacturer", "NA");
                    dict.Add("@Letter", "NA");
                    dict.Add("@ActualSize", "NA");
                    dict.Add("@Trim", "NA");
                    dict.Add("@KdVapor", "NA");
                    dict.Add("@KdLiquid", "NA");
                    dict.Add("@Kd2p", "NA");
                    dict.Add("@DischargeTo", "NA");
                    dict.Add("@SetPressure", "NA");
                    dict.Add("@Design", "NA");
                    dict.Add("@ProtectedEquipment", "NA");
                    dict.Add("@EquipmentTag", v.Name);
                    dict.Add("@EquipmentDescription", v.Desc);
                    dict.Add("@PRVSize", "NA");
                    dict.Add("@ActualArea", "NA");

                    dict.Add("@RequiredArea", scenario.RequiredArea.Val.ToString());
                    dict.Add("@Rate", scenario.RequiredFlowRate.Val.ToString());
                    dict.Add("@Capacity", "NA");

                    dict.Add("@ReliefP", "NA");
                    dict.Add("@ReliefT", "NA");
                    dict.Add("@VaporQuality", "NA");
                    dict.Add("@InletPLoss", "NA");
                    dict.Add("@Backpressure", "NA");
                }
                else
                {

                    dict.Add("@Unit", rd.Unit);
                    dict.Add("@PidNo", rd.PidNo);
                    dict.Add("@Model", rd.Model);
                    dict.Add("@Manufacturer", rd.Manufacturer);
                    dict.Add("@Letter", "NA");
                    dict.Add("@ActualSize", rd.FlowArea.Val.ToString());
                    dict.Add("@Trim", "NA");
                    dict.Add("@KdVapor", "NA");
                    dict.Add("@KdLiquid", "NA");
                    dict.Add("@Kd2p", "NA");
                    dict.Add("@DischargeTo", rd.RelieveTo);
                    dict.Add("@SetPressure", rd.BurstP.Val.ToString());
                    dict.Add("@Design", rd.Type);
                    dict.Add("@ProtectedEquipment", rd.LineNo);
                    dict.Add("@EquipmentTag", v.Name);
                    dict.Add("@EquipmentDescription", v.Desc);
                    dict.Add("@PRVSize", rd.Nps);
                    dict.Add("@ActualArea", "NA");

                    dict.Add("@ReliefP", "NA");
                    dict.Add("@ReliefT", "NA");

                    // Compared with ioUnit's Null quantities; a required area or rate that equals
                    // Null is shown as NA.
                    if (scenario.RequiredArea == ioUnit.Quantity.Null)
                    {
                        dict.Add("@RequiredArea", "NA");
                    }
                    else
                    {
                        dict.Add("@RequiredArea", scenario.RequiredArea.Val.ToString());
                    }
                    if (scenario.RequiredFlowRate == ioUnit.DivQuantity.Null)
                    {
                        dict.Add("@Rate", "NA");
                    }
                    else
                    {
                        dict.Add("@Rate", scenario.RequiredFlowRate.Val.ToString());
                    }


                    dict.Add("@Capacity", "NA");
                    dict.Add("@VaporQuality", "NA");
                    dict.Add("@InletPLoss", "NA");
                    dict.Add("@Backpressure", "NA");
                }
            }
            else
            {// PRV


                // PRV fields come from the valve. Capacity, relief conditions, actual area and the
                // pressure-loss figures are NA on this path.
                dict.Add("@Unit", pRD.Unit);
                dict.Add("@PidNo", pRD.Pid);
                dict.Add("@Model", pRD.Model);
                dict.Add("@Manufacturer", pRD.Manufacturer);
                dict.Add("@Letter", pRD.Letter);
                dict.Add("@ActualSize", pRD.FlowArea.Val.ToString());
                dict.Add("@Trim", pRD.Trim);
                dict.Add("@KdVapor", pRD.KdGasString);
                dict.Add("@KdLiquid", pRD.KdLiqString);
                dict.Add("@Kd2p", pRD.Kd2pString);
                dict.Add("@DischargeTo", pRD.DischargeTo);
                dict.Add("@SetPressure", pRD.SetP.Val.ToString());
                dict.Add("@Design", pRD.DesignType);
                dict.Add("@ProtectedEquipment", pRD.LineNo);
                dict.Add("@EquipmentTag", v.Name);
                dict.Add("@EquipmentDescription", v.Desc);
                dict.Add("@Rate", scenario.RequiredFlowRate.Val.ToString());
                dict.Add("@Capacity", "NA");

                dict.Add("@ReliefP", "NA");
                dict.Add("@ReliefT", "NA");
          
                dict.Add("@RequiredArea", scenario.RequiredArea.Val.ToString());

                dict.Add("@ActualArea", "NA");

                dict.Add("@VaporQuality", "NA");
                dict.Add("@InletPLoss", "NA");
                dict.Add("@Backpressure", "NA");
                dict.Add("@PRVSize", pRD.Npsi + pRD.Letter + pRD.Npso);

            }
            // The key comes from the group and the name from the scenario.
            dict.Add("@ScenarioKey", group.KeyNumber);
            dict.Add("@ScenarioName", scenario.Name);

            // Applicability is the scenario's own flag: N when it is not applicable, otherwise Y.
            if (scenario.IsNotApp)
            {
                dict.Add("@ScenarioApplicable", "N");
            }
            else
            {
                dict.Add("@ScenarioApplicable", "Y");
            }

            string[] cols2 = new string[]
            {
                    "", "", "", "", "","","","","",""
            };



            // The comments of the scenario's vessel fill the ten slots, one comment per slot, each
            // followed by ';'.
            for (int i = 0; i < v.Comments.Count; i++)
            {
                cols2[i] = cols2[i] + v.Comments[i].ToString() + ";";
            }




            for (int i = 1; i <= 10; i++)
            {
                dict.Add("@Comment" + i.ToString(), cols2[i - 1]);
            }


            dict.Add("@PrdName", reliefDevice.Name);
            // On this path '@VaporMw' holds the literal text 'VaporMw'.
            dict.Add("@VaporMw", "VaporMw");

            string redScString = GetScenarioRationalle(scenario.Name, system);
            dict.Add("@ScRationale", redScString);

            dict.Add("@Mw", "NA");
            dict.Add("@Sg", "NA");

            // MAWP here is the vessel's DesignP value as stored on the object, with no DB lookup
            // and no unit conversion.
            dict.Add("@VesselMAWP", v.DesignP.Val.ToString());
            string mixtureName = GetMixtureName(scenario.Name, system);
            // A mixture named 'Default', in any letter case, gives NA for both the mixture name
            // and the liquid density.
            if (mixtureName.ToUpper().CompareTo("DEFAULT") != 0)
            {
                dict.Add("@MixtureName", mixtureName);
                string liqDensityStr1 = GetLiquidDensity(mixtureName);
                dict.Add("@LiqDen", liqDensityStr1);
            }
            else
            {
                dict.Add("@MixtureName", "NA");
                dict.Add("@LiqDen", "NA");
            }
            // Volume and liquid level are read for the scenario's own vessel.
            string vesselVolume = GetVesselVolume(v, system);
            dict.Add("@VesselVol", vesselVolume);

            string liquidLevelPercent1 = GetLiquidLevelPercent(v, system);
            dict.Add("@LiquidLevelPercent", liquidLevelPercent1);

            allDataCount++;

            // redDataList is empty here, so bRed stays false and the caller keeps the row only
            // when bDisplayAllFlow is on.
            foreach (TurnRedDataNoRow data in redDataList)
            {
                if (data.RedList[INDEX_RRATE] || data.RedList[INDEX_RAREA] || data.RedList[INDEX_INLET] || data.RedList[INDEX_BACKP])
                {
                    bRed = true;
                }
            }


            // The rank lookup uses the scenario name, as the capacity path does.
            dict = AddSYRAVIORank(dict, scenario.Name, system);
            _listForTextFile.Add(dict);
            return dict;
        }

        /// <summary>
        /// Fill a dictionary with all date from a scenario group and some scenario columns.
        /// </summary>
        /// <param name="simpleScenario">A simple scenario.</param>
        /// <param name="v">Equipment/Vessel.</param>
        /// <param name="reliefDevice">Relief device.</param>
        /// <param name="system">Scenario parent.</param>
        /// <param name="acc">Required accuracy.</param>
        /// <param name="bRed">if scenario requires extra rate or area.</param>
        /// <param name="dict">A dictionary that has all the data from project files.</param>
        /// <returns>A dictionary that has all the data from project files.</returns>
        private static Dictionary<string, string> FillGroup(ScenarioSimple simpleScenario, Vessel v, IReliefDevice reliefDevice, AccuracyEnum acc, ref Dictionary<string, string> dict, ref bool bRed, ScSystem system)
        {
            bRed = false;

            int allDataCount = 0;

            string mawpString = string.Empty;
            string reliefPString = String.Empty;
            string reliefTString = String.Empty;
            string vaporQuality = String.Empty;
            string vaporMW = String.Empty;
            string vaporMwSg = string.Empty;
            string vaporViscosity = string.Empty;
            string vaporCP = string.Empty;
            string vaporK = string.Empty;
            string vaporDensity = string.Empty;
            string liqDensityStr = String.Empty;
            string liqViscStr = String.Empty;
            string liqCpStr = String.Empty;
            string liqKStr = String.Empty;
            string liqSpecVolStr = String.Empty;
            string liqMWString = String.Empty;
            string liquidLevelPercent = String.Empty;
            //for OK alert the row
            const int INDEX_RRATE = 0;
            const int INDEX_RAREA = 1;
            const int INDEX_INLET = 2;
            const int INDEX_BACKP = 3;
            List<TurnRedDataNoRow> redDataList = new List<TurnRedDataNoRow>();
            int index = 0;

            bool[] isRedArrray = new bool[4];




            dict.Add("@ScName", simpleScenario.Name);

            try
            {
                dict.Add("@PRDTag", reliefDevice.Name);


            }
            catch (Exception ex)
            {

                dict.Add("@PRDTag", "NA");
                string str = ex.Message;
            }
            try
            {
                double syspress = simpleScenario.SysPress;
                if (!double.IsNaN(syspress))
                {
                    // '{0:#.##}' gives an empty string for zero, or for values that round to zero
                    // such as 0.004, and those become '0'. 12.345 becomes '12.35'.
                    string syspressString = string.Format("{0:#.##}", syspress);
                    if (syspressString.Equals(string.Empty))
                    {
                        syspressString = "0";
                    }
                    dict.Add("@SystemPressure", syspressString);
                }
                else
                {
                    dict.Add("@SystemPressure", "NA");
                }

            }
            catch (Exception ex)
            {
                dict.Add("@SystemPressure", "NA");
                string str = ex.Message;
            }

            // Key, name and applicability come from the simple scenario itself.
            dict.Add("@ScenarioKey", simpleScenario.KeyNumber);
            dict.Add("@ScenarioName", simpleScenario.Name);
            if (simpleScenario.IsNotApp)
            {
                dict.Add("@ScenarioApplicable", "N");
            }
            else
            {
                dict.Add("@ScenarioApplicable", "Y");
            }
            PRV pRD = reliefDevice as PRV;

            // The device branches match the detailed-scenario method, except that every rate and
            // area field is NA here, for PRVs and RDs too.
            if (pRD == null)
            {
                RD rd = reliefDevice as RD;
                if (rd == null)
                {

                    dict.Add("@Unit", "NA");
                    try
                    {
                        dict.Add("@PidNo", reliefDevice.PidNo);


                    }
                    catch (Exception ex)
                    {

                        dict.Add("@PidNo", "NA");
                        string str = ex.Message;
                    }
                    dict.Add("@Model", "NA");
                    dict.Add("@Manufacturer", "NA");
                    dict.Add("@Letter", "NA");
                    dict.Add("@ActualSize", "NA");
                    dict.Add("@Trim", "NA");
                    dict.Add("@KdVapor", "NA");
                    dict.Add("@KdLiquid", "NA");
                    dict.Add("@Kd2p", "NA");
                    dict.Add("@DischargeTo", "NA");
                    dict.Add("@SetPressure", "NA");
                    dict.Add("@Design", "NA");
                    dict.Add("@ProtectedEquipment", "NA");
                    dict.Add("@EquipmentTag", v.Name);
                    dict.Add("@EquipmentDescription", v.Desc);
                    dict.Add("@PRVSize", "NA");
                    dict.Add("@ActualArea", "NA");

                    dict.Add("@RequiredArea", "NA");
                    dict.Add("@Rate", "NA");
                    dict.Add("@Capacity", "NA");

                    dict.Add("@ReliefP", "NA");
                    dict.Add("@ReliefT", "NA");
                    dict.Add("@VaporQuality", "NA");
                    dict.Add("@InletPLoss", "NA");
                    dict.Add("@Backpressure", "NA");
                }
                else
                {

                    dict.Add("@Unit", rd.Unit);
                    dict.Add("@PidNo", rd.PidNo);
                    dict.Add("@Model", rd.Model);
                    dict.Add("@Manufacturer", rd.Manufacturer);
                    dict.Add("@Letter", "NA");
                    dict.Add("@ActualSize", rd.FlowArea.Val.ToString());
                    dict.Add("@Trim", "NA");
                    dict.Add("@KdVapor", "NA");
                    dict.Add("@KdLiquid", "NA");
                    dict.Add("@Kd2p", "NA");
                    dict.Add("@DischargeTo", rd.RelieveTo);
                    dict.Add("@SetPressure", rd.BurstP.Val.ToString());
                    dict.Add("@Design", rd.Type);
                    dict.Add("@ProtectedEquipment", rd.LineNo);
                    dict.Add("@EquipmentTag", v.Name);
                    dict.Add("@EquipmentDescription", v.Desc);
                    dict.Add("@PRVSize", rd.Nps);
                    dict.Add("@ActualArea", "NA");

                    dict.Add("@ReliefP", "NA");
                    dict.Add("@ReliefT", "NA");

                    dict.Add("@RequiredArea", "NA");


                    dict.Add("@Rate", "NA");

                    dict.Add("@Capacity", "NA");
                    dict.Add("@VaporQuality", "NA");
                    dict.Add("@InletPLoss", "NA");
                    dict.Add("@Backpressure", "NA");
                }
            }
            else
            {// PRV


                dict.Add("@Unit", pRD.Unit);
                dict.Add("@PidNo", pRD.Pid);
                dict.Add("@Model", pRD.Model);
                dict.Add("@Manufacturer", pRD.Manufacturer);
                dict.Add("@Letter", pRD.Letter);
                dict.Add("@ActualSize", pRD.FlowArea.Val.ToString());
                dict.Add("@Trim", pRD.Trim);
                dict.Add("@KdVapor", pRD.KdGasString);
                dict.Add("@KdLiquid", pRD.KdLiqString);
                dict.Add("@Kd2p", pRD.Kd2pString);
                dict.Add("@DischargeTo", pRD.DischargeTo);
                dict.Add("@SetPressure", pRD.SetP.Val.ToString());
                dict.Add("@Design", pRD.DesignType);
                dict.Add("@ProtectedEquipment", pRD.LineNo);
                dict.Add("@EquipmentTag", v.Name);
                dict.Add("@EquipmentDescription", v.Desc);
                dict.Add("@Rate", "NA");
                dict.Add("@Capacity", "NA");

                dict.Add("@ReliefP", "NA");
                dict.Add("@ReliefT", "NA");
                dict.Add("@RequiredArea", "NA");

                dict.Add("@ActualArea", "NA");

                dict.Add("@VaporQuality", "NA");
                dict.Add("@InletPLoss", "NA");
                dict.Add("@Backpressure", "NA");
                dict.Add("@PRVSize", pRD.Npsi + pRD.Letter + pRD.Npso);

            }

            string[] cols2 = new string[]
            {
                    "", "", "", "", "","","","","",""
            };


            for (int i = 0; i < v.Comments.Count; i++)
            {
                cols2[i] = cols2[i] + v.Comments[i].ToString() + ";";
            }




            for (int i = 1; i <= 10; i++)
            {
                dict.Add("@Comment" + i.ToString(), cols2[i - 1]);
            }
            // Callers pass a null device for systems without scenario groups; reading Name then
            // throws, and the catch writes NA.
            try
            {
                dict.Add("@PrdName", reliefDevice.Name);


            }
            catch (Exception ex)
            {

                dict.Add("@PrdName", "NA");
                string str = ex.Message;
            }

            dict.Add("@VaporMw", "VaporMw");

            string redScString = GetScenarioRationalle(simpleScenario.Name, system);
            dict.Add("@ScRationale", redScString);

            dict.Add("@Mw", "NA");
            dict.Add("@Sg", "NA");
            // A DesignP of -9999 is shown as NA; any other value is written unconverted.
            if (v.DesignP.Val == -9999)
            {
                dict.Add("@VesselMAWP", "NA");
            }
            else
            {
                dict.Add("@VesselMAWP", v.DesignP.Val.ToString());
            }
            string mixtureName = GetMixtureName(simpleScenario.Name, system);
            if (mixtureName.ToUpper().CompareTo("DEFAULT") != 0)
            {
                dict.Add("@MixtureName", mixtureName);
                string liqDensityStr1 = GetLiquidDensity(mixtureName);
                dict.Add("@LiqDen", liqDensityStr1);
            }
            else
            {
                dict.Add("@MixtureName", "NA");
                dict.Add("@LiqDen", "NA");
            }
            string vesselVolume = GetVesselVolume(v, system);
            dict.Add("@VesselVol", vesselVolume);

            string liquidLevelPercent1 = GetLiquidLevelPercent(v, system);
            dict.Add("@LiquidLevelPercent", liquidLevelPercent1);
            // The rank fields use the simple scenario's name.
            dict = AddSYRAVIORank(dict, simpleScenario.Name, system);
            allDataCount++;

            // No flag entries are added, so bRed ends false.
            foreach (TurnRedDataNoRow data in redDataList)
            {
                if (data.RedList[INDEX_RRATE] || data.RedList[INDEX_RAREA] || data.RedList[INDEX_INLET] || data.RedList[INDEX_BACKP])
                {
                    bRed = true;
                }
            }
            _listForTextFile.Add(dict);
            return dict;
        }
        /// <summary>
        /// Fill a dictionary with all date from a scenario group and some scenario columns.
        /// </summary>
        /// <param name="simpleScenario">A detailed scenario.</param>
        /// <param name="v">Equipment/Vessel.</param>
        /// <param name="system">Scenario parent.</param>
        /// <param name="acc">Required accuracy.</param>
        /// <param name="bRed">if scenario requires extra rate or area.</param>
        /// <param name="dict">A dictionary that has all the data from project files.</param>
        /// <returns>A dictionary that has all the data from project files.</returns>
        private static Dictionary<string, string> FillGroup(ScenarioSimple simpleScenario, Vessel v, AccuracyEnum acc, ref Dictionary<string, string> dict, ref bool bRed, ScSystem system)
        {
            bRed = false;
            string mawpString = string.Empty;
            string vaporQuality = String.Empty;
            string vaporMW = String.Empty;
            string mixtureName = String.Empty;
            string liqDensityStr = String.Empty;
            string vesselVol = string.Empty;
            string liquidLevelPercent = string.Empty;


            // A null scenario marks an equipment-only row: scenario key, name and applicability
            // become NA, and v supplies the equipment fields.
            if (simpleScenario != null)
            {
                dict.Add("@ScName", simpleScenario.Name);
                dict.Add("@ScenarioKey", simpleScenario.KeyNumber);
                dict.Add("@ScenarioName", simpleScenario.Name);
                if (simpleScenario.IsNotApp)
                {
                    dict.Add("@ScenarioApplicable", "N");
                }
                else
                {
                    dict.Add("@ScenarioApplicable", "Y");
                }
            }
            else
            {
                dict.Add("@ScName", "NA");
                dict.Add("@ScenarioKey", "NA");
                dict.Add("@ScenarioName", "NA");
                dict.Add("@ScenarioApplicable", "NA");
            }
            // No device, pressure, rate or area data is filled on this path; all of those fields
            // are NA.
            dict.Add("@PRDTag", "NA");
            dict.Add("@SystemPressure", "NA");


            dict.Add("@Unit", "NA");
            dict.Add("@PidNo", "NA");
            dict.Add("@Model", "NA");
            dict.Add("@Manufacturer", "NA");
            dict.Add("@Letter", "NA");
            dict.Add("@ActualSize", "NA");
            dict.Add("@Trim", "NA");
            dict.Add("@KdVapor", "NA");
            dict.Add("@KdLiquid", "NA");
            dict.Add("@Kd2p", "NA");
            dict.Add("@DischargeTo", "NA");
            dict.Add("@SetPressure", "NA");
            dict.Add("@Design", "NA");
            dict.Add("@ProtectedEquipment", "NA");
            dict.Add("@EquipmentTag", v.Name);
            dict.Add("@EquipmentDescription", v.Desc);

            dict.Add("@PRVSize", "NA");
            dict.Add("@ActualArea", "NA");

            dict.Add("@RequiredArea", "NA");
            dict.Add("@Rate", "NA");
            dict.Add("@Capacity", "NA");
            dict.Add("@ReliefP", "NA");
            dict.Add("@ReliefT", "NA");
            dict.Add("@VaporQuality", "NA");
            dict.Add("@InletPLoss", "NA");
            dict.Add("@Backpressure", "NA");





            string[] cols2 = new string[]
          {
                    "", "", "", "", "","","","","",""
          };


            for (int i = 0; i < v.Comments.Count; i++)
            {
                cols2[i] = cols2[i] + v.Comments[i].ToString() + ";";
            }



            for (int i = 1; i <= 10; i++)
            {
                dict.Add("@Comment" + i.ToString(), cols2[i - 1]);
            }
            dict.Add("@PrdName", "NA");
            dict.Add("@VaporMw", "VaporMw");
            // Rationale, mixture and density need a scenario name, so without a scenario they are
            // NA.
            if (simpleScenario != null)
            {
                string redScString = GetScenarioRationalle(simpleScenario.Name, system);
                dict.Add("@ScRationale", redScString);
                mixtureName = GetMixtureName(simpleScenario.Name, system);
                dict.Add("@MixtureName", mixtureName);
                string liqDensityStr1 = GetLiquidDensity(mixtureName);
                dict.Add("@LiqDen", liqDensityStr1);

            }
            else
            {

                dict.Add("@ScRationale", "NA");
                dict.Add("@MixtureName", "NA");
                dict.Add("@LiqDen", "NA");
            }



            dict.Add("@Mw", "NA");
            dict.Add("@Sg", "NA");
            // MAWP is the vessel's DesignP value as stored on the object.
            dict.Add("@VesselMAWP", v.DesignP.Val.ToString());
            vesselVol = GetVesselVolume(v, system);
            dict.Add("@VesselVol", vesselVol);
            liquidLevelPercent = GetLiquidLevelPercent(v, system);
            dict.Add("@LiquidLevelPercent", liquidLevelPercent);
            // Ranks are looked up by scenario name; equipment-only rows use the vessel name.
            dict = AddSYRAVIORank(dict, simpleScenario != null ? simpleScenario.Name : v.Name, system);
            _listForTextFile.Add(dict);
            return dict;
        }


        /// <summary>
        /// Sums three DB volume entries for the vessel, under the keys
        /// '&lt;vessel&gt;.vessel.i.volumes.Shell.Vt', '.TopH.Vt' and '.BotH.Vt'. The SI total is
        /// then converted to the current volume unit. The vessel's ToString supplies the key
        /// prefix.
        /// </summary>
        private static string GetVesselVolume(Vessel v, ScSystem system)
        {

            DBManager db = SuperHelper.Db;
            string result = string.Empty;
            string strMawp = string.Empty;
            string strVesselName = string.Empty;

            double vesselVol = 0.0;

            strVesselName = v.ToString() + ".vessel.i.volumes.Shell.Vt";
            vesselVol =
                vesselVol +
                db.GetVal(strVesselName);
            strVesselName = v.ToString() + ".vessel.i.volumes.TopH.Vt";
            vesselVol =
                vesselVol +
                db.GetVal(strVesselName);
            strVesselName = v.ToString() + ".vessel.i.volumes.BotH.Vt";
            vesselVol =
                vesselVol +
                db.GetVal(strVesselName);
            vesselVol = UnitTool.Vol_Type.SiToCurrent(vesselVol);
            return vesselVol.ToString();
        }
        /// <summary>
        /// The same three-part sum for the group's main vessel; returns NA when the group has none.
        /// </summary>
        private static string GetVesselVolume(ScenarioGroup scenarioGroup, ScSystem system)
        {

            DBManager db = SuperHelper.Db;
            string result = string.Empty;
            string strMawp = string.Empty;
            string strVesselName = string.Empty;
            Vessel v = scenarioGroup.MainVessel;
            if (v == null)
                return "NA";
            double vesselVol = 0.0;

            if (!string.IsNullOrEmpty(result))
            {
                result = ";";
            }
            strVesselName = v.ToString() + ".vessel.i.volumes.Shell.Vt";
            vesselVol =
                vesselVol +
                db.GetVal(strVesselName);
            strVesselName = v.ToString() + ".vessel.i.volumes.TopH.Vt";
            vesselVol =
                vesselVol +
                db.GetVal(strVesselName);
            strVesselName = v.ToString() + ".vessel.i.volumes.BotH.Vt";
            vesselVol =
                vesselVol +
                db.GetVal(strVesselName);
            vesselVol = UnitTool.Vol_Type.SiToCurrent(vesselVol);
            result = vesselVol.ToString();
            return result;
        }
        /// <summary>
        /// Reads '&lt;vessel&gt;.vessel.i.NormFill' for the main vessel and formats it with two
        /// decimals and group separators, with no unit conversion. In a culture that groups with
        /// commas, 1234.5 becomes '1,234.50'. Returns NA when there is no main vessel.
        /// </summary>
        private static string GetLiquidLevelPercent(ScenarioGroup scenarioGroup, ScSystem system)
        {

            DBManager db = SuperHelper.Db;
            string result = string.Empty;
            string strMawp = string.Empty;
            string strFlName = string.Empty;
            double normFill;
            if (scenarioGroup.MainVessel == null)
                return "NA";
            strFlName = scenarioGroup.MainVessel.ToString() + ".vessel.i.NormFill";
            normFill = db.GetVal(strFlName);
            return normFill.ToString("#,0.00");
        }
        /// <summary>
        /// The same lookup and format for a given vessel.
        /// </summary>
        private static string GetLiquidLevelPercent(Vessel v, ScSystem system)
        {

            DBManager db = SuperHelper.Db;
            string result = string.Empty;
            string strMawp = string.Empty;
            string strFlName = string.Empty;
            double normFill;
            strFlName = v.ToString() + ".vessel.i.NormFill";
            normFill = db.GetVal(strFlName);
            return normFill.ToString("#,0.00");
        }
        /// <summary>
        /// Reads the mixture's '&lt;mixture&gt;.chem.o.rholmix' value and converts it with
        /// UnitTool.ToDensityMass before formatting.
        /// </summary>
        private static string GetLiquidDensity(string strMixName)
        {

            DBManager db = SuperHelper.Db;
            string result = string.Empty;
            result = strMixName + ".chem.o.rholmix";
            double density = db.GetVal(result);
            density = UnitTool.ToDensityMass(density);
            return density.ToString();

        }
        /// <summary>
        /// Reads the description stored under '&lt;scenario&gt;.scenario.i.Mixture'. The result
        /// also serves as the key prefix for the density lookup.
        /// </summary>
        private static string GetMixtureName(string strScName, ScSystem system)
        {

            DBManager db = SuperHelper.Db;
            string result = string.Empty;
            result = strScName + ".scenario.i.Mixture";
            object fsVales = db.GetDesc(result);
            return fsVales.ToString();

        }

        /// <summary>
        /// Reads '&lt;main vessel&gt;.vessel.i.DesignP' from the DB and converts it with
        /// UnitTool.ToP. Returns NA when the group has no main vessel.
        /// </summary>
        private static string GetVesselMAWP(ScenarioGroup scenarioGroup, ScSystem system)
        {

            DBManager db = SuperHelper.Db;
            string result = string.Empty;
            string strMawp = string.Empty;
            string strVesselName = string.Empty;
            if (scenarioGroup.MainVessel == null)
                return "NA";
            strVesselName = scenarioGroup.MainVessel.ToString() + ".vessel.i.DesignP";
            double mawp = db.GetVal(strVesselName);
            mawp = UnitTool.ToP(mawp);
            strMawp = mawp.ToString();
            return strMawp;
        }

        /// <summary>
        /// Each of the twelve wrappers below passes GetRankInfo a fixed rank function and either
        /// the 'txt' or the 'desc' field.
        /// </summary>
        public static string GetSecurityDesc(string strScName, ScSystem system)
        {
            return GetRankInfo(strScName, "Security", "desc");
        }

        public static string GetSecurity(string strScName, ScSystem system)
        {
            return GetRankInfo(strScName, "Security", "txt");
        }

        public static string GetCostDesc(string strScName, ScSystem system)
        {
            return GetRankInfo(strScName, "Cost", "desc");

        }

        public static string GetCost(string strScName, ScSystem system)
        {
            return GetRankInfo(strScName, "Cost", "txt");
        }

        public static string GetEnvironmentalDesc(string strScName, ScSystem system)
        {
            return GetRankInfo(strScName, "Environmental", "desc");
        }

        public static string GetEnvironmental(string strScName, ScSystem system)
        {
            return GetRankInfo(strScName, "Environmental", "txt");
        }

        public static string GetResidualriskDesc(string strScName, ScSystem system)
        {
            return GetRankInfo(strScName, "Residualrisk", "desc");
        }

        public static string GetResidualrisk(string strScName, ScSystem system)
        {
            return GetRankInfo(strScName, "Residualrisk", "txt");
        }

        public static string GetConsequenceDesc(string strScName, ScSystem system)
        {
            return GetRankInfo(strScName, "Consequence", "desc");
        }

        public static string GetConsequence(string strScName, ScSystem system)
        {
            return GetRankInfo(strScName, "Consequence", "txt");
        }

        public static string GetLikelihoodDesc(string strScName, ScSystem system)
        {
            return GetRankInfo(strScName, "Likelihood", "desc");
        }

        public static string GetLikelihood(string strScName, ScSystem system)
        {
            return GetRankInfo(strScName, "Likelihood", "txt");
        }


        /// <summary>
        /// Builds the DB key '&lt;scenario&gt;.scenario.i.rank.&lt;function&gt;.&lt;field&gt;',
        /// such as 'S1.scenario.i.rank.Cost.desc', and returns the description stored there as a
        /// string.
        /// </summary>
        public static string GetRankInfo(string strScName, string strFunction, string strText)
        {
            string result = string.Empty;
            DBManager db = SuperHelper.Db;
            result = string.Empty;
            result = strScName + ".scenario.i.rank." + strFunction + "." + strText;
            object fsVales = db.GetDesc(result);
            result = fsVales.ToString();

            return result;
        }


        /// <summary>
        /// Rebuilds the capacity streams of the project currently held in ProjectHelper. For each
        /// capacity scenario of each PRV, RD and open line, it picks a stream worker by the
        /// scenario's pipe model and sets the scenario's CapStream, then runs the workers in one
        /// batch. Returns an empty string on success, or the batch error text followed by a
        /// newline.
        /// </summary>
        public static string GenerateStreams(bool continueForUnprepared)
        {

            // Device order is PRVs, then RDs, then open lines, and the workers are queued in that
            // order.
            var devices = new List<IReliefDevice>(ProjectHelper.Project.PRVList);
            devices.AddRange(ProjectHelper.Project.RDList);
            devices.AddRange(ProjectHelper.OpenLineList);

            var errStr = new StringBuilder();
            var workers = new List<BaseStreamWorker>();
            var iflowWorkers = new List<IFlowStreamWorker>();

            foreach (var device in devices)
            {
                foreach (var pair in device.ScenarioPairList)
                {
                    var sc = pair.CapSc;
                    string caseStrForPipeStream = "";
                    BaseStreamWorker p;
                    // The case name is the scenario name plus a phase suffix; scenario 'S1' with
                    // 'pipeg' gives 'S1-G-IN' and a vapor stream. 'apilrv' and 'apisteam' use
                    // suffixes without '-IN', and their workers are built without the third
                    // argument.
                    if (sc.PipeModel == "pipeg")
                    {
                        caseStrForPipeStream = string.Format("{0}-G-IN", sc.Name);
                        p = new PipegStreamWorker(sc.Name, caseStrForPipeStream, true);
                        sc.CapStream = new CapacityStream(caseStrForPipeStream, "vap");
                    }
                    else if (sc.PipeModel == "pipel")
                    {
                        caseStrForPipeStream = string.Format("{0}-L-IN", sc.Name);
                        p = new PipelStreamWorker(sc.Name, caseStrForPipeStream, true);
                        sc.CapStream = new CapacityStream(caseStrForPipeStream, "liq");
                    }
                    else if (sc.PipeModel == "pipe2p")
                    {
                        caseStrForPipeStream = string.Format("{0}-2P-IN", sc.Name);
                        p = new Pipe2pStreamWorker(sc.Name, caseStrForPipeStream, true);
                        sc.CapStream = new CapacityStream(caseStrForPipeStream, "2p");
                    }
                    else if (sc.PipeModel == "apigrv")
                    {
                        caseStrForPipeStream = string.Format("{0}-V-IN", sc.Name);
                        p = new Api520VapStreamWorker(sc.Name, caseStrForPipeStream, true);
                        sc.CapStream = new CapacityStream(caseStrForPipeStream, "vap");
                    }
                    else if (sc.PipeModel == "apilrv")
                    {
                        caseStrForPipeStream = string.Format("{0}-L", sc.Name);
                        p = new Api520LiqStreamWorker(sc.Name, caseStrForPipeStream);
                        sc.CapStream = new CapacityStream(caseStrForPipeStream, "liq");
                    }
                    else if (sc.PipeModel == "apisteam")
                    {
                        caseStrForPipeStream = string.Format("{0}-V", sc.Name);
                        p = new Api520SteamStreamWorker(sc.Name, caseStrForPipeStream);
                        sc.CapStream = new CapacityStream(caseStrForPipeStream, "vap");
                    }
                    else if (sc.PipeModel == "iflow")
                    {
                        // For 'iflow', the phase follows the capacity object's FinalPhase: VAPOR
                        // gives '-V-IN', any phase containing LIQUID gives '-L-IN', and anything
                        // else '-2P-IN'. A capacity object that is not an IFlowObj throws.
                        var ifObject = sc.CapObj as IFlowObj;
                        if (ifObject == null)
                            throw new ApplicationException(string.Format("Expect iflow object, but get {0}, for {1}", sc.CapObj.GetType(), sc.Name));

                        if (ifObject.FinalPhase == "VAPOR")
                        {
                            caseStrForPipeStream = string.Format("{0}-V-IN", sc.Name);
                            sc.CapStream = new CapacityStream(caseStrForPipeStream, "vap");
                        }
                        else if (ifObject.FinalPhase.Contains("LIQUID"))
                        {
                            caseStrForPipeStream = string.Format("{0}-L-IN", sc.Name);
                            sc.CapStream = new CapacityStream(caseStrForPipeStream, "liq");
                        }
                        else
                        {
                            caseStrForPipeStream = string.Format("{0}-2P-IN", sc.Name);
                            sc.CapStream = new CapacityStream(caseStrForPipeStream, "2p");
                        }

                        iflowWorkers.Add(new IFlowStreamWorker(sc.Name, caseStrForPipeStream, true));
                        continue;
                    }
                    else
                        continue;
                    workers.Add(p);
                }
            }

            string cleanDeviceName = null; //clean the stream
            try
            {
                // BatchGenerateStream returns null on success and receives continueForUnprepared
                // as given. It reports, through cleanDeviceName, an instance to clean up.
                var result = DoStreamHelper.BatchGenerateStream(workers, continueForUnprepared, out cleanDeviceName);
                if (result != null)
                {
                    errStr.AppendLine(result);
                    return errStr.ToString();
                }
            }
            finally
            {
                // The cleanup runs even when the batch throws, as long as a name was set.
                if (cleanDeviceName != null)
                {
                    DoStreamHelper.CleanInstance(cleanDeviceName);
                }
            }

            return errStr.ToString();
        }

        /// <summary>
        /// Writes the vapor quality as a fraction with two decimals, so a mass percent of 85 gives
        /// '0.85'. The value is empty when the scenario, its stream or the percent is missing or
        /// NaN.
        /// </summary>
        private static void FillVaporQuality(Dictionary<string, string> dict, CapacityScenario capSc)
        {


            if (capSc != null && capSc.CapStream != null && !double.IsNaN(capSc.CapStream.MassPercentVap))
            {
                dict.Add("@VaporQuality", (capSc.CapStream.MassPercentVap / 100).ToString("#,0.00"));
            }
            else
            {
                dict.Add("@VaporQuality", "");
            }
        }



        private static void FillDynamicGroup(ScenarioGroup group3, DynamicBaseObj dObj)
        {

            int times = 0;
            System.Windows.Documents.TableRow inRow = null;

            var dcapSc = group3.DynamicCapacityObject;
            for (int i = 0; i < 4; i++)
            {

                if (dObj.PipingArray[i] != null)
                {


                    Dictionary<string, string> dict = new Dictionary<string, string>();

                }

            }

            if (times > 1)
                inRow.Cells[0].RowSpan = times + 1;




        }

        /// <summary>
        /// Fills the rate, area, capacity and pressure-loss fields for one pipe index of a dynamic
        /// object, each read at the object's MaxFlowIndex2 point. The values are returned in a
        /// RowResult, whose flags CalcRedArray sets. Without a capacity object, capacity and actual
        /// area stay empty and the pressure losses read NA.
        /// </summary>
        private static RowResult FillDynamicRow(DynamicBaseObj dObj, DynamicBaseObj dCapObj, int pipe
            , Dictionary<string, string> dict)
        {
            const int INDEX_RRATE = 0;
            const int INDEX_RAREA = 1;
            const int INDEX_INLET = 2;
            const int INDEX_BACKP = 3;

            RowResult rr = new RowResult();

            Piping capPiping = null;
            Piping scPiping = null;
            if (dCapObj == null)
            {

                double vaporQuality = dObj.GetVaporQuality(pipe, dObj.MaxFlowIndex2);


                dict.Add("@VaporQuality", vaporQuality.ToString("#0.00"));
                dict.Add("@Capacity", "");
                dict.Add("@ActualArea", "");
                dict.Add("@InletPLoss", "NA");
                dict.Add("@Backpressure", "NA");


            }
            else
            {

                double vaporQuality = dCapObj.GetVaporQuality(pipe, dCapObj.MaxFlowIndex2);

                dict.Add("@VaporQuality", vaporQuality.ToString("#,0.00"));
                // Capacity is the capacity object's flow at the same point, converted to mass per
                // time.
                rr.DeviceCapacity = UnitTool.ToMassPerTime(dCapObj.GetFlow(pipe, dCapObj.MaxFlowIndex2));
                dict.Add("@Capacity", StringHelper.ToRateString(rr.DeviceCapacity));
                capPiping = dCapObj.PipingArray[pipe];
                if (capPiping == null)
                {


                    dict.Add("@Capacity", "");
                }
                else
                {
                    // A PRV that uses the derated area reports its DesignArea; any other device
                    // reports its FlowArea.
                    if (capPiping.UseDeratedArea && capPiping.ReliefDevice is Model.PRV)
                    {
                        rr.ActualArea = (capPiping.ReliefDevice as Model.PRV).DesignArea.Val;
                    }
                    else
                    {
                        rr.ActualArea = capPiping.ReliefDevice.FlowArea.Val;
                    }
                }

                if (capPiping.UseDeratedArea && capPiping.ReliefDevice is Model.PRV)
                {
                    rr.ActualArea = (capPiping.ReliefDevice as Model.PRV).DesignArea.Val;
                }
                else
                {
                    rr.ActualArea = capPiping.ReliefDevice.FlowArea.Val;
                }
                dict.Add("@ActualArea", StringHelper.ToAreaString(rr.ActualArea));



                double inletPressure = dCapObj.GetInletPLoss(pipe, dCapObj.MaxFlowIndex2);
                bool isRed;

                dict.Add("@InletPLoss", NumberHelper.GetInletPStr(inletPressure, dCapObj, capPiping.ReliefDevice, out isRed));
                rr.IsRedArray[INDEX_INLET] = isRed;

                double backPressure = dCapObj.GetBackP(pipe, dCapObj.MaxFlowIndex2);
                dict.Add("@Backpressure", NumberHelper.GetBackPStr(
                    backPressure
                    , dCapObj is Dynamic2pObj ? "m2p" : "mugf"
                    , capPiping.ReliefDevice, out isRed));

                rr.IsRedArray[INDEX_BACKP] = isRed;
            }

            //dynamic object - only one capacity scenario


            rr.RequiredRate = UnitTool.ToMassPerTime(dObj.GetFlow(pipe, dObj.MaxFlowIndex2));
            // The required rate is the scenario object's flow at MaxFlowIndex2, converted to mass
            // per time.
            dict.Add("@Rate", StringHelper.ToRateString(rr.RequiredRate));

            scPiping = dObj.PipingArray[pipe];
            // The required area shown is the scenario piping device's own area, or its design area
            // for a PRV that uses the derated area.
            if (scPiping.UseDeratedArea && scPiping.ReliefDevice is Model.PRV)
            {
                rr.RequiredArea = (scPiping.ReliefDevice as Model.PRV).DesignArea.Val;
            }
            else
            {
                rr.RequiredArea = scPiping.ReliefDevice.FlowArea.Val;
            }

            dict.Add("@RequiredArea", StringHelper.ToAreaString(rr.RequiredArea));



            rr.CalcRedArray();

            // '@PrdName' comes from the capacity piping when there is one, otherwise from the
            // scenario piping. The indexer overwrites any value already set.
            Piping piping = capPiping ?? scPiping;
            if (piping.ReliefDevice != null)
                dict["@PrdName"] = piping.ReliefDevice.Name;
            else
                dict["@PrdName"] = "";
            return rr;
        }




        /// <summary>
        /// Turn the text color of different column to red.
        /// </summary>
        /// <param name="row">A DataGridRow that need to be checked if it is red</param>
        /// <param name="redList">the indicator array to mark a column if it should be colored red</param>
        /// <param name="shouldMinorsOne">1 if need to minor 1  to the column number.</param>
        private static void TurnColorForRow(System.Windows.Documents.TableRow row, bool[] redList, bool shouldMinorsOne)
        {
            // The shift moves every target one cell left: the flags map to cells 3, 5, 7 and 8, or
            // to 2, 4, 6 and 7 when shouldMinorsOne is true.
            int MinorOne = shouldMinorsOne == true ? 1 : 0;

            if (redList[0])
            {
                XamlHelper.TurnRed(row.Cells[3 - MinorOne]);
            }
            if (redList[1])
            {
                XamlHelper.TurnRed(row.Cells[5 - MinorOne]);
            }
            if (redList[2])
            {
                XamlHelper.TurnRed(row.Cells[7 - MinorOne]);
            }
            if (redList[3])
            {
                XamlHelper.TurnRed(row.Cells[8 - MinorOne]);
            }


        }

        /// <summary>
        /// Only Fill the ScObject ScName.
        /// </summary>
        /// <param name="group3">the Required scenario group</param>
        private static void FillRequiredOnlyRow(ScenarioGroup group3)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();
            Scenario sc = group3.RequiredSc;
            if (sc == null)
            {
                return;
            }
            dict.Add("@ScName", sc.Name);
            dict.Add("@PrdName", "");
            dict.Add("@VaporQuality", "#,0.00");
            dict.Add("@Capacity", "");
            dict.Add("@ActualArea", "");
            dict.Add("@InletPLoss", "");
            dict.Add("@Backpressure", "");


            bool isTestOk = true;

            try
            {
                double rRate = sc.RequiredFlowRate.Val;
            }
            catch (Exception ex)
            {
                isTestOk = false;
                string tested = ex.Message;
            }
            if (isTestOk)
            {
                dict.Add("@Rate", StringHelper.ToRateString(sc.RequiredFlowRate.Val));
                string strRRValue = StringHelper.ToAreaString(sc.RequiredArea.Val);

                dict.Add("@RequiredArea", strRRValue);


            }

            else
            {
                dict.Add("@Rate", "");
                dict.Add("@RequiredArea", "");
            }

        }


        /// <summary>
        /// Get Data from SuperChems™ project files.
        /// </summary>
        /// <param name="files">The SuperChems™ project files.</param>
        /// <returns>A multi-dimensional table which contain the data from SuperChems™ project files.</returns>
        private static List<List<string>> GetData(string[] files, ArrayList objcolumns)
        {
            List<List<string>> db = new List<List<string>>();
            // Item numbers run across all files, not per file.
            int ItemCount = 1;

            ArrayList columns = new ArrayList();

            foreach (DiscussionListColumn disclist in objcolumns)
            {
                columns.Add(disclist.Title);
            }

            foreach (string file in files)
            {
                DBManager dbTemp = new DBManager(file);

                string strFileName = System.IO.Path.GetFileName(file);
                SuperHelper.SetDb(dbTemp);

                // The project is constructed with false here, unlike the detailed pass.
                ProjectHelper.Project = new Project(false);

                // One row per comment of each vessel, so vessels without comments add no rows.
                foreach (Vessel v in ProjectHelper.Project.VesselList)
                {
                    StringBuilder sbr = new StringBuilder();
                    foreach (IReliefDevice device in v.PrimaryDeviceList)
                    {
                        // Device names are joined with ';' and a newline; two devices give
                        // 'PSV1;', a line break, then 'PSV2'.
                        if (sbr.Length > 0) sbr.AppendLine(";");

                        sbr.Append(device.Name);

                    }

                    string str2 = sbr.ToString();

                    foreach (string commentStr in v.Comments)
                    {
                        List<string> tRow = new List<string>();

                        // Cells are added only for the selected titles, in this fixed order
                        // regardless of the selection order.
                        if (columns.Contains("ITEM #"))
                        {
                            tRow.Add((ItemCount++).ToString() ?? "");
                        }
                        if (columns.Contains("SUPERCHEMS™ PROJECT FILE"))
                        {
                            tRow.Add(strFileName);
                        }

                        if (columns.Contains("EQUIPMENT TAG"))
                        {
                            tRow.Add(v.GetPropValue("Name").ToString());
                        }

                        if (columns.Contains("EQUIPMENT DESCRIPTION"))
                        {
                            tRow.Add(v.GetPropValue("Desc").ToString());
                        }

                        if (columns.Contains("P&ID"))
                        {
                            tRow.Add(v.GetPropValue("PidNo").ToString());
                        }

                        if (columns.Contains("RELIEF DEVICE(S)"))
                        {
                            tRow.Add(str2);
                        }

                        if (columns.Contains("SYSTEM COMMENT"))
                        {
                            tRow.Add(commentStr);
                        }
                        db.Add(tRow);
                    }
                }

            }

            return db;
        }

        /// <summary>
        /// Converts the int to "A"-"I", For the spreadsheet.
        /// </summary>
        /// <param name="intCol">the column as a int.</param>
        /// <returns>The column of a string for.(A, B, C...)</returns>
        private static string Letter(int intCol)
        {
            intCol--;
            var i1 = (intCol / 26 / 26) + 64;
            var i2 = ((intCol / 26) % 26) + 64;
            var i3 = (intCol % 26) + 65;

            return ((char)(i1 > 64 ? i1 : 32)
                    + "" + (char)(i2 > 64 ? i2 : 32)
                    + (char)i3).Trim();
        }

        /// <summary>
        /// Insert all of the data into the Excel spreadsheet.
        /// </summary>
        /// <param name="sheetData">The excel workbook.</param>
        /// <param name="rowIndex">The row being processed.</param>
        /// <param name="list">The row with all the data of a dictionary</param>
        /// <param name="bDetail">Is Detail. A static bool value.</param>
        private static void InsertDiscussionRow(SheetData sheetData, uint rowIndex, List<string> list, bool bDetail, ArrayList columns)
        {

            Row inRow = new Row() { RowIndex = rowIndex };
            sheetData.Append(inRow);
            int j = 1;
            for (int i = 0; i < columns.Count; i++)
            {
                string cellReference = string.Format("{0}{1}", Letter(j++), rowIndex);
                Cell cell = new Cell() { CellReference = cellReference };
                string str1 = RemoveControl(list[i]);

                // The cell type follows the column format. Every cell uses style 0, and its text
                // has control characters removed first.
                if (((DiscussionListColumn)columns[i]).Format == "Numeric")
                {
                    cell.DataType = new EnumValue<CellValues>(CellValues.Number);
                }
                else
                {
                    cell.DataType = new EnumValue<CellValues>(CellValues.String);
                }

                cell.StyleIndex = (0);
                cell.CellValue = new CellValue(str1);
                inRow.InsertAt(cell, i);

            }

        }

        /// <summary>
        /// Writes one data row with a cell per selected column, typed and styled by that column.
        /// Values are read from list in column order, and the four flag strings are expected at
        /// positions columns.Count to columns.Count + 3. Any exception is written to the console
        /// and rethrown to CreateReport, which returns its message.
        /// </summary>
        private static void InsertDetailDiscussionRow(SheetData sheetData, uint rowIndex, List<string> list, bool bDetail, ArrayList columns)
        {
            try
            {
                Row inRow = new Row() { RowIndex = rowIndex };
                sheetData.Append(inRow);
                int j = 1;
                for (int i = 0; i < columns.Count; i++)
                {
                    string cellReference = string.Format("{0}{1}", Letter(j++), rowIndex);
                    Cell cell = new Cell() { CellReference = cellReference };
                    cell.DataType = new EnumValue<CellValues>(CellValues.String);

                    string str1 = list[i];


                    // Null or empty values become empty cells; RemoveControl needs a non-null
                    // string.
                    if (string.IsNullOrEmpty(str1))
                    {
                        str1 = "";
                    }

                    string str = RemoveControl(str1);
                    DiscussionListColumn dlCol = ((DiscussionListColumn)columns[i]);

                    cell.DataType = dlCol.Format == "Numeric" ? new EnumValue<CellValues>(CellValues.Number) : new EnumValue<CellValues>(CellValues.String);

                    // The four flagged titles pick a style by their flag, matching titles without
                    // regard to case. Rate uses 11 when flagged and 6 otherwise, both with format
                    // 170 ('#,##0.00'). Area uses 8 or 3, with 167 ('#,##0.0000'). Inlet loss and
                    // back pressure use 10 or 5, with 169 ('#,##0.0'). The flagged formats differ
                    // from the others only by using font 2, the font with its own RGB color.
                    if (String.Compare(dlCol.Title, "Required Relief Rate ([FLOWRATE UNIT])", true) == 0)
                    {
                        cell.StyleIndex = list[columns.Count] == "True" ? 11U : 6U;
                    }
                    else if (String.Compare(dlCol.Title, "Required Area ([AREA UNIT])", true) == 0)
                    {
                        cell.StyleIndex = list[columns.Count + 1] == "True" ? 8U : 3U;
                    }
                    else if (String.Compare(dlCol.Title, "Inlet Line Loss (% of Set P)", true) == 0)
                    {
                        cell.StyleIndex = list[columns.Count + 2] == "True" ? 10U : 5U;
                    }
                    else if (String.Compare(dlCol.Title, "Back Pressure(% of Set P)", true) == 0)
                    {
                        cell.StyleIndex = list[columns.Count + 3] == "True" ? 10U : 5U;
                    }
                    else
                    if (dlCol.StyleIndex != -1)
                    {
                        cell.StyleIndex = Convert.ToUInt32(dlCol.StyleIndex);
                    }

                    // apply as number if it is numeric column

                    if ((dlCol.Format == "Numeric"))
                    {
                        // Numeric cells whose text does not parse as a double, such as 'NA' or an
                        // empty value, are stored as strings rather than as numbers.
                        try
                        {
                            double t = Convert.ToDouble(str);
                     
                            // Text in exponent form, such as '1.2E-05', switches to style 2, the
                            // scientific format 166 ('0.000E+00'). This replaces any flagged
                            // style.
                            if (str.Contains("E") || str.Contains("E"))
                            {
                                cell.StyleIndex = 2U;
                            }
                            else if (str == "NaN")
                            {
                                cell.DataType = new EnumValue<CellValues>(CellValues.String);
                            }
                        }
                        catch (Exception ex)
                        {
                            cell.DataType = new EnumValue<CellValues>(CellValues.String);
                            string ss = ex.Message;
                        }

                    }

                    cell.CellValue = new CellValue(str);

                    if (i < columns.Count)
                    {
                        inRow.InsertAt(cell, i);
                    }



                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Returns style 5 when bRed is exactly 'False' and 10 for anything else. This is the same
        /// unflagged/flagged pair the pressure-loss columns use.
        /// </summary>
        private static UInt32Value GetStyleIndex(string str, string bRed)
        {
            UInt32Value result = new UInt32Value();
            if (bRed == "False")
            {
                result.Value = 5;
            }
            else
            {
                result.Value = 10;
            }
            return result;

        }

        /// <summary>
        /// Insert the first row ,which is unit row, into the Excel spreadsheet.
        /// </summary>
        /// <param name="inputFiles">Project files.</param>
        /// <param name="rowIndex">The row being processed.</param>
        /// <param name="listReliefUnits">The relief unit strings</param>
        /// <param name="bDetail">A static bool value.</param>
        private static SheetData InsertUnitDetailedDiscussionRow(string[] inputFiles, uint rowIndex
            , List<string> listReliefUnits, bool bDetail, ArrayList objcolumns)
        {
            // Creates the SheetData that CreateReport appends every data row to. The header cells
            // use TitleWithUnit and style 1: the bold font on fill 4, which GetFills marks as
            // gray.
            DocumentFormat.OpenXml.Spreadsheet.SheetData retSheetData = new DocumentFormat.OpenXml.Spreadsheet.SheetData();
            string[] cols = new string[objcolumns.Count];




            int i = 0;

            foreach (DiscussionListColumn disclist in objcolumns)
            {
                string str;

                str = disclist.TitleWithUnit;
                cols[i] = str;
                i += 1;
            }


            Row inRow = new Row() { RowIndex = rowIndex };
            int j = 1;
            for (UInt32Value i2 = 0; i2 < objcolumns.Count; i2++)
            {
                string cellReference = string.Format("{0}{1}", Letter(j++), rowIndex);
                Cell cell = new Cell() { CellReference = cellReference, StyleIndex = 1 };
                string str1 = cols[i2];
                cell.CellValue = new CellValue(str1);
                cell.DataType = new EnumValue<CellValues>(CellValues.String);


                inRow.Append(cell);
            }
            
            retSheetData.Append(inRow);



            return retSheetData;


        }   

        /// <summary>
        /// Builds a header row like InsertUnitDetailedDiscussionRow, but from the plain Title, in a
        /// new SheetData.
        /// </summary>
        private static SheetData InsertUnitDiscussionRow(string[] inputFiles, uint rowIndex, List<string> list, bool bDetail, ArrayList objcolumns)
        {
            DocumentFormat.OpenXml.Spreadsheet.SheetData retSheetData = new DocumentFormat.OpenXml.Spreadsheet.SheetData();

            string[] cols = new string[objcolumns.Count];

            int i = 0;


            ArrayList columns = new ArrayList();

            foreach (DiscussionListColumn disclist in objcolumns)
            {
                columns.Add(disclist.Title);
            }

            foreach (string str1 in columns)
            {
                cols[i] = str1;
                i += 1;
            }

            Row inRow = new Row() { RowIndex = rowIndex };
            int j = 1;
            for (UInt32Value i2 = 0; i2 < columns.Count; i2++)
            {
                string cellReference = string.Format("{0}{1}", Letter(j++), rowIndex);
                Cell cell = new Cell() { CellReference = cellReference };
                cell.CellValue = new CellValue(Convert.ToString(cols[i2]));
                cell.DataType = (CellValues.String);
                cell.StyleIndex = 1;
                inRow.Append(cell);
            }

            retSheetData.Append(inRow);

            return retSheetData;
        }

        /// <summary>
        /// Drops control characters except newline and carriage return, so 'A', tab, 'B' becomes
        /// 'AB'. The newlines that join rationale notes stay.
        /// </summary>
        private static string RemoveControl(string str)
        {
            StringBuilder strBld = new StringBuilder();

            foreach (char ch in str)
            {
                if (!Char.IsControl(ch) || ch == '\n' || ch == '\r')
                {
                    strBld.Append(ch);
                }
            }

            return strBld.ToString();
        }

        /// <summary>
        /// Insert the file names into the sheet of the Excel spreadsheet.
        /// </summary>
        /// <param name="sheetData">The excel workbook.</param>
        /// <param name="rowIndex">The row being processed.</param>
        /// <param name="file"></param>
        private static void InsertFileRow(SheetData sheetData, uint rowIndex, string file)
        {
            Row inRow = new Row() { RowIndex = rowIndex };

            sheetData.Append(inRow);
            string cellReference = string.Format("A{0}", rowIndex);
            Cell cell = new Cell() { CellReference = cellReference };

            // Only the file name is written, without its directory.
            cell.CellValue = new CellValue(System.IO.Path.GetFileName(file));
            cell.DataType = new EnumValue<CellValues>(CellValues.String);

            inRow.InsertAt(cell, 0);
        }

        #region styleRegion
        /// <summary>
        /// Assembles the stylesheet in schema order: fonts, fills, borders, cell style formats,
        /// cell formats, cell styles, differential formats, table styles, then the extension list.
        /// Cell formats refer to fonts, fills and borders by their position in those lists, so
        /// reordering GetFonts or GetFills changes every style that uses them.
        /// </summary>
        private static Stylesheet CreateStylesheet()
        {
            Fonts fonts = null;
            Fills fills = null;
            Borders borders = null;
            CellStyleFormats cellStyleFormats = null;
            CellFormats cellFormats = null;
            CellStyles cellStyles = null;




            // Marks x14ac as ignorable, so readers that do not know that namespace can still open
            // the file.
            Stylesheet stylesheet1 = new Stylesheet() { MCAttributes = new MarkupCompatibilityAttributes() { Ignorable = "x14ac" } };
            stylesheet1.AddNamespaceDeclaration("mc", "http://schemas.openxmlformats.org/markup-compatibility/2006");
            stylesheet1.AddNamespaceDeclaration("x14ac", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac");



            fills = GetFills();


            borders = GetBorders();


            cellFormats = GetCellFormats();

            cellStyles = GetCellStyles();



            DocumentFormat.OpenXml.Spreadsheet.DifferentialFormats differentialFormats1 = new DocumentFormat.OpenXml.Spreadsheet.DifferentialFormats() { Count = (UInt32Value)0U };
            // No table or differential formats are defined; the defaults name built-in table and
            // pivot styles.
            DocumentFormat.OpenXml.Spreadsheet.TableStyles tableStyles1 = new DocumentFormat.OpenXml.Spreadsheet.TableStyles() { Count = (UInt32Value)0U, DefaultTableStyle = "TableStyleMedium2", DefaultPivotStyle = "PivotStyleMedium9" };

            StylesheetExtensionList stylesheetExtensionList1 = new StylesheetExtensionList();

            StylesheetExtension stylesheetExtension2 = new StylesheetExtension() { Uri = "{EB79DEF2-80B8-43e5-95BD-54CBDDF9020C}" };
            stylesheetExtension2.AddNamespaceDeclaration("x14", "http://schemas.microsoft.com/office/spreadsheetml/2009/9/main");
            DocumentFormat.OpenXml.Office2010.Excel.SlicerStyles slicerStyles1 = new DocumentFormat.OpenXml.Office2010.Excel.SlicerStyles() { DefaultSlicerStyle = "SlicerStyleLight1" };

            stylesheetExtension2.Append(slicerStyles1);

            stylesheetExtensionList1.Append(stylesheetExtension2);

            fonts = GetFonts();

            stylesheet1.Append(fonts);
            stylesheet1.Append(fills);
            stylesheet1.Append(borders);
            stylesheet1.Append(cellStyleFormats);
            stylesheet1.Append(cellFormats);
            stylesheet1.Append(cellStyles);

            stylesheet1.Append(differentialFormats1);
            stylesheet1.Append(tableStyles1);
            stylesheet1.Append(stylesheetExtensionList1);

            return stylesheet1;



        }

        /// <summary>
        /// Three fonts, referenced by position: 0 is regular, 1 adds Bold, and 2 uses an explicit
        /// RGB color instead of theme color 1. Font 1 serves the header style and font 2 the
        /// flagged number styles.
        /// </summary>
        private static Fonts GetFonts()
        {
            Fonts fonts = new Fonts() { Count = (UInt32Value)2U, KnownFonts = true };

            Font font = new Font();
            FontSize fontSize = new FontSize() { Val = 11 };
            Color color = new Color() { Theme = (UInt32Value)1U };
            FontName fontName = new FontName() { Val = "Times New Roman" };
            FontFamilyNumbering fontFamilyNumbering = new FontFamilyNumbering() { Val = 2 };
            FontScheme fontScheme = new FontScheme() { Val = FontSchemeValues.Minor };

            font.Append(fontSize);
            font.Append(color);
            font.Append(fontName);
            font.Append(fontFamilyNumbering);
            font.Append(fontScheme);

            Font font2 = new Font();
            FontSize fontSize2 = new FontSize() { Val = 11 };
            Color color2 = new Color() { Theme = (UInt32Value)1U };
            FontName fontName2 = new FontName() { Val = "Times New Roman" };
            FontFamilyNumbering fontFamilyNumbering2 = new FontFamilyNumbering() { Val = 2 };
            FontScheme fontScheme2 = new FontScheme() { Val = FontSchemeValues.Minor };
            Bold bold2 = new Bold();

            font2.Append(fontSize2);
            font2.Append(color2);
            font2.Append(fontName2);
            font2.Append(fontFamilyNumbering2);
            font2.Append(fontScheme2);
            font2.Append(bold2);


            Font font3 = new Font();
            FontSize fontSize3 = new FontSize() { Val = 11 };
            Color color3 = new Color() { Rgb = "FFFF0000" };
            FontName fontName3 = new FontName() { Val = "Times New Roman" };
            FontFamilyNumbering fontFamilyNumbering3 = new FontFamilyNumbering() { Val = 2 };
            FontScheme fontScheme3 = new FontScheme() { Val = FontSchemeValues.Minor };

            font3.Append(fontSize3);
            font3.Append(color3);
            font3.Append(fontName3);
            font3.Append(fontFamilyNumbering3);
            font3.Append(fontScheme3);
            fonts.Append(font);
            fonts.Append(font2);
            fonts.Append(font3);
            return fonts;

        }

        /// <summary>
        /// Fill positions used by the cell formats: 0 none and 1 gray125, the two fills a
        /// spreadsheet reserves at the start, then solid fills at 2 to 6. Format 1 uses fill 4 and
        /// format 7 uses fill 6.
        /// </summary>
        private static Fills GetFills()
        {
            Fills fills = new Fills() { Count = (UInt32Value)6U };

            Fill fill = new Fill();
            PatternFill patternFill = new PatternFill() { PatternType = PatternValues.None };

            fill.Append(patternFill);


            Fill fill2 = new Fill();
            PatternFill patternFill2 = new PatternFill() { PatternType = PatternValues.Gray125 };

            fill2.Append(patternFill2);

            Fill fill3 = new Fill();
            PatternFill patternFill3 = new PatternFill() { PatternType = PatternValues.Solid };
            ForegroundColor foregroundColor3 = new ForegroundColor() { Rgb = "FFFF0000" };
            BackgroundColor backgroundColor3 = new BackgroundColor() { Indexed = (UInt32Value)64U };

            patternFill3.Append(foregroundColor3);
            patternFill3.Append(backgroundColor3);

            fill3.Append(patternFill3);

            Fill fill4 = new Fill();
            PatternFill patternFill4 = new PatternFill() { PatternType = PatternValues.Solid };
            ForegroundColor foregroundColor4 = new ForegroundColor() { Rgb = "FF0070C0" };
            BackgroundColor backgroundColor4 = new BackgroundColor() { Indexed = (UInt32Value)64U };

            patternFill4.Append(foregroundColor4);
            patternFill4.Append(backgroundColor4);
            fill4.Append(patternFill4);

            Fill fill5 = new Fill();
            PatternFill patternFill5 = new PatternFill() { PatternType = PatternValues.Solid };
            ForegroundColor foregroundColor5 = new ForegroundColor() { Rgb = "FFD9D9D9" };//gray
            BackgroundColor backgroundColor5 = new BackgroundColor() { Indexed = (UInt32Value)64U };

            patternFill5.Append(foregroundColor5);
            patternFill5.Append(backgroundColor5);
            fill5.Append(patternFill5);

            Fill fill6 = new Fill();
            PatternFill patternFill6 = new PatternFill() { PatternType = PatternValues.Solid };
            ForegroundColor foregroundColor6 = new ForegroundColor() { Rgb = "FFD9D9D9" };//gray
            BackgroundColor backgroundColor6 = new BackgroundColor() { Indexed = (UInt32Value)64U };

            patternFill6.Append(foregroundColor6);
            patternFill6.Append(backgroundColor6);
            fill6.Append(patternFill6);

            Fill fill7 = new Fill();
            PatternFill patternFill7 = new PatternFill() { PatternType = PatternValues.Solid };
            ForegroundColor foregroundColor7 = new ForegroundColor() { Rgb = "FFFFA500" };//orange
            BackgroundColor backgroundColor7 = new BackgroundColor() { Indexed = (UInt32Value)64U };

            patternFill7.Append(foregroundColor7);
            patternFill7.Append(backgroundColor7);
            fill7.Append(patternFill7);


            fills.Append(fill);
            fills.Append(fill2);
            fills.Append(fill3);
            fills.Append(fill4);
            fills.Append(fill5);
            fills.Append(fill6);
            fills.Append(fill7);

            return fills;
        }

        /// <summary>
        /// One empty border at position 0; every cell format references it.
        /// </summary>
        private static Borders GetBorders()
        {
            Borders borders = new Borders() { Count = (UInt32Value)1U };

            Border border = new Border();
            LeftBorder leftBorder = new LeftBorder();
            RightBorder rightBorder = new RightBorder();
            TopBorder topBorder = new TopBorder();
            BottomBorder bottomBorder = new BottomBorder();
            DiagonalBorder diagonalBorder = new DiagonalBorder();

            border.Append(leftBorder);
            border.Append(rightBorder);
            border.Append(topBorder);
            border.Append(bottomBorder);
            border.Append(diagonalBorder);

            borders.Append(border);
            return borders;
        }

        /// <summary>
        /// A format's position in this list is the StyleIndex a cell uses. 0 is plain; 1 is the
        /// bold header on fill 4; 2 is scientific (166); 3 to 6 use number formats 167 to 170; 7
        /// uses fill 6; 8 to 11 use formats 167 to 170 with font 2. The variable names do not
        /// follow these positions. Every format wraps text and centers it horizontally.
        /// </summary>
        private static CellFormats GetCellFormats()
        {
            CellFormats cellFormats = new CellFormats() { Count = (UInt32Value)7U };
            CellFormat cellFormat = new CellFormat() { BorderId = (UInt32Value)0U, FillId = (UInt32Value)0U, FontId = (UInt32Value)0U, NumberFormatId = (UInt32Value)0U, FormatId = (UInt32Value)0U };
            CellFormat cellFormat2 = new CellFormat() { BorderId = (UInt32Value)0U, FillId = (UInt32Value)4U, FontId = (UInt32Value)1U, NumberFormatId = (UInt32Value)0U, FormatId = (UInt32Value)0U, ApplyFill = true, ApplyAlignment = true, ApplyNumberFormat = true };
            CellFormat cellFormat5 = new CellFormat() { BorderId = (UInt32Value)0U, FillId = (UInt32Value)0U, FontId = (UInt32Value)0U, NumberFormatId = (UInt32Value)166U, FormatId = (UInt32Value)0U, ApplyFill = true, ApplyAlignment = true, ApplyNumberFormat = true };
            CellFormat cellFormat6 = new CellFormat() { BorderId = (UInt32Value)0U, FillId = (UInt32Value)0U, FontId = (UInt32Value)0U, NumberFormatId = (UInt32Value)167U, FormatId = (UInt32Value)0U, ApplyFill = true, ApplyAlignment = true, ApplyNumberFormat = true };
            CellFormat cellFormat7 = new CellFormat() { BorderId = (UInt32Value)0U, FillId = (UInt32Value)0U, FontId = (UInt32Value)0U, NumberFormatId = (UInt32Value)168U, FormatId = (UInt32Value)0U, ApplyFill = true, ApplyAlignment = true, ApplyNumberFormat = true };
            CellFormat cellFormat8 = new CellFormat() { BorderId = (UInt32Value)0U, FillId = (UInt32Value)0U, FontId = (UInt32Value)0U, NumberFormatId = (UInt32Value)169U, FormatId = (UInt32Value)0U, ApplyFill = true, ApplyAlignment = true, ApplyNumberFormat = true };
            CellFormat cellFormat9 = new CellFormat() { BorderId = (UInt32Value)0U, FillId = (UInt32Value)0U, FontId = (UInt32Value)0U, NumberFormatId = (UInt32Value)170U, FormatId = (UInt32Value)0U, ApplyFill = true, ApplyAlignment = true, ApplyNumberFormat = true };
            CellFormat cellFormat10 = new CellFormat() { BorderId = (UInt32Value)0U, FillId = (UInt32Value)6U, FontId = (UInt32Value)0U, NumberFormatId = (UInt32Value)0U, FormatId = (UInt32Value)0U, ApplyFill = true, ApplyAlignment = true, ApplyNumberFormat = true };
            CellFormat cellFormat11 = new CellFormat() { BorderId = (UInt32Value)0U, FillId = (UInt32Value)0U, FontId = (UInt32Value)2U, NumberFormatId = (UInt32Value)167U, FormatId = (UInt32Value)0U, ApplyFill = true, ApplyAlignment = true, ApplyNumberFormat = true };
            CellFormat cellFormat12 = new CellFormat() { BorderId = (UInt32Value)0U, FillId = (UInt32Value)0U, FontId = (UInt32Value)2U, NumberFormatId = (UInt32Value)168U, FormatId = (UInt32Value)0U, ApplyFill = true, ApplyAlignment = true, ApplyNumberFormat = true };
            CellFormat cellFormat15 = new CellFormat() { BorderId = (UInt32Value)0U, FillId = (UInt32Value)0U, FontId = (UInt32Value)2U, NumberFormatId = (UInt32Value)169U, FormatId = (UInt32Value)0U, ApplyFill = true, ApplyAlignment = true, ApplyNumberFormat = true };
            CellFormat cellFormat16 = new CellFormat() { BorderId = (UInt32Value)0U, FillId = (UInt32Value)0U, FontId = (UInt32Value)2U, NumberFormatId = (UInt32Value)170U, FormatId = (UInt32Value)0U, ApplyFill = true, ApplyAlignment = true, ApplyNumberFormat = true };

            cellFormat.Append(new Alignment() { WrapText = true, Horizontal = HorizontalAlignmentValues.Center });
            cellFormat2.Append(new Alignment() { WrapText = true, Horizontal = HorizontalAlignmentValues.Center });
            cellFormat5.Append(new Alignment() { WrapText = true, Horizontal = HorizontalAlignmentValues.Center });
            cellFormat6.Append(new Alignment() { WrapText = true, Horizontal = HorizontalAlignmentValues.Center });
            cellFormat7.Append(new Alignment() { WrapText = true, Horizontal = HorizontalAlignmentValues.Center });
            cellFormat8.Append(new Alignment() { WrapText = true, Horizontal = HorizontalAlignmentValues.Center });
            cellFormat9.Append(new Alignment() { WrapText = true, Horizontal = HorizontalAlignmentValues.Center });
            cellFormat10.Append(new Alignment() { WrapText = true, Horizontal = HorizontalAlignmentValues.Center });
            cellFormat11.Append(new Alignment() { WrapText = true, Horizontal = HorizontalAlignmentValues.Center });
            cellFormat12.Append(new Alignment() { WrapText = true, Horizontal = HorizontalAlignmentValues.Center });
            cellFormat15.Append(new Alignment() { WrapText = true, Horizontal = HorizontalAlignmentValues.Center });
            cellFormat16.Append(new Alignment() { WrapText = true, Horizontal = HorizontalAlignmentValues.Center });

            cellFormats.Append(cellFormat);
            cellFormats.Append(cellFormat2);
            cellFormats.Append(cellFormat5);
            cellFormats.Append(cellFormat6);
            cellFormats.Append(cellFormat7);
            cellFormats.Append(cellFormat8);
            cellFormats.Append(cellFormat9);
            cellFormats.Append(cellFormat10);
            cellFormats.Append(cellFormat11);
            cellFormats.Append(cellFormat12);
            cellFormats.Append(cellFormat15);
            cellFormats.Append(cellFormat16);
            return cellFormats;
        }

        /// <summary>
        /// A single built-in style named Normal, with built-in id 0 and FormatId 0.
        /// </summary>
        private static CellStyles GetCellStyles()
        {
            CellStyles cellStyles = new CellStyles() { Count = (UInt32Value)1U };
            CellStyle cellStyle = new CellStyle() { Name = "Normal", FormatId = (UInt32Value)0U, BuiltinId = (UInt32Value)0U };

            cellStyles.Append(cellStyle);

            return cellStyles;
        }

        private static NumberingFormats GetNumberingFormats()
        {
            NumberingFormats numberingFormats = new NumberingFormats() { Count = (UInt32Value)1U };

            NumberingFormat numberingFormat = new NumberingFormat();
            numberingFormats.Append(numberingFormat);
            return numberingFormats;
        }

        #endregion
    }
}
