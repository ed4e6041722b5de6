/*
 * Builds two report sections as separate PDF files in the study's temp folder and returns each as
 * a ReportSection holding the file path and a translated section title. The audit section lists
 * every team member with the distinct nodes they attended, taken from the session attendance
 * records. The recommendations section asks AddGeneralTemplates and, when LOPA nodes are selected,
 * AddLOPATemplates for DataSets, then renders each non-empty table as a titled grid. Both methods
 * reuse the shared static _pdfDoc and _writer through CreatePdfDoc. The audit section reads
 * _contentSelectorBold without assigning it, while the recommendations section assigns all three
 * selectors. Any exception in either method is caught, and a section with an empty file name is
 * returned.
 */
using Ionic.Zip;
using calnoVio.PHAGlobal.Abstraction;
using calnoVio.PHAGlobal.Classes;
using calnoVio.PHAGlobal.HelperClasses;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static calnoVio.PHAGlobal.HelperClasses.Enumerations;

namespace calnoVio.PHAGlobal
{
	public static partial class Reporter
	{
		#region Create Report Sections

		/// <summary>
		/// Creates the Audit Team By Member (post Session)
		/// </summary>
		/// <returns></returns>
		private static ReportSection CreateAuditTeamByMember()
		{
			// Any failure below, such as a missing temp folder or a PDF error, lands in the catch,
			// which returns a section with an empty PDFFilename.
			try
			{
				// The name is fixed, so each run overwrites the previous AuditByMember.pdf because
				// FileMode.Create truncates an existing file.
				string filename = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, $"AuditByMember.pdf");

				using (FileStream fs = new FileStream(filename, FileMode.Create))
				{
					//Set the PDF page size to 8.5×11 at 100 DPI, resulting in a final image size of 850×1100. 
					CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
					var pgWidth = _pdfDoc.PageSize.Width;
					var pgHeight = _pdfDoc.PageSize.Height;
					// The page size is set again on the document just created, and it takes effect
					// from the NewPage call below.
					_pdfDoc.SetPageSize(new Rectangle(850, 1100));
					// iText orders the margins left, right, top, bottom, so this gives 25 pt at
					// the sides and 50 pt at the top and bottom.
					_pdfDoc.SetMargins(25, 25, 50, 50);
					_pdfDoc.NewPage();

					PdfPTable teamTable = new PdfPTable(2);
					teamTable.WidthPercentage = 100;
					// Marks the first row as a header so iText repeats it at the top of each page
					// when the table splits.
					teamTable.HeaderRows = 1;
					// These are relative widths, so the member column gets 30% and the
					// participation column gets 70%.
					teamTable.SetWidths(new int[] { 30, 70 });

					Font font = FontFactory.GetFont(ApplicationFont, 11, Font.BOLD, iTextSharp.text.BaseColor.White);
					var HeaderBackground = PrinterHelper.GetProductColor();
					PdfPCell cell = new PdfPCell(new Phrase("Team Member", font));
					cell.FixedHeight = 30;
					cell.BackgroundColor = HeaderBackground;
					cell.VerticalAlignment = Element.ALIGN_MIDDLE;
					cell.HorizontalAlignment = Element.ALIGN_CENTER;
					teamTable.AddCell(cell);
					cell = new PdfPCell(new Phrase("Participated In", font));
					cell.FixedHeight = 30;
					cell.BackgroundColor = HeaderBackground;
					cell.VerticalAlignment = Element.ALIGN_MIDDLE;
					cell.HorizontalAlignment = Element.ALIGN_CENTER;
					teamTable.AddCell(cell);
					foreach (var TeamMember in GlobalClasses.CurrentStudy.StudyTeam.TeamMembers)
					{
						// Processes pending window messages between members so the form stays
						// responsive during long reports.
						Application.DoEvents();
						// The member cell stacks name, role and company on three lines inside a
						// fixed 50 pt height.
						cell = new PdfPCell(new Phrase($"{TeamMember.Name}\n{TeamMember.Role}\n{TeamMember.Company}"));
						cell.FixedHeight = 50;
						cell.VerticalAlignment = Element.ALIGN_MIDDLE;
						cell.HorizontalAlignment = Element.ALIGN_CENTER;
						teamTable.AddCell(cell);
						StringBuilder bldr = new StringBuilder();
						List<SessionAttendance> nodes = new List<SessionAttendance>();
						foreach (Session node in GlobalClasses.CurrentStudy.StudyTeam.Sessions)
						{
							// Members are matched to attendees by name, ignoring case, so the same
							// person entered as "Smith" and "SMITH" is treated as one.
							if (node.Attendees.Any(att => att.Member.Name.Equals(TeamMember.Name, StringComparison.OrdinalIgnoreCase)))
							{
								foreach (SessionAttendance att in node.Attendees.Where(att => att.Member.Name.Equals(TeamMember.Name, StringComparison.OrdinalIgnoreCase)).ToList())
								{
									// Deduplicates by node name with a case-sensitive comparison
									// and keeps the first attendance seen, so attending node A in
									// three sessions lists A once.
									if (!nodes.Any(x => x.Node.Name.Equals(att.Node.Name)))
									{
										nodes.Add(att);
									}
								}
							}
						}
						// Each entry is written as "node name : template type, ", so the text
						// always ends with a trailing comma and space.
						foreach (var node in nodes)
						{
							bldr.Append(node.Node.Name);
							bldr.Append(" : ");
							bldr.Append(node.Node.TemplateType);
							bldr.Append(", ");
						}
						// Strips that trailing ", ". For example, "A : LOPA, B : LOPA, " becomes
						// "A : LOPA, B : LOPA". A member with no attendance keeps an empty string
						// and gets a blank cell.
						if (bldr.Length > 1)
						{
							bldr.Remove(bldr.Length - 2, 2);
						}
						cell = new PdfPCell(new Phrase(bldr.ToString()));
						cell.FixedHeight = 50;
						cell.VerticalAlignment = Element.ALIGN_MIDDLE;
						cell.HorizontalAlignment = Element.ALIGN_CENTER;
						teamTable.AddCell(cell);
					}

					Paragraph paragraph = new Paragraph { SpacingBefore = 15f };
					// The outer single-column table stacks a title bar, a 30 pt spacer and the
					// nested team table. KeepTogether together with SplitLate false controls how
					// it breaks across pages.
					PdfPTable aTable = new PdfPTable(1);
					aTable.WidthPercentage = 100;
					PdfPCell aCell = new PdfPCell(_contentSelectorBold.Process(Translation.GetString("chkAuditTeamByMember")));
					PrinterHelper.GetProductColor();
					// The title bar colour comes from the shared _color field, not from the
					// HeaderBackground value used for the column headers.
					aCell.BackgroundColor = _color;
					aCell.FixedHeight = 30;
					aCell.Border = 0;
					aCell.HorizontalAlignment = Element.ALIGN_CENTER;
					aCell.VerticalAlignment = Element.ALIGN_MIDDLE;
					aTable.AddCell(aCell);
					aTable.KeepTogether = true;
					aTable.SplitLate = false;

					PdfPCell dcell = new PdfPCell();
					dcell.FixedHeight = 30;
					dcell.Border = 0;
					aTable.AddCell(dcell);

					PdfPCell bCell = new PdfPCell();
					bCell.Border = 0;
					bCell.AddElement(teamTable);
					aTable.AddCell(bCell);

					paragraph.Add(aTable);
					// The page is written only when members exist. Otherwise the stream is closed
					// and the file deleted, yet the returned section still names this path.
					if (GlobalClasses.CurrentStudy.StudyTeam.TeamMembers.Count > 0)
					{
						_pdfDoc.Add(paragraph);
						_pdfDoc.Close();
						fs.Close();
					}
					else
					{
						fs.Close();
						File.Delete(filename);
					}
				}

				ReportSection Return = new ReportSection
				{
					PDFFilename = filename,
					Section = Translation.GetString("chkAuditTeamByMember")
				};
				return Return;
			}
			catch (Exception)
			{
				ReportSection Return = new ReportSection
				{
					PDFFilename = "",
					Section = Translation.GetString("chkAuditTeamByMember")
				};
				return Return;
			}
		}

