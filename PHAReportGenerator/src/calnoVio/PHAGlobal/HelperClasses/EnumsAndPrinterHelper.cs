/*
 * Defines the numbered enumerations used across the program, such as column usages, template
 * types, edit history kinds and report section kinds, and a helper that turns an enum value into
 * display text. A few constants and enums reuse ColumnUsage numbers and carry on past them.
 * PrinterHelper fills two static lists: paper sizes from the installed printers and installed font
 * family names. Each list stays null until its Load method runs. PrinterHelper also builds the
 * product colour and logo for iTextSharp PDF output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Drawing.Text;

namespace calnoVio.PHAGlobal.HelperClasses
{
	public class Enumerations
	{
		/// <summary>
		/// Its numbers differ from HistoryType's AddRow, InsertRow and DeleteRow, so casting
		/// between the two enums does not map these actions to each other.
		/// </summary>
		public enum Action
		{
			AddRow = 1,
			InsertRow = 2,
			DeleteRow = 3
		}

        public enum ApplicationType
		{
			/// <summary>
			/// None is 6 rather than 0, so an unset ApplicationType field defaults to PHAGlobal.
			/// </summary>
			PHAGlobal = 0,
			ioAuditor = 1,
			ioSecure = 2,
			ioLogic = 3,
			lanneTecPHAGlobal = 4,
			lanneTecioAuditor = 5,
			None = 6
		}

		public enum ColumnType
		{
			Text = 1,
			DropDown = 2,
			CheckBox = 3,
			DateField = 4,
			DropDownPopup = 5
		}

		/// <summary>
		/// The explicit numbers matter: StandardColumns, ColumnsType and Columns below reuse them
		/// and add 91 to 95 after CustomPrior, so renumbering here changes them too.
		/// </summary>
		public enum ColumnUsage
		{
			L = 1,
			C = 2,
			R = 3,
			LOPA_ScenarioReference = 4,
			LOPA_Scenario_Description = 5,
			LOPA_Type = 6,
			LOPA_Severity_Level = 7,
			LOPA_Consequence = 8,
			LOPA_Target_Frequency = 9,
			LOPA_Initiating_Event_Description = 10,
			LOPA_Initiating_Event = 11,
			LOPA_Frequency = 12,
			LOPA_Event_Modifier_Type = 13,
			LOPA_Modifier_Factor = 14,
			LOPA_Inherent_Frequency = 15,
			LOPA_Non_IPL_Safeguards = 16,
			LOPA_IPL_Description = 17,
			LOPA_IPL = 18,
			LOPA_IPL_Value = 19,
			LOPA_IPL_Type = 20,
			HAZOP_Consequence = 21,
			ConsequenceCategory = 22,
			LOPA_Total_Frequency_of_Occurence = 23,
			LOPA_Required_PFD = 24,
			Recommendation = 25,
			LOPA_Required_IPL_Credits = 26,
			LOPA_Recommendations = 27,
			LOPA_Comments = 28,
			HAZOP_LOPA_Scenario = 29,
			HAZOP_Cause = 30,
			HAZOP_Safeguard = 31,
			LOPA_Event_Modifier_Description = 32,
			LOPA_Risk_Level = 33,
			Answer = 34,
			LOPA_RecommendationIPL = 35,
			LOPA_RecommendationValue = 36,
			LOPA_RecommendationType = 37,
			LOPA_TotalfrequencyafterRecommendations = 38,
			LOPA_Required_SILPFDafter_Recommendations = 39,
			LOPA_RequiredSILafter_Recommendations = 40,
            Comments = 41,
			Responsible = 42,
			Category = 43,
			DueDate = 44,
			Status = 45,
			ActionTaken = 46,
            Reference = 47,
            Element = 48,
            Requirements = 49,
            Auditor_Guidance = 50,
            Emphasis = 51,
            Findings = 52,
            SecurityEventCode = 53,
            SecurityEventType = 54,
            CriticalAssetsType = 55,
            CandidateCriticalAssets = 56,
            Criticality_Hazards = 57,
            AssetSeverityRanking = 58,
            General_Adversary_Type = 59,
            Source = 60,
            General_Threat_History = 61,
            Site_Specific_Threat_History = 62,
            Potential_Actions = 63,
            Adversary_Capability = 64,
            Adversary_Motivation = 65,
            Overall_Adversay_Assessment = 66,
            Threat_Ranking = 67,
            Candidate_Critical_Assets = 68,
            Function_Hazards_Criticality = 69,
            Asset_Severity_Ranking = 70,
            Foreign_Domestic_Attractiveness_Rationale = 71,
            A1 = 72,
            Employee_Contract_Attractiveness_Rationale = 73,
            A2 = 74,
            Activist_Attractiveness_Rationale = 75,
            A3 = 76,
            Target_Attractiveness_Ranking = 77,
            Threat_Category = 78,
            Type = 79,
            Undesired_Act = 80,
            SVA_Consequence = 81,
            V = 82,
            Existing_Countermeasures = 83,
            Vulnerability = 84,
            New_Countermeasures = 85,
            FaultTree = 86,
            HistoricalLikelihood = 87,
            SafeguardResult = 88,
            SeverityLevel = 89,
            CustomPrior = 90
        }

        public enum CreateLOPAEntryResult
		{
			Cancel = 0,
			Created = 1,
			UnableToCreate = 2,
			Removed = 3,
			UnableToRemove = 4,
			DontCreate = 5,
			DontRemove = 6
		}

        /// <summary>
        /// AddRow is 4 here but 1 in Action.
        /// </summary>
        public enum HistoryType
		{
			Typing = 1,
			Paste = 2,
			Replace = 3,
			AddRow = 4,
			InsertRow = 5,
			DeleteRow = 6,
			Formatting = 7,
			ClearCell = 8,
		}

		public enum PSEActionItemsGridColumns
		{
			Select = 1,
			Node = 2,
			NodeTitle = 3,
			Deviation = 4,
			Consequence = 5,
			S = 6,
			L = 7,
			Risk = 8,
			Recommendation = 9,
			ActionTaken = 10,
			Status = 11,
			Responsible = 12,
			DueDate = 13,
			Comments = 14,
			Row = 15
		}

		public enum PasteMode
		{
			Overwrite = 1,
			Skip = 2
		}

		/// <summary>
		/// Without explicit values, UseCellText is 0 and UseCellNumber is 1.
		/// </summary>
		public enum ReferenceType
		{
			UseCellText,
			UseCellNumber
		}

		/// <summary>
		/// Values are implicit from 0 to 10, so inserting or reordering members changes their
		/// numbers.
		/// </summary>
		public enum ReportSectionType
		{
			Node,
			Appendix,
			Others,
			ProjectInfo,
			CoverPage,
			InternalCover,
			ExecutiveSummary,
			Disclaimer,
			FaultTree,
			RiskMatrix,
			CoverPageFindingSummary
		}

		public enum TemplateType
		{
			/// <summary>
			/// UnSpecified is 0, so an unset TemplateType reads as UnSpecified.
			/// </summary>
			UnSpecified = 0,
			HAZOP = 1,
			LOPA = 2,
			WhatIf = 3,
			CheckList = 4,
			FMEA = 5,
			APEGA = 6,
			APIRP576 = 7,
			CCPS = 8,
			EPA = 9,
			ERS = 10,
			ISO14001 = 11,
			ISO9001 = 12,
			OSHA = 13,
			CriticalAssets = 14,
			ThreatAssessment = 15,
			Attractiveness = 16,
			VulnerabilityAnalysis = 17
		}


		/// <summary>
		/// Inside Enumerations, ValueType refers to this enum and not System.ValueType.
		/// </summary>
		public enum ValueType
		{
			Create = 1,
			Add = 2,
			Update = 3,
			Delete = 4
		}

		/// <summary>
		/// Reads the DescriptionAttribute on the enum field named by the value. If the value has no
		/// named field, e.g. (Action)7, GetField returns null, the exception is caught, and
		/// ToString() gives "7".
		/// </summary>
		public static string GetEnumDescription(Enum value)
		{
			try
			{
				DescriptionAttribute[] attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
				if (attributes != null && attributes.Any())
				{
					return attributes.First().Description;
				}
			}
			catch (Exception)
			{
			}

			// The enums shown here carry no Description attributes, so for them this returns the
			// member name, e.g. "AddRow".
			return value.ToString();
		}
	}

	/// <summary>
	/// Holds the paper size and font lists for the report settings, plus the product colour and
	/// logo for PDF output.
	/// </summary>
	/// <summary>Usages (ColumnUsage numbers) of the risk-matrix columns of a node.</summary>
	public static class StandardColumns
	{
		public const int RiskLevel = (int)Enumerations.ColumnUsage.R;
		public const int LOPARiskLevel = (int)Enumerations.ColumnUsage.LOPA_Risk_Level;
		/// <summary>
		/// 91 and 92 follow CustomPrior (90), so they do not collide with any ColumnUsage.
		/// </summary>
		public const int Acceptable = 91;
		public const int Unacceptable = 92;
	}

	/// <summary>Usages of the columns that an ioLogic recommendation table reads.</summary>
	public enum ColumnsType
	{
		RiskColumn = Enumerations.ColumnUsage.R,
		ActionRecommendation = Enumerations.ColumnUsage.Recommendation,
		Action = Enumerations.ColumnUsage.ActionTaken,
		/// <summary>
		/// 93 and 94 continue after StandardColumns' 91 and 92.
		/// </summary>
		LayerNo = 93,
		LayerName = 94
	}

	/// <summary>RowNumbering is a sheet location; the others are usages of the risk columns.</summary>
	public enum Columns
	{
		/// <summary>
		/// 2 is also ColumnUsage.C's number, so a raw usage of 2 cannot be told apart from
		/// RowNumbering.
		/// </summary>
		RowNumbering = 2,
		Existing_Risk = Enumerations.ColumnUsage.R,
		Intermediate_Risk = Enumerations.ColumnUsage.LOPA_Risk_Level,
		/// <summary>
		/// 95 continues after ColumnsType's 93 and 94.
		/// </summary>
		Resultant_After_Risk = 95
	}

	public static class PrinterHelper
	{
		/// <summary>
		/// Subclasses PaperSize only to add a list label.
		/// </summary>
		public class PHAGlobalPaperSize : PaperSize
		{
			public string DisplayName
			{
				get
				{
					// PaperSize units are hundredths of an inch, so US Letter gives "Letter \t
					// (850 x 1100)". A size with a zero side shows just its name, or "" if the
					// name is null.
					if (Width != 0 && Height != 0)
					{
						return string.Format("{0} \t ({1} x {2})", PaperName, Width, Height);
					}
					else
					{
						return PaperName ?? "";
					}
				}
			}
		}

		/// <summary>
		/// Sizes are gathered for each printer without merging, so a name like A4 appears once for
		/// each printer that offers it.
		/// </summary>
		public static List<PHAGlobalPaperSize> AvailablePaperSizes;

		public static List<string> SystemFonts;

		public static void LoadPaperSizes()
		{
			try
			{
				// The new list is assigned first, so an exception partway through leaves the sizes
				// added so far and is swallowed.
				AvailablePaperSizes = new List<PHAGlobalPaperSize>();

				// One PrintDocument is reused, and setting PrinterName re-targets its settings so
				// that PaperSizes lists that printer's sizes.
				PrintDocument document = new PrintDocument();

				foreach (string printer in PrinterSettings.InstalledPrinters)
				{
					document.PrinterSettings.PrinterName = printer;

					foreach (PaperSize paperSize in document.PrinterSettings.PaperSizes)
					{
						// Each PaperSize is copied into a new PHAGlobalPaperSize because a base
						// instance cannot be cast to the subclass.
						PHAGlobalPaperSize item = new PHAGlobalPaperSize();
						item.PaperName = paperSize.PaperName;
						item.Width = paperSize.Width;
						item.Height = paperSize.Height;
						AvailablePaperSizes.Add(item);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		public static void LoadSystemFonts()
		{
			try
			{
				// As with paper sizes, a failure leaves a partial or empty list rather than null.
				SystemFonts = new List<string>();

				// The using block disposes the font collection once the names are copied.
				using (InstalledFontCollection collection = new InstalledFontCollection())
				{
					foreach (System.Drawing.FontFamily family in collection.Families)
					{
						SystemFonts.Add(family.Name);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returns a new colour each call, as red 53, green 143, blue 92.
		/// </summary>
		/// <summary>An image as PNG bytes, the form iTextSharp reads images in.</summary>
		internal static byte[] ImageBytes(System.Drawing.Image image)
		{
			using (var stream = new System.IO.MemoryStream())
			{
				// Saving as PNG keeps the image lossless, and ToArray copies the whole stream
				// regardless of its position.
				image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
				return stream.ToArray();
			}
		}

		internal static iTextSharp.text.BaseColor GetProductColor()
		{
			// Builds a new BaseColor from RGB 53, 143, 92 on each call.
			iTextSharp.text.BaseColor color = new iTextSharp.text.BaseColor(53, 143, 92);
			return color;
		}

		internal static iTextSharp.text.Image GetProductLogo()
		{
			// The resource image is re-encoded to PNG bytes on each call, so each caller gets its
			// own iTextSharp Image.
			iTextSharp.text.Image logo = iTextSharp.text.Image.GetInstance(ImageBytes(PHAReportGenerator.Properties.Resources.AppLogoImage));
			return logo;
		}
	}
}
