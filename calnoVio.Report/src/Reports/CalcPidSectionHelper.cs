/*
 * Builds a flow-document Section that tabulates the elements of a Piping object. GetSection loads
 * a XAML section template and writes the title into the first row group. It then calls FillHeader,
 * which chooses the size-column headers and an edit mode from the elements and sets the shared
 * unit system to the flow system. Last, it calls FillData, which expands the template rows into
 * one block of rows per element, with one row per fitting. Of the inherited members, only
 * theUnitSystem and GetPageValues do anything; the other overrides throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using calnoVio.ioUnit;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.Report.Model.PidElements;
using Orifice = calnoVio.Report.Model.PidElements.Orifice;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using System.Windows.Documents;
using System.Windows.Markup;

namespace calnoVio.Report.Reports
{
    public class CalcPidSectionHelper : SimpleCalcObject
    {
        /// <summary>
        /// Returned by theUnitSystem and assigned to both UnitManager and UnitTool in FillHeader.
        /// </summary>
        public const string modelUnitSystem = "flow";

        public CalcPidSectionHelper(string name) : base(name)
        {
        }

        #region Abstract Methods to Keep
        /// <summary>
        /// This override and the other throwing members below fail on any access, so callers must
        /// not read them.
        /// </summary>
        public override Quantity RequiredArea
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        public override DivQuantity ReliefRate
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        public override double Coeff
        {
            get => throw new NotImplementedException();
            set => throw new NotImplementedException();
        }

        public override string Key
        {
            get => throw new NotImplementedException();
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }
        #endregion

        /// <summary>
        /// Builds a PID section from a Piping object
        /// </summary>
        /// <param name="title"></param>
        /// <param name="pid"></param>
        /// <returns></returns>
        public static Section GetSection(string title, Piping pid)
        {
            // The template's first block must be a Table with at least three row groups, in this
            // order: title, header, data.
            Section sec = XamlHelper.Load<Section>("Sections.CalcPidSection");

            // set the table values
            Table tbl = sec.Blocks.FirstBlock as Table;
            SectionHelpers.SetRowGroupText(tbl.RowGroups[0], title);

            // set the header text and get the edit number we need for filling the table
            int edit = FillHeader(tbl.RowGroups[1], pid);

            // set the data from the elements
            FillData(tbl.RowGroups[2], pid, edit, false);

            return sec;
        }

        /// <summary>
        /// Fills in the data rows of the table
        /// </summary>
        /// <param name="trgData"></param>
        /// <param name="pid"></param>
        /// <param name="edit"></param>
        /// <param name="isLongTable"></param>
        public static void FillData(TableRowGroup trgData, Piping pid, int edit, bool isLongTable)
        {
            // set the data from the elements
            TableRow row = trgData.Rows[0];
            // Rows[0] is the full template row, with pipe cells followed by fitting cells. Rows[1]
            // is the row used for simple elements. Both are saved as XAML strings so that a fresh
            // copy can be parsed for each output row.
            TableRow trow = trgData.Rows[1];
            string txml1 = XamlWriter.Save(row); //full row string
            string tsegrow = XamlWriter.Save(trow);
            // max is the number of leading pipe-data cells in the full row: 8 for a long table and
            // 6 otherwise. These cells are removed to make the fitting-only row, and later they
            // get a RowSpan.
            int max;
            if (isLongTable)
                max = 8;
            else
                max = 6;

            // now do the Fitting row without the pipe cells
            row.Cells.RemoveRange(0, max);
            // RemoveRange changed row, which is why txml1 was saved before it. txml2 holds only
            // the fitting cells.
            string txml2 = XamlWriter.Save(row);

            // clear the table
            trgData.Rows.Clear();
            // The template rows have been cleared, so every output row is parsed from txml1, txml2
            // or tsegrow.
            foreach (IPipingElement o in pid.PipingElmList)
            {
                if (o is SimpleElement)
                {
                    // A simple element gets a single row that shows only its name.
                    TableRow r = XamlReader.Parse(tsegrow) as TableRow;
                    SectionHelpers.SetRowText(r, o.Name);
                    trgData.Rows.Add(r);
                }
                else
                {
                    // Maps placeholder tokens to text, and WireDict fills a row from it.
                    // Dictionary.Add throws on a duplicate key, so the dictionary is cleared after
                    // each wired row before the next fitting's keys are added.
                    Dictionary<string, string> dictNameValue = new Dictionary<string, string>();
                    dictNameValue.Add("@Name", o.Name);
                    // Length is converted from its SI value with UnitTool, which uses the unit
                    // system set in FillHeader.
                    double len = UnitTool.ToLen(o.Length.SiVal);
                    dictNameValue.Add("@Length", len.ToRateString());
                    if (double.IsNaN(o.Angle))
                        dictNameValue.Add("@Angle", "NA");
                    else
                        dictNameValue.Add("@Angle", o.Angle.ToString("0.##"));

                    // An orifice gets blank roughness and pipe-size cells.
                    if (o is Orifice)
                    {
                        dictNameValue.Add("@Roughness", "");
                        dictNameValue.Add("@Npsi", "");
                        dictNameValue.Add("@Schdi", "");
                        dictNameValue.Add("@Npso", "");
                        dictNameValue.Add("@Schdo", "");
                    }
                    else
                    {
                        if (o.Roughness == null || o.Roughness.NotValid)
                            dictNameValue.Add("@Roughness", "NA");
                        else
                        {
                            double v = UnitTool.ToLen(o.Roughness.SiVal);
                            dictNameValue.Add("@Roughness", v.ToString("0.########"));
                        }

                        // The value of edit matches the headers chosen in FillHeader. Edit 0
                        // writes the nominal size and schedule strings. Edit 2 writes the ID and
                        // OD numbers. Any other value (1) writes area and wall thickness. All
                        // cases reuse the same four tokens.
                        if (edit == 0)
                        {
                            dictNameValue.Add("@Npsi", o.Npsi);
                            dictNameValue.Add("@Schdi", o.Schdi);
                            dictNameValue.Add("@Npso", o.Npso);
                            dictNameValue.Add("@Schdo", o.Schdo);
                        }
                        else if (edit == 2)
                        {
                            dictNameValue.Add("@Npsi", o.IDi.ToString("0.##"));
                            dictNameValue.Add("@Schdi", o.ODi.ToString("0.##"));
                            dictNameValue.Add("@Npso", o.IDo.ToString("0.##"));
                            dictNameValue.Add("@Schdo", o.ODo.ToString("0.##"));
                        }
                        else
                        {
                            dictNameValue.Add("@Npsi", o.Areai.ToString("0.##"));
                            dictNameValue.Add("@Schdi", o.WallThicknessi.ToString("0.##"));
                            dictNameValue.Add("@Npso", o.Areao.ToString("0.##"));
                            dictNameValue.Add("@Schdo", o.WallThicknesso.ToString("0.##"));
                        }
                    }
                    //add fittings
                    TableRow firstFittingRow = null;
                    int fitts = 0;
                    // Only segments list fittings. Index i of NumberOfFittings is paired with
                    // Fitting.FittingList[i], and each nonzero count adds one row. For example,
                    // counts [2,0,1] give a full row for fitting 0 with Num "2" and a fitting-only
                    // row for fitting 2.
                    if (o is Segment)
                    {
                        for (int i = 0; i < o.NumberOfFittings.Count; i++)
                        {
                            double numFitt = o.NumberOfFittings[i];
                            if (numFitt != 0)
                            {
                                fitts++;
                                Fitting fit = Fitting.FittingList[i];
                                try
                                {
                                    string fittingDispName;
                                    // For the fitting at index 1, the display name is the
                                    // description stored under "<element
                                    // name>.pseg.i.UserLossText". A null or whitespace-only
                                    // description falls back to the fitting's Type.
                                    if (i == 1)
                                    {
                                        // special inlet fitting
                                        string t = SuperHelper.Db.GetDesc(string.Format("{0}.pseg.i.UserLossText", o.Name), "");
                                        bool b = false;
                                        if (t != null)
                                        {
                                            t = t.Trim();
                                            b = (t != "");
                                        }
                                        if (b)
                                            fittingDispName = t;
                                        else
                                            fittingDispName = fit.Type;
                                    }
                                    else
                                    {
                                        fittingDispName = fit.Type;
                                    }

                                    dictNameValue.Add("@Type", fittingDispName);
                                    dictNameValue.Add("@K1", fit.K1.ToString("0.##"));
                                    dictNameValue.Add("@Kinf", fit.Kinf.ToString("0.00"));
                                    dictNameValue.Add("@Kd", fit.Kd.ToString("0.00"));
                                    dictNameValue.Add("@Num", numFitt.ToString("0.##"));

                                    // The first fitting shares the full row with the element's
                                    // pipe values. Clearing the dictionary afterwards removes
                                    // those pipe values, so the later fitting-only rows from txml2
                                    // carry only fitting values.
                                    if (firstFittingRow == null)
                                    {
                                        // give us the full row
                                        firstFittingRow = XamlReader.Parse(txml1) as TableRow;
                                        firstFittingRow.WireDict(dictNameValue);
                                        trgData.Rows.Add(firstFittingRow);
                                        dictNameValue.Clear();
                                    }
                                    else
                                    {
                                        TableRow r = XamlReader.Parse(txml2) as TableRow;
                                        r.WireDict(dictNameValue);
                                        trgData.Rows.Add(r);
                                        dictNameValue.Clear();
                                    }
                                }
                                catch (Exception ex)
                                {
                                    string emsg = ex.Message;
                                    // Any failure while building a fitting row surfaces as an
                                    // ApplicationException with a fixed message.
                                    throw new ApplicationException(string.Format("Error in Pipe Fitting"));
                                }
                            }
                        }
                    }
                    // With more than one fitting, the first max cells of the first row span all of
                    // the element's rows, so the pipe data appears once beside its fittings. For
                    // example, 3 fittings give RowSpan 3 on the 6 or 8 pipe cells.
                    if (firstFittingRow != null && fitts > 1)
                    {
                        for (int i = 0; i < max; i++)
                        {
                            firstFittingRow.Cells[i].RowSpan = fitts;
                        }
                    }
                    // No row has been added yet (a non-segment, or a segment whose counts are all
                    // zero), and the dictionary still holds the pipe values. One full row is
                    // written with blank fitting cells, or with the flow area in the Type cell for
                    // an orifice.
                    if (firstFittingRow == null)
                    {
                        if (o is Orifice)
                        {
                            Orifice oR = (o as Orifice);
                            dictNameValue.Add("@Type", string.Format("Orifice: Flow Area = {0}", oR.FlowArea.ToAreaWithUnit()));
                        }
                        else
                            dictNameValue.Add("@Type", "");
                        dictNameValue.Add("@K1", "");
                        dictNameValue.Add("@Kinf", "");
                        dictNameValue.Add("@Kd", "");
                        dictNameValue.Add("@Num", "");

                        firstFittingRow = XamlReader.Parse(txml1) as TableRow;
                        firstFittingRow.WireDict(dictNameValue);
                        trgData.Rows.Add(firstFittingRow);
                    }
                }
            }
        }

        /// <summary>
        /// Fills the header columns for the table and determines the edit factor for the data that follows
        /// </summary>
        /// <param name="trgHeader"></param>
        /// <param name="pid"></param>
        /// <returns></returns>
        public static int FillHeader(TableRowGroup trgHeader, Piping pid)
        {
            // determine the setting for edit - the header format and the data format depend on the edit value
            bool allTheSame = true;
            // Holds the edit of the first non-simple element; -1 means none has been seen. The
            // loop stops at the first element whose edit differs.
            int previousEdit = -1;
            foreach (IPipingElement o in pid.PipingElmList)
            {
                if (!(o is SimpleElement))
                {
                    if (previousEdit == -1)
                        previousEdit = o.Edit;
                    else if (previousEdit != o.Edit)
                    {
                        allTheSame = false;
                        break;
                    }
                }
            }
            // When the pipe has only simple elements, edit 0 is used, with NPS/Schd. headers.
            if (allTheSame && previousEdit == -1) // pid only has other, no piping
                previousEdit = 0;

            // Set the header for the pipe size for the pipe elements - it changes based on the edit
            Dictionary<string, string> dictHeader = new Dictionary<string, string>();
            // When every element has the same edit, that edit picks the header pair. A value
            // outside 0 to 2 throws an error that names the pipe.
            if (allTheSame)
            {
                if (previousEdit == 0)
                {
                    dictHeader.Add("@Hdr1", "NPS");
                    dictHeader.Add("@Hdr2", "Schd.");
                }
                else if (previousEdit == 1)
                {
                    dictHeader.Add("@Hdr1", "Area (in²)");
                    dictHeader.Add("@Hdr2", "Thick (in)");
                }
                else if (previousEdit == 2)
                {
                    dictHeader.Add("@Hdr1", "ID (in)");
                    dictHeader.Add("@Hdr2", "OD (in)");
                }
                else
                    throw new ApplicationException(string.Format("Unknown edit {0} for the pid {1}!", previousEdit, pid.Name));
            }
            else
            {
                // Mixed edits fall back to ID/OD for every row. For example, elements with edits 0
                // and 1 get ID/OD headers, and 2 is returned.
                previousEdit = 2;
                dictHeader.Add("@Hdr1", "ID (in)");
                dictHeader.Add("@Hdr2", "OD (in)");
            }
            // This sets shared unit state, which also affects conversions made after this method
            // returns.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            trgHeader.WireDict(dictHeader);

            // GetSection passes this value to FillData as edit.
            return previousEdit;
        }

        /// <summary>
        /// Not needed
        /// </summary>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public override string GetDocName()
        {
            // Any call throws, so this class cannot supply a document name.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Leaves the dictionary unchanged.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}