		/// <summary>
		/// Creates the recommendations summary page(s).
		/// </summary>
		/// <returns></returns>
		private static ReportSection CreateRecommendationsSummary(ref TextBox StatusLabel)
		{
			try
			{
				// Assigns the three shared phrase selectors (12 pt bold title, 10 pt bold headers,
				// 10 pt normal content) that every cell below is built from.
				_titleSelectorBold = CreateSelector(FontFactory.GetFont(ApplicationFont, 12, Font.BOLD, iTextSharp.text.BaseColor.Black));
				_contentSelectorBold = CreateSelector(FontFactory.GetFont(ApplicationFont, 10, Font.BOLD, iTextSharp.text.BaseColor.Black));
				_contentSelectorNormal = CreateSelector(FontFactory.GetFont(ApplicationFont, 10, Font.NORMAL, iTextSharp.text.BaseColor.Black));
				string filename = Path.Combine(GlobalClasses.CurrentStudy.tempFolder, $"SummaryofRecommendations.pdf");

				using (FileStream fs = new FileStream(filename, FileMode.Create))
				{
					// When the risk matrix has no MatrixRiskLevel rows, nothing is written, and
					// the file created above remains a zero-length file whose path is still
					// returned.
					if (GlobalClasses.CurrentStudy.RiskMatrixData.Tables["MatrixRiskLevel"].Rows.Count >= 1)
					{
						Label Header = new Label();
						List<StudyNode> Nodes = new List<StudyNode>();

						// Resolves the selected node names to study nodes by exact, case-sensitive
						// name. Unknown names are skipped, and the selection order is kept.
						foreach (var node in options.nodes)
						{
							StudyNode CurrNode = GlobalClasses.CurrentStudy.Nodes.Where(n => n.Name.Equals(node)).FirstOrDefault();
							if (CurrNode != null)
								Nodes.Add(CurrNode);
						}

						//create the result tables.
						var RecResults = AddGeneralTemplates(Nodes, ref StatusLabel, options.ItemsWithRecommendations, false);

						var LOPAInfo = new DataSet();
						// LOPAInfo stays an empty DataSet unless at least one selected node is
						// LOPA, in which case the LOPA rendering loop further down does nothing.
						if (Nodes.Any(x => x.TemplateType == TemplateType.LOPA))
						{
							LOPAInfo = AddLOPATemplates(Nodes, ref StatusLabel, options.ItemsWithRecommendations, false);
						}

						//Create the PDF file, pagesize is based on printer orientation and size.
						CreatePdfDoc(ref _pdfDoc, ref _writer, fs, 850, 1100);
						var pgWidth = _pdfDoc.PageSize.Width;
						var pgHeight = _pdfDoc.PageSize.Height;
						// Replaces the 850×1100 size given to CreatePdfDoc with the size from the
						// report options before the first page is started.
						_pdfDoc.SetPageSize(options.reportPageSize);
						_pdfDoc.SetMargins(25, 25, 50, 50);
						_pdfDoc.NewPage();

						PdfPTable aTable = new PdfPTable(1);
						aTable.WidthPercentage = 100;
						PdfPCell aCell = new PdfPCell(_titleSelectorBold.Process(Translation.GetString("chkRecommendationsSummary")));
						aCell.VerticalAlignment = Element.ALIGN_MIDDLE;
						aCell.HorizontalAlignment = Element.ALIGN_CENTER;
						aTable.AddCell(aCell);
						Paragraph paragraph = new Paragraph { SpacingBefore = 35f };
						paragraph.Add(aTable);
						_pdfDoc.Add(paragraph);

						//add the results
						if (RecResults.Tables.Count > 0)
						{
							// Each table in the DataSet becomes its own titled grid followed by a
							// separator line. Tables with no rows are skipped entirely.
							foreach (DataTable tbl in RecResults.Tables)
							{
								if (tbl.Rows.Count != 0)
								{
									var cols = new List<string>();

									foreach (DataColumn col in tbl.Columns)
									{
										Application.DoEvents();
										// Columns whose names contain "Rows", "RiskColor" or
										// "RiskLevel" are helper columns and are hidden. Because
										// this is a substring test, any column whose name merely
										// contains those words is hidden too.
										if (!col.ColumnName.Contains("Rows") && !col.ColumnName.Contains("RiskColor") && !col.ColumnName.Contains("RiskLevel"))
										{
											cols.Add(col.ColumnName);
										}
									}
									// This table carries only the title row, which spans all
									// visible columns. The header and data go into pdfTable2
									// below.
									PdfPTable pdfTable = new PdfPTable(cols.Count);

									int[] w = new int[cols.Count];
									foreach (var colName in cols)
									{
										// Column widths come from the first non-LOPA node's column
										// definitions, matched by name. Risk and acceptability
										// columns get weight 5 and other defined columns get 30.
										// Unmatched columns get 5 for Numbering, 10 for Node and
										// 30 otherwise. For example, Numbering, Node and Cause
										// give {5, 10, 30}, so Numbering takes 5/45, about 11% of
										// the width.
										NodeColumn ThisCol = Nodes.Where(c => !(c.TemplateType == TemplateType.LOPA)).FirstOrDefault().Columns.Where(cc => cc.Name == colName).FirstOrDefault();
										if (ThisCol != null)
										{
											if (ThisCol.Usage == StandardColumns.Unacceptable || ThisCol.Usage == StandardColumns.Acceptable || ThisCol.Usage == StandardColumns.RiskLevel)
											{
												w[cols.IndexOf(colName)] = 5;
											}
											else
											{
												w[cols.IndexOf(colName)] = 30;
											}
										}
										else
										{
											if (colName.Contains("Numbering"))
											{
												w[cols.IndexOf(colName)] = 5;
											}
											else if (colName.Contains("Node"))
											{
												w[cols.IndexOf(colName)] = 10;
											}
											else
											{
												w[cols.IndexOf(colName)] = 30;
											}
										}
									}
									pdfTable.WidthPercentage = 100;
									// The title is the table name in upper case, a hyphen and the
									// translated summary heading, for example "NODE1-" followed by
									// that heading.
									Phrase midphrase = _titleSelectorBold.Process($"{tbl.TableName.ToUpper()}-{Translation.GetString("chkRecommendationsSummary")}");
									PdfPCell topcell = new PdfPCell(midphrase);
									topcell.Colspan = cols.Count;
									topcell.VerticalAlignment = Element.ALIGN_MIDDLE;
									topcell.HorizontalAlignment = Element.ALIGN_CENTER;
									topcell.Border = 0;
									pdfTable.AddCell(topcell);
									paragraph = new Paragraph { SpacingBefore = 35f };
									paragraph.Add(pdfTable);
									_pdfDoc.Add(paragraph);

									PdfPTable pdfTable2 = new PdfPTable(cols.Count);
									pdfTable2.SetWidths(w);
									pdfTable2.WidthPercentage = 100;
									pdfTable2.KeepTogether = false;

									//Let's fill in the header row
									foreach (DataColumn colm in tbl.Columns)
									{
										if (!colm.ColumnName.Contains("Rows") && !colm.ColumnName.Contains("RiskColor") && !colm.ColumnName.Contains("RiskLevel"))
										{
											Phrase phrase;
											if (colm.ColumnName.Contains("FirstColumn"))
											{
												// Header text for FirstColumn comes from
												// GetFirstColumnName with false here, while the LOPA
												// loop passes true. Other headers come from
												// GetNumberingColumnName.
												phrase = _contentSelectorBold.Process(GetFirstColumnName(colm, Nodes, false));
											}
											else
											{
												phrase = _contentSelectorBold.Process(GetNumberingColumnName(colm.ColumnName, Nodes, false));
											}
											PdfPCell cell = new PdfPCell(phrase);
											// With the VertHeaders option set, header text is
											// turned 90 degrees to save width.
											cell.Rotation = options.VertHeaders ? 90 : 0;
											cell.VerticalAlignment = Element.ALIGN_MIDDLE;
											cell.HorizontalAlignment = Element.ALIGN_CENTER;
											pdfTable2.AddCell(cell);
										}
									}
									foreach (DataRow row in tbl.Rows)
									{
										foreach (DataColumn colm in tbl.Columns)
										{

											if (!colm.ColumnName.Contains("Rows")
												&& !colm.ColumnName.Contains("RiskColor")
												&& !colm.ColumnName.Contains("RiskLevel"))
											{
												// Reads the cell value through the row's index,
												// which gives the same value as row[colm].
												Phrase phrase = _contentSelectorNormal.Process(tbl.Rows[tbl.Rows.IndexOf(row)][colm].ToString());

												// Every visible column is expected to have a
												// companion "<name>Rows" column, and a null there
												// counts as 0. If that column is absent, the DataRow
												// indexer throws and the whole section falls to the
												// catch.
												var RowsSpan = Convert.ToInt32(GetValueIfNull(row[colm.ColumnName + "Rows"], 0));
												iTextSharp.text.BaseColor thisColor = iTextSharp.text.BaseColor.White;

												NodeColumn ThisCol = Nodes.Where(c => !(c.TemplateType == TemplateType.LOPA)).FirstOrDefault().Columns.Where(cc => cc.Name == colm.ColumnName).FirstOrDefault();
												// Values in Numbering columns are written rotated 90
												// degrees. All other values are written
												// horizontally.
												var WriteDirecion = (colm.ColumnName.Contains("Numbering")) ? 90 : 0;
												// Only the column whose usage is RiskLevel is
												// shaded, using the row's RiskColor HTML string (for
												// example "#FF0000") converted by ColorTranslator.
												// Every other cell stays white.
												if (ThisCol != null && tbl.Columns.Contains("RiskColor") && ThisCol.Usage == StandardColumns.RiskLevel)
												{
													thisColor = new iTextSharp.text.BaseColor(System.Drawing.ColorTranslator.FromHtml(row["RiskColor"].ToString()));
												}
												// The span is fixed at one row here, so each value
												// takes exactly one cell.
												RowsSpan = 1;
												if (RowsSpan != 0)
												{
													PdfPCell cell = new PdfPCell(phrase)
													{
														HorizontalAlignment = Element.ALIGN_LEFT,
														VerticalAlignment = Element.ALIGN_BOTTOM,
														Rowspan = RowsSpan,
														Rotation = WriteDirecion,
														BackgroundColor = thisColor
													};
													pdfTable2.AddCell(cell);
												}
											}
										}
										// Pads any unfilled cells in the current row with default
										// cells, so a short row cannot shift later values into the
										// wrong columns.
										pdfTable2.CompleteRow();
									}
									paragraph = new Paragraph { SpacingBefore = 35f };
									paragraph.Add(pdfTable2);
									_pdfDoc.Add(paragraph);

									//add a line;
									PdfPTable borderTable = new PdfPTable(1);
									borderTable.WidthPercentage = 100;
									PdfPCell borderCell = new PdfPCell(new Phrase(""));
									borderCell.FixedHeight = 30;
									borderCell.Border = Rectangle.BOTTOM_BORDER;
									borderCell.HorizontalAlignment = Element.ALIGN_LEFT;
									borderCell.VerticalAlignment = Element.ALIGN_MIDDLE;
									borderTable.AddCell(borderCell);
									paragraph = new Paragraph();
									paragraph.Add(borderTable);
									_pdfDoc.Add(paragraph);
								}
							}
						}
						//Now do the same for LOPA Nodes
						if (LOPAInfo.Tables.Count > 0)
						{
							// The LOPA tables go through the same steps as the general tables,
							// except that column definitions come from the first LOPA node and
							// shading keys on LOPARiskLevel.
							foreach (DataTable tbl in LOPAInfo.Tables)
							{
								if (tbl.Rows.Count != 0)
								{
									var cols = new List<string>();

									foreach (DataColumn colm in tbl.Columns)
									{
										Application.DoEvents();
										if (!colm.ColumnName.Contains("Rows") && !colm.ColumnName.Contains("RiskColor") && !colm.ColumnName.Contains("RiskLevel"))
										{
											cols.Add(colm.ColumnName);
										}
									}
									PdfPTable pdfTable = new PdfPTable(cols.Count);

									int[] w = new int[cols.Count];
									foreach (var colName in cols)
									{
										// Looks up width rules in the first LOPA node's columns,
										// which the check above on LOPAInfo ensures exists among
										// the selected nodes.
										NodeColumn ThisCol = Nodes.Where(c => c.TemplateType == TemplateType.LOPA).FirstOrDefault().Columns.Where(cc => cc.Name == colName).FirstOrDefault();
										if (ThisCol != null)
										{
											if (ThisCol.Usage == StandardColumns.Unacceptable || ThisCol.Usage == StandardColumns.Acceptable || ThisCol.Usage == StandardColumns.RiskLevel)
											{
												w[cols.IndexOf(colName)] = 5;
											}
											else
											{
												w[cols.IndexOf(colName)] = 30;
											}
										}
										else
										{
											if (colName.Contains("Numbering"))
											{
												w[cols.IndexOf(colName)] = 5;
											}
											else if (colName.Contains("Node"))
											{
												w[cols.IndexOf(colName)] = 10;
											}
											else
											{
												w[cols.IndexOf(colName)] = 30;
											}
										}
									}
									pdfTable.WidthPercentage = 100;
									Phrase midphrase = _titleSelectorBold.Process($"{tbl.TableName.ToUpper()}-{Translation.GetString("chkRecommendationsSummary")}");
									PdfPCell topcell = new PdfPCell(midphrase);
									topcell.Colspan = cols.Count;
									topcell.VerticalAlignment = Element.ALIGN_MIDDLE;
									topcell.HorizontalAlignment = Element.ALIGN_CENTER;
									topcell.Border = 0;
									pdfTable.AddCell(topcell);
									paragraph = new Paragraph { SpacingBefore = 35f };
									paragraph.Add(pdfTable);
									_pdfDoc.Add(paragraph);

									PdfPTable pdfTable2 = new PdfPTable(cols.Count);
									pdfTable2.SetWidths(w);
									pdfTable2.WidthPercentage = 100;

									//Let's fill in the header row
									foreach (DataColumn colm in tbl.Columns)
									{
										if (!colm.ColumnName.Contains("Rows") && !colm.ColumnName.Contains("RiskColor") && !colm.ColumnName.Contains("RiskLevel"))
										{
											Phrase phrase;
											if (colm.ColumnName.Contains("FirstColumn"))
											{
												// Passing true asks GetFirstColumnName for the LOPA
												// form of the first column's heading.
												phrase = _contentSelectorBold.Process(GetFirstColumnName(colm, Nodes, true));
											}
											else
											{
												phrase = _contentSelectorBold.Process(GetNumberingColumnName(colm.ColumnName, Nodes, false));
											}
											PdfPCell cell = new PdfPCell(phrase);
											cell.Rotation = options.VertHeaders ? 90 : 0;
											cell.VerticalAlignment = Element.ALIGN_MIDDLE;
											cell.HorizontalAlignment = Element.ALIGN_CENTER;
											pdfTable2.AddCell(cell);
										}
									}
									foreach (DataRow row in tbl.Rows)
									{
										foreach (DataColumn colm in tbl.Columns)
										{

											if (!colm.ColumnName.Contains("Rows")
												&& !colm.ColumnName.Contains("RiskColor")
												&& !colm.ColumnName.Contains("RiskLevel"))
											{
												Phrase phrase = _contentSelectorNormal.Process(tbl.Rows[tbl.Rows.IndexOf(row)][colm].ToString());

												var RowsSpan = Convert.ToInt32(GetValueIfNull(row[colm.ColumnName + "Rows"], 0));
												iTextSharp.text.BaseColor thisColor = iTextSharp.text.BaseColor.White;
												NodeColumn ThisCol = Nodes.Where(c => c.TemplateType == TemplateType.LOPA).FirstOrDefault().Columns.Where(cc => cc.Name == colm.ColumnName).FirstOrDefault();
												var WriteDirecion = (colm.ColumnName.Contains("Numbering")) ? 90 : 0;
												// In LOPA tables, the shaded column is the one whose
												// usage is LOPARiskLevel rather than RiskLevel.
												if (ThisCol != null && tbl.Columns.Contains("RiskColor") && ThisCol.Usage == StandardColumns.LOPARiskLevel)
												{
													thisColor = new iTextSharp.text.BaseColor(System.Drawing.ColorTranslator.FromHtml(row["RiskColor"].ToString()));
												}
												RowsSpan = 1;
												if (RowsSpan != 0)
												{
													PdfPCell cell = new PdfPCell(phrase)
													{
														HorizontalAlignment = Element.ALIGN_LEFT,
														VerticalAlignment = Element.ALIGN_BOTTOM,
														Rowspan = RowsSpan,
														Rotation = WriteDirecion,
														BackgroundColor = thisColor
													};
													pdfTable2.AddCell(cell);
												}
											}
										}
										pdfTable2.CompleteRow();
									}
									paragraph = new Paragraph { SpacingBefore = 35f };
									paragraph.Add(pdfTable2);
									_pdfDoc.Add(paragraph);

									//add a line;
									PdfPTable borderTable = new PdfPTable(1);
									borderTable.WidthPercentage = 100;
									PdfPCell borderCell = new PdfPCell(new Phrase(""));
									borderCell.FixedHeight = 30;
									borderCell.Border = Rectangle.BOTTOM_BORDER;
									borderCell.HorizontalAlignment = Element.ALIGN_LEFT;
									borderCell.VerticalAlignment = Element.ALIGN_MIDDLE;
									borderTable.AddCell(borderCell);
									paragraph = new Paragraph();
									paragraph.Add(borderTable);
									_pdfDoc.Add(paragraph);
								}
							}
						}


						// Closing the document finishes writing the PDF into the stream. This
						// happens only inside the risk-matrix branch.
						_pdfDoc.Close();
						fs.Close();
					}
				}

				// The title is looked up through Translation.rm, unlike the audit section, which
				// calls Translation.GetString directly.
				ReportSection Return = new ReportSection
				{
					PDFFilename = filename,
					Section = Translation.rm.GetString("chkRecommendationsSummary")
				};
				return Return;
			}
			catch (Exception)
			{
				// On failure, the empty PDFFilename tells the caller there is no file for this
				// section, while the title is still filled in.
				ReportSection Return = new ReportSection
				{
					PDFFilename = "",
					Section = Translation.rm.GetString("chkRecommendationsSummary")
				};
				return Return;
			}
		}
		#endregion
	}
}
