/*
 * Builds a printable orifice summary from a flow document template. The constructor loads the
 * template and takes the piping's orifice. GenerateReport sets the global unit settings to the
 * flow system and fills the header with the orifice name and logo. It then maps placeholder tokens
 * to formatted orifice values and wires them into the sec_orificeInfo section before returning the
 * document's paginator.
 */
using calnoVio.Report.Model;
using calnoVio.ScObj;
using calnoVio.ReportCommon;
using System.Collections.Generic;
using System.Windows.Documents;
using UnitTool = calnoVio.ScObj.UnitTool;
using IProject = calnoVio.Report.Model.IProject;
using calnoVio.Report.Tools;

namespace calnoVio.Report.Reports.ReliefDevices
{
	class OrificeHelper : ReadonlyObject
	{
		private const string modelUnitSystem = "flow";
		private FlowDocument flowDoc;
		private IProject project;
		private Orifice orifice;

		public string theUnitSystem() { return modelUnitSystem; }

		public override string Key => "";   

		public OrificeHelper(string name, Piping piping) : base(name, false)
		{
			flowDoc = XamlHelper.Load("Others.Orifice");
			project = ProjectHelper.Project;
			orifice = piping.Orifice;
		}

		public DocumentPaginator GenerateReport(bool needCalc)
		{
			ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
			UnitTool.UnitSystem = modelUnitSystem;
			string textDes = string.Empty;
			FillHeader();

			var table = flowDoc.Blocks.FirstBlock;          
			Dictionary<string, string> rowMap = new Dictionary<string, string>();
			var secOInfo = flowDoc.GetElementByName<Section>("sec_orificeInfo");

			rowMap.Add("@MaterialOfConstruction", orifice.Material);
			rowMap.Add("@GeneralDescription", orifice.Description);
			// Measured values get three decimals plus the unit's display text, e.g. a Val of
			// 12.3456 becomes 12.346, a space and the unit label.
			string Value = string.Format("{0:0.000} {1}", orifice.FlowArea.Val, orifice.FlowArea.UnitDisplay);
			rowMap.Add("@FlowArea", Value);
			Value = string.Format("{0:0.000} {1}", orifice.FlowDiameter.Val, orifice.FlowDiameter.UnitDisplay);
			rowMap.Add("@FlowDiameter", Value);
			rowMap.Add("@Angle", string.Format("{0:0.000}", orifice.Angle));
			Value = string.Format("{0:0.000} {1}", orifice.LengthOrThickness.Val, orifice.LengthOrThickness.UnitDisplay);
			rowMap.Add("@LengthOrThickness", Value);
			// Ratio of Length to FlowDiameter; Length 10 and diameter 4 give 2.5. Under double
			// division a zero diameter gives Infinity, or NaN if Length is also zero.
			double ld = orifice.Length.Val/orifice.FlowDiameter.Val;
			// '0.##' drops trailing zeros, so 2.5 prints as 2.5 and 3 as 3; the diameter's unit
			// text follows.
			string ldUnit = string.Format("{0:0.##} {1}", ld, orifice.FlowDiameter.UnitDisplay);
			rowMap.Add("@LD", ldUnit);
			// Codes 0, 1 and 2 map to Normal, Isothermal and Throttle; any other code leaves
			// textDes empty, so the solver cell is blank.
			switch(orifice.PipingFlowSolver)
			{
				case 0 :  textDes = "Normal";
					break;
				case 1 : textDes = "Isothermal";
					break;
				case 2 : textDes = "Throttle";
					break;
			}
			rowMap.Add("@PipingFlowSolver", textDes);
			if(!orifice.ISODischargeCoefficient)
			{
				rowMap.Add("@ISODischargeCoefficient", "No");
			}
			else
			{
				rowMap.Add("@ISODischargeCoefficient", "Yes");
			}
			if(!orifice.ASMEDischargeCoefficient)
			{
				rowMap.Add("@ASMEDischargeCoefficient", "No");
			}
			else
			{
				rowMap.Add("@ASMEDischargeCoefficient", "Yes");
			}
			if(!orifice.FixedDischargeCoefficient)
			{
				rowMap.Add("@FixedDischargeCoefficient", "No");
			}
			else
			{
				rowMap.Add("@FixedDischargeCoefficient", "Yes");
			}
			// Default formatting, so unlike the other numbers this value has no fixed decimal
			// count.
			rowMap.Add("@FixedDischargeCoefficientVal", string.Format("{0}" ,orifice.FixedDischargeCoefficientVal));
			if(!orifice.CornerTappings)
			{
				rowMap.Add("@CornerTappings", "No");
			}
			else
			{
				rowMap.Add("@CornerTappings", "Yes");
			}
			if(!orifice.FlangeTappings)
			{
				rowMap.Add("@FlangeTappings", "No");
			}
			else
			{
				rowMap.Add("@FlangeTappings", "Yes");
			}
			if(!orifice.DAndD2Tappings)
			{
				rowMap.Add("@DAndD2Tappings", "No");
			}
			else
			{
				rowMap.Add("@DAndD2Tappings", "Yes");
			}
			secOInfo.WireDict(rowMap);
			return (flowDoc as IDocumentPaginatorSource).DocumentPaginator;
		}
		
		/// <summary>
		/// Called from GenerateReport; it needs flowDoc and orifice from the constructor and a
		/// first block that is a Table with a logoCell.
		/// </summary>
		public void FillHeader()
		{
			var header = flowDoc.Blocks.FirstBlock as Table;
			var rowMap = new Dictionary<string, string>();
			rowMap.Add("@Name", orifice.Name);
			header.WireDict(rowMap);
			var headerCell = header.GetElementByName<TableCell>("logoCell");
			ImageHelper.AddMainLogoToCell(headerCell);
		}
	}
}
