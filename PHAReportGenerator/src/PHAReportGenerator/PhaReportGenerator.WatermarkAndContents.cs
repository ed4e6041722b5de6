/*
 * Stamps a centred diagonal watermark over every page of an existing PDF, and assembles the
 * finished report with a linked table of contents and a bookmark outline. AddTOC first works out
 * where each section starts in the merged body, then renders the cover and contents once to a
 * temporary file only to count how many front pages they take. It then merges the existing section
 * PDFs, builds a second document that repeats the cover, adds a contents page whose page numbers
 * are links, and imports the merged pages after it. A last copy pass attaches bookmarks grouped by
 * each entry's tag. It reads shared state set elsewhere: _reportOptions, the node and user-file
 * page maps and counts, and several static file paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using PHAReportGenerator.Properties;
using Color = iTextSharp.text.BaseColor;
using Font = iTextSharp.text.Font;
using Image = iTextSharp.text.Image;
using Rectangle = iTextSharp.text.Rectangle;

namespace PHAReportGenerator
{
	public partial class PhaReportGenerator
	{
		/// <summary>
		/// Writes the watermark text from _reportOptions.WaterMark onto each page. The stamped
		/// result goes to a new, uniquely named file in the application folder and is copied back
		/// over the input at the end, so the input path is replaced in place.
		/// </summary>
		private void addWaterMark(string pdf)
		{
			PdfReader pdfReader = new PdfReader(pdf);
			string text = Path.Combine(calnoVio.Base.Path.GetFolder(), Guid.NewGuid().ToString() + ".pdf");
			FileStream outputStream = new FileStream(text, FileMode.Create, FileAccess.Write);
			PdfStamper pdfStamper = new PdfStamper(pdfReader, outputStream);
			// PDF pages are numbered from 1 while the loop counts from 0, hence the i + 1 on every
			// page call.
			for (int i = 0; i < pdfStamper.Reader.NumberOfPages; i++)
			{
				PdfContentByte overContent = pdfStamper.GetOverContent(i + 1);
				// SaveState and RestoreState wrap each page's changes, so the opacity and fill
				// colour set here do not leak into the page's own content drawn later in the
				// stream.
				overContent.SaveState();
				PdfGState pdfGState = new PdfGState();
				pdfGState.FillOpacity = 0.65f;
				overContent.SetGState(pdfGState);
				Rectangle pageSizeWithRotation = pdfReader.GetPageSizeWithRotation(i + 1);
				// The centre is taken from the page size with rotation applied, so rotated pages
				// are still marked in their visible middle.
				float x = (pageSizeWithRotation.Left + pageSizeWithRotation.Right) / 2f;
				float y = (pageSizeWithRotation.Top + pageSizeWithRotation.Bottom) / 2f;
				BaseFont bf = BaseFont.CreateFont("Helvetica", "Cp1252", true);
				overContent.BeginText();
				overContent.SetColorFill(new Color(150, 150, 150, 150));
				overContent.SetFontAndSize(bf, 60f);
				// Alignment 1 centres the text on the point, and the 45 gives a diagonal watermark
				// at 60 points in Helvetica.
				overContent.ShowTextAligned(1, this._reportOptions.WaterMark, x, y, 45f);
				overContent.EndText();
				overContent.RestoreState();
			}
			pdfStamper.Close();
			outputStream.Close(); // iTextSharp.LGPLv2.Core leaves the output stream open
			pdfReader.Close();
			// The copy happens only after the stamper, stream and reader are closed, so the
			// temporary file is complete when it overwrites the input.
			System.IO.File.Copy(text, pdf, true);
		}

		/// <summary>
		/// Builds the final report and returns the path of the bookmarked PDF. It expects
		/// _nodesPager, _userFilesPager, _nodesPages and userFilesPages to describe the nodes and
		/// user-files PDFs before it is called.
		/// </summary>
		public string AddTOC()
		{
			int frontPages = 0;
			Document document = new Document(new Rectangle(850f, 1100f));
			ArrayList arrayList = new ArrayList();
			// This is the 1-based start page of the next section inside the merged body, not
			// counting the cover and contents. For example, files of 3 and 5 pages start at 1 and
			// 4, and nextStartPage then ends at 9.
			int nextStartPage = 1;
			// Only files that exist on disk get a contents row and advance the page counter, so a
			// missing section leaves no gap in the numbering.
			foreach (PageCorrespondance pageCorrespondance in this._reportOptions.ReportOrder)
			{
				if (System.IO.File.Exists(pageCorrespondance.FileName))
				{
					PageCorrespondance pageCorrespondance2 = new PageCorrespondance
					{
						StartPage = nextStartPage,
						Title = pageCorrespondance.Title,
						Tag = pageCorrespondance.Tag
					};
					arrayList.Add(pageCorrespondance2);
					nextStartPage += GetPdfPages(pageCorrespondance.FileName);
				}
			}
			// Node entries hold start pages counted from 1 inside the nodes PDF, so they are
			// shifted by nextStartPage - 1. For example, if the nodes PDF begins at body page 9,
			// an entry on its page 3 becomes 3 + 9 - 1 = 11.
			if (System.IO.File.Exists(PhaReportGenerator.nodesPdf))
			{
				foreach (PageCorrespondance pageCorrespondance3 in this._nodesPager)
				{
					PageCorrespondance pageCorrespondance4 = new PageCorrespondance
					{
						StartPage = pageCorrespondance3.StartPage + nextStartPage - 1,
						Title = pageCorrespondance3.Title,
						Tag = pageCorrespondance3.Tag
					};
					arrayList.Add(pageCorrespondance4);
				}
				nextStartPage += this._nodesPages;
			}
			if (System.IO.File.Exists(PhaReportGenerator.userFilesPdf))
			{
				foreach (PageCorrespondance pageCorrespondance5 in this._userFilesPager)
				{
					PageCorrespondance pageCorrespondance6 = new PageCorrespondance
					{
						StartPage = pageCorrespondance5.StartPage + nextStartPage - 1,
						Title = pageCorrespondance5.Title,
						Tag = pageCorrespondance5.Tag
					};
					arrayList.Add(pageCorrespondance6);
				}
				nextStartPage += PhaReportGenerator.userFilesPages;
			}
			// This first render is only measured: its page count becomes frontPages below. The
			// numbers it prints are body-relative, because frontPages is still 0 here.
			using (FileStream fileStream = new FileStream(PhaReportGenerator.tableOfContentsPdfTemp, FileMode.Create))
			{
				this.CreatePdfDoc(ref document, ref this._writer, fileStream, 850, 1100);
				Font font = FontFactory.GetFont("Calibri", 18f, Font.BOLD, BaseColor.Black);
				System.Drawing.Font font2 = new System.Drawing.Font("Calibri", 18f);
				this.AddCoverPage(document);
				document.SetMargins(30f, 30f, 50f, 50f);
				document.NewPage();
				Paragraph paragraph = new Paragraph();
				paragraph.SpacingBefore = 10f;
				PdfPTable pdfPTable = new PdfPTable(2);
				int[] widths = new int[]
				{
					90,
					10
				};
				pdfPTable.WidthPercentage = 90f;
				pdfPTable.SetWidths(widths);
				FontSelector fontSelector = this.CreateSelector(font);
				PdfPCell pdfPCell = new PdfPCell(fontSelector.Process("  Table of Contents"))
				{
					HorizontalAlignment = Element.ALIGN_CENTER,
					BackgroundColor = this._color,
					Colspan = 2,
					FixedHeight = 30f
				};
				pdfPCell.HorizontalAlignment = Element.ALIGN_LEFT;
				pdfPCell.Border = 0;
				pdfPTable.AddCell(pdfPCell);
				pdfPCell = new PdfPCell(new Phrase(" ", font))
				{
					HorizontalAlignment = Element.ALIGN_LEFT,
					FixedHeight = 20f,
					Colspan = 2,
					Border = 0
				};
				pdfPTable.AddCell(pdfPCell);
				font = FontFactory.GetFont("Verdana", 10f, 0, BaseColor.Black);
				new List<Dictionary<string, object>>();
				fontSelector = this.CreateSelector(font);
				for (int i = 0; i < arrayList.Count; i++)
				{
					PageCorrespondance pageCorrespondance7 = (PageCorrespondance)arrayList[i];
					// Each title loses its line breaks and is cut to 120 characters. Dots are then
					// appended one at a time, each time re-measured with GDI Calibri 18, until the
					// width reaches 1300. This gives a dot leader that fills the title column. An
					// empty title starts at width 0 and is made entirely of dots.
					string text = pageCorrespondance7.Title.Replace(Environment.NewLine, "");
					if (text.Length > 120)
					{
						text = text.Substring(0, 120);
					}
					Size size = TextRenderer.MeasureText(text, font2);
					while (size.Width < 1300)
					{
						text += ".";
						size = TextRenderer.MeasureText(text, font2);
					}
					PdfPCell pdfPCell2 = new PdfPCell(fontSelector.Process(text))
					{
						FixedHeight = 25f,
						Border = 0,
						HorizontalAlignment = Element.ALIGN_JUSTIFIED_ALL
					};
					pdfPTable.AddCell(pdfPCell2);
					PdfPCell pdfPCell3 = new PdfPCell(new Phrase((pageCorrespondance7.StartPage + frontPages).ToString(), font))
					{
						Border = 0,
						FixedHeight = 25f,
						HorizontalAlignment = Element.ALIGN_LEFT
					};
					pdfPTable.AddCell(pdfPCell3);
				}
				PdfPTable pdfPTable2 = new PdfPTable(1);
				pdfPTable2.WidthPercentage = 100f;
				pdfPTable2.ExtendLastRow = true;
				Image instance;
				// An empty CustomLogo selects the built-in logo resource; any other value is
				// passed to Image.GetInstance as a logo source.
				if (this._reportOptions.CoverPage.CustomLogo == "")
				{
					instance = Image.GetInstance(calnoVio.PHAGlobal.HelperClasses.PrinterHelper.ImageBytes(Resources.calnoVioLogo));
				}
				else
				{
					instance = Image.GetInstance(this._reportOptions.CoverPage.CustomLogo);
				}
				// The logo is scaled to fit within 60 by 123 keeping its aspect ratio, and
				// ExtendLastRow on its one-row table stretches that row to the bottom of the page.
				instance.ScaleToFit(60f, 123f);
				PdfPCell pdfPCell4 = new PdfPCell(instance)
				{
					HorizontalAlignment = Element.ALIGN_RIGHT,
					VerticalAlignment = Element.ALIGN_BOTTOM,
					Border = 0,
					Colspan = 2,
					Padding = 1f,
					PaddingRight = 5f
				};
				pdfPCell4.HorizontalAlignment = Element.ALIGN_RIGHT;
				pdfPTable2.AddCell(pdfPCell4);
				paragraph.Add(pdfPTable);
				paragraph.Add(pdfPTable2);
				document.Add(paragraph);
				document.Close();
				fileStream.Close();
			}
			try
			{
				// frontPages becomes the number of cover and contents pages, and it is added to every
				// start page. For example, a cover plus 2 contents pages gives frontPages = 3, so body
				// page 1 is printed and linked as 4. If the read fails, frontPages stays 0.
				PdfReader pdfReader = new PdfReader(PhaReportGenerator.tableOfContentsPdfTemp);
				frontPages += pdfReader.NumberOfPages;
				pdfReader.Close();
			}
			catch
			{
			}
			document = new Document(new Rectangle(850f, 1100f));
			// The body is merged in memory and written to a new Report-prefixed file, so
			// concurrent or repeated runs do not collide.
			string mergedPdf = Path.Combine(calnoVio.Base.Path.GetFolder(), "Report-" + Guid.NewGuid().ToString() + ".pdf");
			using (MemoryStream memoryStream = new MemoryStream())
			{
				int num3 = 1;
				Document mergeDocument = new Document();
				PdfCopy pdfCopy = new PdfCopy(mergeDocument, memoryStream);
				mergeDocument.Open();
				ArrayList pdfFiles = new ArrayList();
				pdfFiles.Add(mergedPdf);
				pdfFiles.Add(PhaReportGenerator.tableOfContentsPdf);
				// Sections are appended in ReportOrder, followed by the nodes PDF and the
				// user-files PDF. This is the same order used to compute the start pages above,
				// which the links depend on.
				foreach (PageCorrespondance pageCorrespondance8 in this._reportOptions.ReportOrder)
				{
					if (System.IO.File.Exists(pageCorrespondance8.FileName))
					{
						pdfFiles.Add(pageCorrespondance8.FileName);
					}
				}
				pdfFiles.Add(PhaReportGenerator.nodesPdf);
				pdfFiles.Add(PhaReportGenerator.userFilesPdf);
				foreach (object obj in pdfFiles)
				{
					string pdfFile = (string)obj;
					// Entries are skipped when they are empty, absent on disk, or lack a .pdf
					// extension, compared case-insensitively.
					if (!(pdfFile == "") && System.IO.File.Exists(pdfFile) && System.IO.Path.GetExtension(pdfFile).ToLower() == ".pdf")
					{
						PdfReader reader = new PdfReader(pdfFile);
						int numberOfPages = reader.NumberOfPages;
						num3 += reader.NumberOfPages;
						PhaReportGenerator.userFilesPages += num3;
						for (int i = 1; i <= numberOfPages; i++)
						{
							PdfImportedPage importedPage = pdfCopy.GetImportedPage(reader, i);
							pdfCopy.AddPage(importedPage);
						}
					}
				}
				// PdfCopy finishes the document only when it is closed, so the bytes are taken
				// from the memory stream after Close.
				mergeDocument.Close();
				System.IO.File.WriteAllBytes(mergedPdf, memoryStream.ToArray());
			}
			// The second pass writes a new document: the cover, a contents page whose numbers are
			// links, then every merged page. It writes to a temporary file from GetTempFileName.
			string linkedPdf = System.IO.Path.GetTempFileName();
			PdfReader pdfReader2 = new PdfReader(System.IO.File.ReadAllBytes(mergedPdf));
			Document linkedDocument = new Document(new Rectangle(850f, 1100f));
			PdfWriter instance2 = PdfWriter.GetInstance(linkedDocument, new FileStream(linkedPdf, FileMode.Create));
			using (MemoryStream memoryStream2 = new MemoryStream())
			{
				using (new PdfStamper(pdfReader2, memoryStream2))
				{
					_ = pdfReader2.NumberOfPages;
					linkedDocument.Open();
					PdfReader mergedReader = new PdfReader(mergedPdf);
					Font font = FontFactory.GetFont("Calibri", 18f, Font.BOLD, BaseColor.Black);
					System.Drawing.Font font3 = new System.Drawing.Font("Calibri", 18f);
					Font font4 = FontFactory.GetFont("Verdana", 10f, 0, BaseColor.Blue);
					this.AddCoverPage(linkedDocument);
					linkedDocument.SetMargins(30f, 30f, 50f, 50f);
					linkedDocument.NewPage();
					Paragraph paragraph2 = new Paragraph();
					paragraph2.SpacingBefore = 10f;
					PdfPTable pdfPTable3 = new PdfPTable(2);
					int[] widths2 = new int[]
					{
						90,
						10
					};
					pdfPTable3.WidthPercentage = 90f;
					pdfPTable3.SetWidths(widths2);
					FontSelector fontSelector2 = this.CreateSelector(font);
					PdfPCell pdfPCell5 = new PdfPCell(fontSelector2.Process("  Table of Contents"))
					{
						HorizontalAlignment = Element.ALIGN_CENTER
					};
					Color baseColor = new Color(195, 214, 155);
					// The contents header is shaded with an axial gradient from the light green at
					// (0, 30) to white at (600, 0), drawn through this writer.
					ShadingColor backgroundColor = new ShadingColor(new PdfShadingPattern(PdfShading.SimpleAxial(instance2, 0f, 30f, 600f, 0f, baseColor, BaseColor.White)));
					pdfPCell5.BackgroundColor = backgroundColor;
					pdfPCell5.Colspan = 2;
					pdfPCell5.FixedHeight = 30f;
					pdfPCell5.HorizontalAlignment = Element.ALIGN_LEFT;
					pdfPCell5.Border = 0;
					pdfPTable3.AddCell(pdfPCell5);
					pdfPCell5 = new PdfPCell(new Phrase(" ", font))
					{
						HorizontalAlignment = Element.ALIGN_LEFT,
						FixedHeight = 20f,
						Colspan = 2,
						Border = 0
					};
					pdfPTable3.AddCell(pdfPCell5);
					font = FontFactory.GetFont("Verdana", 10f, 0, BaseColor.Black);
					new List<Dictionary<string, object>>();
					fontSelector2 = this.CreateSelector(font);
					foreach (PageCorrespondance pageCorrespondance9 in arrayList)
					{
						string text7 = pageCorrespondance9.Title.Replace(Environment.NewLine, "");
						if (text7.Length > 120)
						{
							text7 = text7.Substring(0, 120);
						}
						Size size2 = TextRenderer.MeasureText(text7, font3);
						// The threshold here is 1320 rather than the 1300 of the measuring pass,
						// so leader lengths differ slightly between the two renders.
						while (size2.Width < 1320)
						{
							text7 += ".";
							size2 = TextRenderer.MeasureText(text7, font3);
						}
						PdfPCell pdfPCell6 = new PdfPCell(fontSelector2.Process(text7))
						{
							FixedHeight = 25f,
							Border = 0,
							HorizontalAlignment = Element.ALIGN_JUSTIFIED_ALL
						};
						pdfPTable3.AddCell(pdfPCell6);
						Paragraph paragraph3 = new Paragraph();
						// The page number is shown as blue text carrying a GotoLocalPage action.
						// Clicking it jumps to StartPage + frontPages in this document.
						Chunk chunk = new Chunk((pageCorrespondance9.StartPage + frontPages).ToString(), font4);
						// The link points to an absolute page in the finished document, so it
						// relies on frontPages being right.
						PdfAction action = PdfAction.GotoLocalPage(pageCorrespondance9.StartPage + frontPages, new PdfDestination(0), instance2);
						chunk.SetAction(action);
						paragraph3.Add(chunk);
						PdfPCell pdfPCell7 = new PdfPCell(new Phrase((pageCorrespondance9.StartPage + frontPages).ToString(), font4))
						{
							FixedHeight = 25f,
							Border = 0,
							HorizontalAlignment = Element.ALIGN_JUSTIFIED_ALL
						};
						pdfPCell7.AddElement(paragraph3);
						pdfPTable3.AddCell(pdfPCell7);
					}
					PdfPTable pdfPTable4 = new PdfPTable(1);
					pdfPTable4.WidthPercentage = 100f;
					pdfPTable4.ExtendLastRow = true;
					Image instance3;
					if (this._reportOptions.CoverPage.CustomLogo == "")
					{
						instance3 = Image.GetInstance(calnoVio.PHAGlobal.HelperClasses.PrinterHelper.ImageBytes(Resources.calnoVioLogo));
					}
					else
					{
						instance3 = Image.GetInstance(this._reportOptions.CoverPage.CustomLogo);
					}
					instance3.ScaleToFit(60f, 123f);
					PdfPCell pdfPCell8 = new PdfPCell(instance3)
					{
						HorizontalAlignment = Element.ALIGN_RIGHT,
						VerticalAlignment = Element.ALIGN_BOTTOM,
						Border = 0,
						Colspan = 2,
						Padding = 1f,
						PaddingRight = 5f
					};
					pdfPCell8.HorizontalAlignment = Element.ALIGN_RIGHT;
					pdfPTable4.AddCell(pdfPCell8);
					paragraph2.Add(pdfPTable3);
					paragraph2.Add(pdfPTable4);
					linkedDocument.Add(paragraph2);
					// Each merged page is imported into a new page sized to that source page's
					// rotated size, so mixed page sizes are kept. Pages are passed to
					// Reporter.AddUnrotated with the reader and page number to be drawn on the
					// direct content.
					for (int i = 1; i < mergedReader.NumberOfPages + 1; i++)
					{
						linkedDocument.SetPageSize(mergedReader.GetPageSizeWithRotation(i));
						linkedDocument.NewPage();
						if (i == 1)
						{
							// On the first imported page a blank chunk carries a named
							// destination, using the merged file path as the name.
							Chunk chunk2 = new Chunk(" ");
							chunk2.SetLocalDestination(mergedPdf);
							linkedDocument.Add(chunk2);
						}
						PdfImportedPage importedPage2 = instance2.GetImportedPage(mergedReader, i);
						int pageRotation = mergedReader.GetPageRotation(i);
						PdfContentByte directContent = instance2.DirectContent;
						calnoVio.PHAGlobal.Reporter.AddUnrotated(directContent, importedPage2, mergedReader, i);
					}
				}
				linkedDocument.Close();
			}
			string reportPdf = Path.Combine(calnoVio.Base.Path.GetFolder(), "Report-" + Guid.NewGuid().ToString() + ".pdf");
			PdfReader linkedReader = new PdfReader(linkedPdf);
			// The final document takes its initial size from page 1 of the linked file; PdfCopy
			// then keeps each imported page's own size.
			Document reportDocument = new Document(linkedReader.GetPageSizeWithRotation(1));
			using (FileStream fileStream2 = new FileStream(reportPdf, FileMode.Create))
			{
				PdfCopy pdfCopy2 = new PdfCopy(reportDocument, fileStream2);
				reportDocument.Open();
				// Re-copying every linked page through PdfCopy gives access to RootOutline, which
				// is where the bookmarks are attached.
				for (int i = 0; i < linkedReader.NumberOfPages; i++)
				{
					dynamic obj2 = pdfCopy2.GetImportedPage(linkedReader, i + 1);
					pdfCopy2.AddPage(obj2);
				}
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				Dictionary<string, object> dictionary2 = new Dictionary<string, object>();
				Dictionary<string, object> dictionary3 = new Dictionary<string, object>();
				Dictionary<string, object> dictionary4 = new Dictionary<string, object>();
				List<Dictionary<string, object>> list = new List<Dictionary<string, object>>();
				List<Dictionary<string, object>> list2 = new List<Dictionary<string, object>>();
				List<Dictionary<string, object>> list3 = new List<Dictionary<string, object>>();
				List<Dictionary<string, object>> list4 = new List<Dictionary<string, object>>();
				List<Dictionary<string, object>> list5 = new List<Dictionary<string, object>>();
				dictionary.Add("Title", "PHAGlobal® Report");
				dictionary.Add("Action", "GoTo");
				dictionary.Add("Page", "1");
				dictionary.Add("Kids", list);
				// The top-level bookmark and its three group bookmarks, Project Information, Nodes
				// and User-defined files, all share the action that opens page 1.
				string title = "PHAGlobal® Report";
				PdfDestination destination = new PdfDestination(0, -1f, pdfCopy2.GetVerticalPosition(true), 0f);
				PdfAction gotoLocal = PdfAction.GotoLocalPage(1, destination, pdfCopy2);
				PdfOutline reportOutline = new PdfOutline(pdfCopy2.RootOutline, gotoLocal, title, true);
				PdfOutline projectInfoOutline = new PdfOutline(reportOutline, gotoLocal, "Project Information", true);
				PdfOutline nodesOutline = new PdfOutline(reportOutline, gotoLocal, "Nodes", true);
				PdfOutline userFilesOutline = new PdfOutline(reportOutline, gotoLocal, "User-defined files", true);
				bool nodesAdded = false;
				bool userFilesAdded = false;
				bool projectInfoAdded = false;
				// Each contents entry becomes a bookmark to StartPage + frontPages. Tags team and
				// node go under Nodes, udf goes under User-defined files, and projectinfo goes
				// under Project Information. Any other tag is also placed under Project
				// Information. Tag is converted with ToString, so it must not be null.
				foreach (PageCorrespondance pageCorrespondance10 in arrayList)
				{
					Dictionary<string, object> item = new Dictionary<string, object>();
					string tag = pageCorrespondance10.Tag.ToString().ToLower();
					if (tag == "team" || tag == "node")
					{
						list2.Add(item);
						if (!nodesAdded)
						{
							list.Add(dictionary2);
							nodesAdded = true;
						}
						destination = new PdfDestination(0, -1f, pdfCopy2.GetVerticalPosition(true), 0f);
						gotoLocal = PdfAction.GotoLocalPage(pageCorrespondance10.StartPage + frontPages, destination, pdfCopy2);
						new PdfOutline(nodesOutline, gotoLocal, pageCorrespondance10.Title, true);
					}
					else if (tag == "udf")
					{
						list3.Add(item);
						if (!userFilesAdded)
						{
							list.Add(dictionary3);
							userFilesAdded = true;
						}
						destination = new PdfDestination(0, -1f, pdfCopy2.GetVerticalPosition(true), 0f);
						gotoLocal = PdfAction.GotoLocalPage(pageCorrespondance10.StartPage + frontPages, destination, pdfCopy2);
						new PdfOutline(userFilesOutline, gotoLocal, pageCorrespondance10.Title, true);
					}
					else if (tag == "projectinfo")
					{
						list4.Add(item);
						if (!projectInfoAdded)
						{
							list.Add(dictionary4);
							projectInfoAdded = true;
						}
						destination = new PdfDestination(0, -1f, pdfCopy2.GetVerticalPosition(true), 0f);
						gotoLocal = PdfAction.GotoLocalPage(pageCorrespondance10.StartPage + frontPages, destination, pdfCopy2);
						new PdfOutline(projectInfoOutline, gotoLocal, pageCorrespondance10.Title, true);
					}
					else
					{
						destination = new PdfDestination(0, -1f, pdfCopy2.GetVerticalPosition(true), 0f);
						gotoLocal = PdfAction.GotoLocalPage(pageCorrespondance10.StartPage + frontPages, destination, pdfCopy2);
						new PdfOutline(projectInfoOutline, gotoLocal, pageCorrespondance10.Title, true);
					}
				}
				// Closing the document writes the bookmarks and pages to reportPdf; the linked
				// reader is closed only afterwards, because the copy still reads from it until
				// then.
				reportDocument.Close();
			}
			linkedReader.Close();
			return reportPdf;
		}
	}
}
