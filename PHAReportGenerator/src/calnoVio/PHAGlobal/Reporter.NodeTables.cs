/*
 * Builds iTextSharp pieces for PHA node worksheets: a header block with the logo and node details,
 * and a full worksheet table built from a grid or a data table. In that table, helper columns
 * whose names contain Width, BG, MergeStart, MergeEnd or RowsCount control layout and are not
 * printed. RowsCount columns give row spans, _BG columns give background colours, and cells
 * holding "merge" are skipped because an earlier span covers them. The two table builders reset,
 * fill and close the class-level _pdfDoc and _writer fields, and write a file named after the
 * node. Other helpers remove rows with no visible content, decide from the report options whether
 * a column prints, and count the pages of a PDF file.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using calnoVio.PHAGlobal.HelperClasses;
using static calnoVio.PHAGlobal.HelperClasses.Enumerations;
using calnoVio.PHAGlobal.Abstraction;
using calnoVio.PHAGlobal.Classes;

namespace calnoVio.PHAGlobal
{
	public static partial class Reporter
	{
		/// <summary>
		/// Returns a two-column table: a narrow logo cell (7 of 97 width units) and a wide cell
		/// holding a six-column details grid. Company, Date and System share the first row as three
		/// label/value pairs (2+2+2 = 6 cells). Drawing Numbers, Unit, Equipment, Description and
		/// Design Intent each get a row of their own, with the value spanning the five remaining
		/// columns.
		/// </summary>
		private static PdfPTable AddNodeInformationTable(StudyNode nd)
		{
			PdfPTable innerPTable = new PdfPTable(2);
			innerPTable.WidthPercentage = 100;
			innerPTable.SpacingBefore = 0;
			innerPTable.SpacingAfter = 0;
			float[] widths = new float[] { 7f, 90f };
			innerPTable.SetWidths(widths);
			PdfPCell cellOuter1 = new PdfPCell();
			iTextSharp.text.Image productLogo = PrinterHelper.GetProductLogo();
			// The logo is shrunk to fit 88 by 88 points only when the paper width is at least
			// 1200; on narrower paper it keeps the size GetProductLogo returned.
			if (options.Paperoptions.PaperWidth >= 1200)
			{
				productLogo.ScaleToFit(88, 88);
			}
			cellOuter1.VerticalAlignment = Element.ALIGN_MIDDLE;
			cellOuter1.HorizontalAlignment = Element.ALIGN_CENTER;
			cellOuter1.Border = PdfPCell.NO_BORDER;
			cellOuter1.AddElement(productLogo);
			innerPTable.AddCell(cellOuter1);
			PdfPCell cellOuter2 = new PdfPCell();
			cellOuter2.Border = PdfPCell.NO_BORDER;
			iTextSharp.text.Font boldFont = FontFactory.GetFont(ApplicationFont, 10, Font.BOLD, BaseColor.Black);
			iTextSharp.text.Font font = FontFactory.GetFont(ApplicationFont, 10, Font.NORMAL, BaseColor.Black);
			// The Date cell prints empty when the node date is null, empty or rejected by both
			// parse attempts below.
			string strDate = "";
			if (!string.IsNullOrEmpty(nd.Info.Date))
			{
				DateTime dt;
				// The culture-aware general parse is tried first, and the exact match against the
				// report's own format only when it fails. Either way the value is re-rendered with
				// GetDateFormat, so stored dates in other layouts print uniformly.
				if (DateTime.TryParse(nd.Info.Date, out dt))
				{
					strDate = dt.ToString(GetDateFormat());
				}
				else if (DateTime.TryParseExact(nd.Info.Date, GetDateFormat(), null, System.Globalization.DateTimeStyles.None, out dt))
				{
					strDate = dt.ToString(GetDateFormat());
				}
			}
			// Widths are relative. On the first row the six columns hold the three label/value
			// pairs, so the narrow third column (15) carries the Date label.
			PdfPTable df = new PdfPTable(6);
			float[] dfWidths = new float[] { 30f, 80f, 15f, 50f, 30f, 80f };
			df.WidthPercentage = 100;
			df.SpacingBefore = 0;
			df.SpacingAfter = 0;
			df.HorizontalAlignment = Element.ALIGN_LEFT;
			df.SetWidths(dfWidths);
			PdfPCell distCell;
			distCell = new PdfPCell(new Phrase(Translation.GetString("theCompany") + ":", boldFont));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(GlobalClasses.CurrentStudy.Company, font));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(Translation.GetString("txtDate") + ":", boldFont));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(strDate, font));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(Translation.GetString("colSystem") + ":", boldFont));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(nd.Info.System, font));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			df.AddCell(distCell);
			// Drawing Numbers starts a new row. Its label plus a value spanning 5 fills all six
			// columns, and the same holds for each row after it.
			distCell = new PdfPCell(new Phrase(Translation.GetString("colDrawingNumbers") + ":", boldFont));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(nd.Info.DrawingNumbers, font));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			distCell.Colspan = 5;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(Translation.GetString("lblUnit") + ":", boldFont));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(GlobalClasses.CurrentStudy.Unit, font));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			distCell.Colspan = 5;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(Translation.GetString("colEquipment") + ":", boldFont));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(nd.Info.Equipment, font));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			distCell.Colspan = 5;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(Translation.GetString("colDescription") + ":", boldFont));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(nd.Info.Description, font));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			distCell.Colspan = 5;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(Translation.GetString("colDesignIntent") + ":", boldFont));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			df.AddCell(distCell);
			distCell = new PdfPCell(new Phrase(nd.Info.DesignIntent, font));
			distCell.HorizontalAlignment = Element.ALIGN_LEFT;
			distCell.Border = PdfPCell.NO_BORDER;
			distCell.Colspan = 5;
			df.AddCell(distCell);

			// Nesting the details grid in the second outer cell places it in the wide 90-unit
			// column beside the logo.
			cellOuter2.AddElement(df);
			innerPTable.AddCell(cellOuter2);
			return innerPTable;
		}


		/// <summary>
		/// Removes rows whose displayable columns are all empty. Columns whose names contain Width,
		/// BG, RowsCount or an underscore are ignored. For example, a row with Cause "" and
		/// Cause_BG "#FFFFFF" is removed, because Cause_BG is skipped. A "merge" marker counts as
		/// content, so such a row is kept. Returns null if Cancel is set during the scan; on an
		/// exception it returns the table with whatever removals had already happened.
		/// </summary>
		private static DataTable RemoveBlankRows(DataTable dtData)
		{
			try
			{
				// Indexes are collected first because removing rows inside the foreach would
				// change the collection being enumerated.
				List<int> removeRows = new List<int>();
				int i = 0;
				bool found;

				foreach (DataRow row in dtData.Rows)
				{
					// found starts as true, meaning blank; the first non-empty visible cell clears
					// it and ends the column scan.
					found = true;
					foreach (DataColumn col in dtData.Columns)
					{
						Application.DoEvents();
						if (Cancel) return null;
						if ((col.ColumnName.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1 && col.ColumnName.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1 &&
							col.ColumnName.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1 && col.ColumnName.IndexOf("_", StringComparison.OrdinalIgnoreCase) == -1
							) && !string.IsNullOrEmpty(row[col.ColumnName].ToString()))
						{
							found = false;
							break;
						}

					}
					if (found)
					{
						removeRows.Add(i);
					}
					i++;
				}

				// Removal runs from the highest index down so each removal leaves the positions of
				// the remaining targets unchanged. With targets [1, 3], removing 3 and then 1 hits
				// both rows; removing 1 first would shift the old row 3 to index 2.
				for (i = removeRows.Count - 1; i >= 0; i--)
				{
					dtData.Rows.RemoveAt(removeRows[i]);
				}
			}
			catch (Exception)
			{
			}
			return dtData;
		}

		/// <summary>
		/// Exports the grid that raised the event, writing it under the node name "samplenode".
		/// </summary>
		static void Grd_DoubleClick(object sender, EventArgs e)
		{
			DataGridToPDF((DataGridView)sender, "samplenode");
		}

		/// <summary>
		/// Makes three passes over the columns with the same helper-name filter: count the
		/// printable columns, collect their widths, and emit the headers. The filter in all three
		/// passes, and in the row loop, must agree, or the width array, the table's column count
		/// and the cell order fall out of step.
		/// </summary>
		private static Paragraph DataGridToPDF(DataGridView theGrid, string nodename)
		{
			// When the count loop ends, i is the number of printable columns; it sizes the width
			// array and becomes the PDF table's column count.
			int i = 0;
			foreach (DataGridViewColumn column in theGrid.Columns)
			{
				Application.DoEvents();
				if (column.Name.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1
					&& column.Name.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1
					&& column.Name.IndexOf("MergeStart", StringComparison.OrdinalIgnoreCase) == -1
					&& column.Name.IndexOf("MergeEnd", StringComparison.OrdinalIgnoreCase) == -1
					&& column.Name.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1)
				{
					i = i + 1;
				}
			}

			int[] colWidths = new int[i];
			int ic = 0;
			foreach (DataGridViewColumn column in theGrid.Columns)
			{
				Application.DoEvents();
				if (column.Name.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1
					&& column.Name.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1
					 && column.Name.IndexOf("MergeStart", StringComparison.OrdinalIgnoreCase) == -1
					&& column.Name.IndexOf("MergeEnd", StringComparison.OrdinalIgnoreCase) == -1
					&& column.Name.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1)
				{
					// Numbering columns get a fixed width: 40 when there are more than 20
					// printable columns, otherwise 20. All other columns use the grid's pixel
					// width. Widths are relative, so a numbering column of 20 beside five columns
					// of 100 takes 20/520 of the table width.
					if (column.Name.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) != -1)
					{
						if (i > 20)
						{
							colWidths[ic] = 40;
						}
						else
						{
							colWidths[ic] = 20;
						}
					}
					else
					{
						colWidths[ic] = column.Width;
					}
					ic = ic + 1;
				}
			}


			// HeaderRows = 2 repeats both the title row and the column-header row on every page
			// the table spans.
			PdfPTable tableData = new PdfPTable(i)
			{
				HeaderRows = 2
			};
			tableData.DefaultCell.Padding = 3;
			tableData.WidthPercentage = 100;
			tableData.HorizontalAlignment = Element.ALIGN_LEFT;
			tableData.DefaultCell.BorderWidth = 1;
			tableData.SetWidths(colWidths);
			// The title cell spans every column, so it fills the first header row by itself.
			PdfPCell cell = new PdfPCell
			{
				Colspan = i,
				FixedHeight = 30,
				Border = 0
			};
			// A new 1700 by 1100 point Document replaces whatever _pdfDoc held. Its width sizes
			// the title band below before CreatePdfDoc attaches it to the output stream.
			_pdfDoc = new Document(new iTextSharp.text.Rectangle(1700, 1100));


			Phrase phParaText = _titleSelectorBold.Process("");
			PdfPTable df = new PdfPTable(3);
			PdfPCell distCell = new PdfPCell(new Phrase(""));
			distCell = new PdfPCell(phParaText)
			{
				FixedHeight = 30,
				Border = 0
			};

			float[] dfWidths = new float[3];
			// This gives three equal title columns of ceil(1700/3) = 567. The left and middle
			// cells are empty and the right cell holds the generation date.
			dfWidths[0] = (float)Math.Ceiling((_pdfDoc.PageSize.Width / 3));
			dfWidths[1] = (float)Math.Ceiling((_pdfDoc.PageSize.Width / 3));
			dfWidths[2] = (float)Math.Ceiling((_pdfDoc.PageSize.Width / 3));

			df.SetWidths(dfWidths);
			df.WidthPercentage = 100;

			df.AddCell(distCell);

			distCell = new PdfPCell(_titleSelectorBold.Process(""))
			{
				HorizontalAlignment = Element.ALIGN_CENTER,
				Border = 0
			};
			df.AddCell(distCell);

			// The date is written as the full month name, a two-digit day and a four-digit year in
			// the current culture, taken at the moment of export.
			distCell = new PdfPCell(_titleSelectorBold.Process("Worksheet Generated: " + DateTime.Now.ToString("MMMM dd, yyyy")))
			{
				HorizontalAlignment = Element.ALIGN_RIGHT,
				Border = 0
			};
			df.AddCell(distCell);
			cell.AddElement(df);
			tableData.AddCell(cell);

			foreach (DataGridViewColumn column in theGrid.Columns)
			{
				Application.DoEvents();
				if (column.Name.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1
					&& column.Name.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1
					 && column.Name.IndexOf("MergeStart", StringComparison.OrdinalIgnoreCase) == -1
					&& column.Name.IndexOf("MergeEnd", StringComparison.OrdinalIgnoreCase) == -1
					&& column.Name.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1)
				{
					// The Numbering header shows "#" with no fixed height. Every other header
					// shows the grid header text in a cell 50 points tall.
					if (column.Name.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) != -1)
					{
						PdfPCell headerCell = new PdfPCell(new Phrase("#"))
						{
							HorizontalAlignment = Element.ALIGN_MIDDLE,
							BackgroundColor = new BaseColor(System.Drawing.Color.White)
						};
						tableData.AddCell(headerCell);
					}
					else
					{
						PdfPCell headerCell = new PdfPCell(_titleSelectorBold.Process(column.HeaderText))
						{
							FixedHeight = 50,
							HorizontalAlignment = Element.ALIGN_MIDDLE,
							BackgroundColor = new BaseColor(System.Drawing.Color.White)
						};
						tableData.AddCell(headerCell);
					}
				}
			}
			// SplitRows lets a tall row break across a page boundary. ExtendLastRow = false keeps
			// the last row on a page from being stretched down to the bottom margin.
			tableData.SplitRows = true; tableData.ExtendLastRow = false;
			foreach (DataGridViewRow DatarowHolder in theGrid.Rows)
			{
				Application.DoEvents();
				// Every cell is visited, including cells in helper columns. The filter below drops
				// those so that data cells are added in the same order as the headers.
				foreach (DataGridViewCell DataCell in DatarowHolder.Cells)
				{
					try
					{

						Application.DoEvents();
						if (theGrid.Columns[DataCell.ColumnIndex].Name.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1
					&& theGrid.Columns[DataCell.ColumnIndex].Name.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1
					 && theGrid.Columns[DataCell.ColumnIndex].Name.IndexOf("MergeStart", StringComparison.OrdinalIgnoreCase) == -1
					&& theGrid.Columns[DataCell.ColumnIndex].Name.IndexOf("MergeEnd", StringComparison.OrdinalIgnoreCase) == -1
					 && theGrid.Columns[DataCell.ColumnIndex].Name.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1)
						{
							// Cells holding "merge" in any case are skipped because an earlier
							// cell's Rowspan already covers that slot; adding one would push every
							// later cell one position along. A null Value throws here, and the
							// catch then writes an empty plain cell.
							if (DatarowHolder.Cells[DataCell.ColumnIndex].Value.ToString().ToLower() == "merge") continue;
							if (theGrid.Columns[DataCell.ColumnIndex].Name.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) != -1)
							{
								// The number cell is rotated 90 degrees. Its span is read from the
								// sibling column named by removing "Numbering" and appending
								// "RowsCount", so "CauseNumbering" reads "CauseRowsCount".
								// GetValueIfNull is given 1 as the fallback.
								PdfPCell tableCell = new PdfPCell(_contentSelectorNormal.Process(DataCell.Value.ToString()))
								{
									Rowspan = Convert.ToInt32(GetValueIfNull(DatarowHolder.Cells[theGrid.Columns[DataCell.ColumnIndex].Name.Replace("Numbering", "") + "RowsCount"].Value, 1)),
									Rotation = 90,
									HorizontalAlignment = Element.ALIGN_RIGHT
								};

								tableData.AddCell(tableCell);
							}
							else
							{
								// Other columns use the same naming rule with 0 as the fallback,
								// so "Cause" reads "CauseRowsCount". If that sibling column does
								// not exist, the lookup throws and the cell goes to the catch.
								PdfPCell tableCell = new PdfPCell(_contentSelectorNormal.Process(DataCell.Value.ToString()))
								{
									HorizontalAlignment = Element.ALIGN_LEFT,
									Padding = 3,
									Rowspan = Convert.ToInt32(GetValueIfNull(DatarowHolder.Cells[theGrid.Columns[DataCell.ColumnIndex].Name.Replace("Numbering", "") + "RowsCount"].Value, 0))
								};

								// The background comes from the sibling column named with a "_BG"
								// suffix, holding an HTML colour string such as "#FFFFFF". An
								// error here or in the row-span lookup is caught below and that
								// cell is written without span or colour.
								BaseColor color = new BaseColor(System.Drawing.ColorTranslator.FromHtml(DatarowHolder.Cells[theGrid.Columns[DataCell.ColumnIndex].Name + "_BG"].Value.ToString()));
								tableCell.BackgroundColor = color;
								tableData.AddCell(tableCell);
							}
						}
					}
					catch (Exception exception) { string err = exception.Message; tableData.AddCell(new PdfPCell(_contentSelectorNormal.Process(Convert.ToString(DataCell.Value)))); }
				}
			}

			// FileMode.Create creates or overwrites nodename + ".pdf" in a fixed folder.
			// FileStream throws if that folder does not exist.
			using (var fs = new FileStream("C:\\cor\\nodes\\" + nodename + ".pdf", FileMode.Create))
			{
				// CreatePdfDoc receives the stream together with the shared document and writer
				// passed by reference, so it can rebind or replace both.
				CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
				Application.DoEvents();
				Paragraph prg = new Paragraph();
				// Only the later size applies to the page that NewPage starts, so the pages come
				// out 1700 by 1100 points.
				_pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(1100, 850));
				_pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(1700, 1100));
				_pdfDoc.SetMargins(25, 25, 25, 25);
				_pdfDoc.NewPage();
				prg = new Paragraph
				{
					SpacingBefore = 2
				};

				// Adds a two-column (10/90) strip of empty, borderless cells to the paragraph
				// ahead of the data table.
				PdfPTable dfINNER = new PdfPTable(2);
				float[] dfInnerWidths = new float[2];
				dfInnerWidths[0] = 10f;
				dfInnerWidths[1] = 90f;

				dfINNER.WidthPercentage = 100;
				dfINNER.TotalWidth = _pdfDoc.PageSize.Width - 20;
				dfINNER.SetWidths(dfInnerWidths);

				PdfPCell distINNERCell;

				distINNERCell = new PdfPCell();
				distINNERCell.Border = PdfPCell.NO_BORDER;
				dfINNER.AddCell(distINNERCell);

				distINNERCell = new PdfPCell();
				distINNERCell.Border = PdfPCell.NO_BORDER;
				dfINNER.AddCell(distINNERCell);

				prg.Add(dfINNER);
				prg.Add(tableData);

				_pdfDoc.Add(prg);

				// Closing the document finishes and flushes the PDF. The paragraph is returned
				// after it has already been written to this file.
				_pdfDoc.Close();
				fs.Close();
				return prg;
			}
		}

		/// <summary>
		/// Uses the same layout as DataGridToPDF, but reads from a DataTable. Headers are the
		/// column names, every non-numbering column gets width 20, and a cell that throws is not
		/// written. The file is opened in Append mode instead of being recreated.
		/// </summary>
		private static string DataTableToPDF_not_used(DataTable dt, string nodename)
		{
			int i = 0;
			foreach (DataColumn column in dt.Columns)
			{
				Application.DoEvents();
				if (column.ColumnName.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1
					&& column.ColumnName.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1
					&& column.ColumnName.IndexOf("MergeStart", StringComparison.OrdinalIgnoreCase) == -1
					&& column.ColumnName.IndexOf("MergeEnd", StringComparison.OrdinalIgnoreCase) == -1
					&& column.ColumnName.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1)
				{
					i = i + 1;
				}
			}

			int[] colWidths = new int[i];
			int ic = 0;
			foreach (DataColumn column in dt.Columns)
			{
				Application.DoEvents();
				if (column.ColumnName.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1
					&& column.ColumnName.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1
					 && column.ColumnName.IndexOf("MergeStart", StringComparison.OrdinalIgnoreCase) == -1
					&& column.ColumnName.IndexOf("MergeEnd", StringComparison.OrdinalIgnoreCase) == -1
					&& column.ColumnName.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1)
				{
					if (column.ColumnName.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) != -1)
					{
						if (i > 20)
						{
							colWidths[ic] = 40;
						}
						else
						{
							colWidths[ic] = 20;
						}
					}
					else
					{
						// Every ordinary column weighs 20, so the columns share the width equally.
						// For example, a numbering column of 20 beside four columns of 20 gives
						// each a fifth of the table.
						colWidths[ic] = 20;
					}
					ic = ic + 1;

				}
			}


			PdfPTable tableData = new PdfPTable(i)
			{
				HeaderRows = 2
			};
			tableData.DefaultCell.Padding = 3;
			tableData.WidthPercentage = 100;
			tableData.HorizontalAlignment = Element.ALIGN_LEFT;
			tableData.DefaultCell.BorderWidth = 1;
			tableData.SetWidths(colWidths);
			PdfPCell cell = new PdfPCell
			{
				Colspan = i,
				FixedHeight = 30,
				Border = 0
			};
			_pdfDoc = new Document(new iTextSharp.text.Rectangle(1700, 1100));


			Phrase phParaText = _titleSelectorBold.Process("");
			PdfPTable df = new PdfPTable(3);
			PdfPCell distCell = new PdfPCell(new Phrase(""));
			distCell = new PdfPCell(phParaText)
			{
				FixedHeight = 30,
				Border = 0
			};

			float[] dfWidths = new float[3];
			dfWidths[0] = (float)Math.Ceiling((_pdfDoc.PageSize.Width / 3));
			dfWidths[1] = (float)Math.Ceiling((_pdfDoc.PageSize.Width / 3));
			dfWidths[2] = (float)Math.Ceiling((_pdfDoc.PageSize.Width / 3));

			df.SetWidths(dfWidths);
			df.WidthPercentage = 100;

			df.AddCell(distCell);

			distCell = new PdfPCell(_titleSelectorBold.Process(""))
			{
				HorizontalAlignment = Element.ALIGN_CENTER,
				Border = 0
			};
			df.AddCell(distCell);

			distCell = new PdfPCell(_titleSelectorBold.Process("Worksheet Generated: " + DateTime.Now.ToString("MMMM dd, yyyy")))
			{
				HorizontalAlignment = Element.ALIGN_RIGHT,
				Border = 0
			};
			df.AddCell(distCell);
			cell.AddElement(df);
			tableData.AddCell(cell);

			foreach (DataColumn column in dt.Columns)
			{
				Application.DoEvents();
				if (column.ColumnName.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1
					&& column.ColumnName.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1
					 && column.ColumnName.IndexOf("MergeStart", StringComparison.OrdinalIgnoreCase) == -1
					&& column.ColumnName.IndexOf("MergeEnd", StringComparison.OrdinalIgnoreCase) == -1
					&& column.ColumnName.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1)
				{
					if (column.ColumnName.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) != -1)
					{
						PdfPCell headerCell = new PdfPCell(new Phrase("#"))
						{
							HorizontalAlignment = Element.ALIGN_MIDDLE,
							BackgroundColor = new BaseColor(System.Drawing.Color.White)
						};
						tableData.AddCell(headerCell);
					}
					else
					{
						PdfPCell headerCell = new PdfPCell(_titleSelectorBold.Process(column.ColumnName))
						{
							FixedHeight = 50,
							HorizontalAlignment = Element.ALIGN_MIDDLE,
							BackgroundColor = new BaseColor(System.Drawing.Color.White)
						};
						tableData.AddCell(headerCell);
					}
				}
			}
			tableData.SplitRows = true; tableData.ExtendLastRow = false;
			foreach (DataRow DatarowHolder in dt.Rows)
			{
				Application.DoEvents();
				foreach (DataColumn DataCell in dt.Columns)
				{
					try
					{

						Application.DoEvents();
						if (DataCell.ColumnName.IndexOf("Width", StringComparison.OrdinalIgnoreCase) == -1
					&& DataCell.ColumnName.IndexOf("BG", StringComparison.OrdinalIgnoreCase) == -1
					 && DataCell.ColumnName.IndexOf("MergeStart", StringComparison.OrdinalIgnoreCase) == -1
					&& DataCell.ColumnName.IndexOf("MergeEnd", StringComparison.OrdinalIgnoreCase) == -1
					 && DataCell.ColumnName.IndexOf("RowsCount", StringComparison.OrdinalIgnoreCase) == -1)
						{
							// Values come from the DataRow by column name. A database null turns
							// into an empty string through ToString, so it prints blank instead of
							// throwing.
							if (DatarowHolder[DataCell.ColumnName].ToString().ToLower() == "merge") continue;
							if (DataCell.ColumnName.IndexOf("Numbering", StringComparison.OrdinalIgnoreCase) != -1)
							{
								PdfPCell tableCell = new PdfPCell(_contentSelectorNormal.Process(DatarowHolder[DataCell.ColumnName].ToString()))
								{
									// The span is read as text from the RowsCount sibling found by
									// the same naming rule. If that column is missing, the indexer
									// throws and the cell is left out.
									Rowspan = Convert.ToInt32(GetValueIfNull(DatarowHolder[DataCell.ColumnName.Replace("Numbering", "") + "RowsCount"].ToString(), 1)),
									Rotation = 90,
									HorizontalAlignment = Element.ALIGN_RIGHT
								};

								tableData.AddCell(tableCell);
							}
							else
							{
								PdfPCell tableCell = new PdfPCell(_contentSelectorNormal.Process(DatarowHolder[DataCell.ColumnName].ToString()))
								{
									HorizontalAlignment = Element.ALIGN_LEFT,
									Padding = 3,
									Rowspan = Convert.ToInt32(GetValueIfNull(DatarowHolder[DataCell.ColumnName.Replace("Numbering", "") + "RowsCount"].ToString(), 0))
								};

								BaseColor color = new BaseColor(System.Drawing.ColorTranslator.FromHtml(DatarowHolder[DataCell.ColumnName + "_BG"].ToString()));
								tableCell.BackgroundColor = color;
								tableData.AddCell(tableCell);
							}
						}
					}
					catch (Exception exception) { string err = exception.Message; }
				}
			}
			// FileMode.Append opens the file if it exists, or creates it, and starts writing after
			// any bytes already in it.
			using (var fs = new FileStream("C:\\cor\\nodes\\" + nodename + ".pdf", FileMode.Append))
			{
				CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
				Application.DoEvents();
				Paragraph prg = new Paragraph();
				_pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(1100, 850));
				_pdfDoc.SetPageSize(new iTextSharp.text.Rectangle(1700, 1100));
				_pdfDoc.SetMargins(25, 25, 25, 25);
				_pdfDoc.NewPage();
				prg = new Paragraph
				{
					SpacingBefore = 2
				};

				PdfPTable dfINNER = new PdfPTable(2);
				float[] dfInnerWidths = new float[2];
				dfInnerWidths[0] = 10f;
				dfInnerWidths[1] = 90f;

				dfINNER.WidthPercentage = 100;
				dfINNER.TotalWidth = _pdfDoc.PageSize.Width - 20;
				dfINNER.SetWidths(dfInnerWidths);

				PdfPCell distINNERCell;

				distINNERCell = new PdfPCell();
				distINNERCell.Border = PdfPCell.NO_BORDER;
				dfINNER.AddCell(distINNERCell);

				distINNERCell = new PdfPCell();
				distINNERCell.Border = PdfPCell.NO_BORDER;
				dfINNER.AddCell(distINNERCell);

				prg.Add(dfINNER);
				prg.Add(tableData);

				_pdfDoc.Add(prg);

				_pdfDoc.Close();
				fs.Close();
			}

			// The result is always an empty string; the output exists only as the written file.
			return "";
		}

		/// <summary>
		/// Decides whether a column prints. In recommendation-summary mode, only membership of its
		/// name in CustomColsForSumRec counts. Otherwise the first option that applies wins, in the
		/// order ColumnUpToRecommendation, AllColumns, CustomCols. Any exception yields false.
		/// </summary>
		private static bool GetColumnPrintStatus(NodeColumn nc, bool RecommendationSummary)
		{
			bool show = false;
			try
			{
				if (RecommendationSummary)
				{
					if (options.CustomColsForSumRec.Contains(nc.Name))
					{
						show = true;
					}
				}
				else
				{
					if (options.ColumnUpToRecommendation)
					{
						// The cutoff is the first SafeguardResult column of the study's current
						// node, falling back to SeverityLevel and then CustomPrior. With a cutoff
						// at location 5, columns at locations up to 5 print and a column at 6 does
						// not. If none of the three usages exists, every column prints.
						NodeColumn ncFound = GlobalClasses.CurrentStudy.CurrentNode.Columns.FirstOrDefault(col => col.Usage.Equals((int)ColumnUsage.SafeguardResult));
						if (ncFound == null)
						{
							ncFound = GlobalClasses.CurrentStudy.CurrentNode.Columns.FirstOrDefault(col => col.Usage.Equals((int)ColumnUsage.SeverityLevel));
						}
						if (ncFound == null)
						{
							ncFound = GlobalClasses.CurrentStudy.CurrentNode.Columns.FirstOrDefault(col => col.Usage.Equals((int)ColumnUsage.CustomPrior));
						}
						if (ncFound != null)
						{
							if (nc.location <= ncFound.location)
							{
								show = true;
							}
						}
						else
						{
							show = true;
						}
					}
					else if (options.AllColumns)
					{
						show = true;
					}
					else if (options.CustomCols.Contains(nc.Name))
					{
						show = true;
					}
				}
			}
			catch (System.Exception)
			{
			}
			return show;
		}

		/// <summary>
		/// Returns the page count of the PDF at the given path. If the file cannot be opened or
		/// read, it returns 1.
		/// </summary>
		internal static int GetPdfPages(string pdf)
		{
			int count = 1;
			try
			{
				PdfReader reader = new PdfReader(pdf);
				count = reader.NumberOfPages;
				reader.Close();
			}
			catch { }
			return count;
		}
	}
}
