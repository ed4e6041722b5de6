/*
 * Builds a printable control valve summary from a WPF flow document template. The constructor
 * loads the template and keeps the piping's control valve. GenerateReport switches the global unit
 * settings to the flow system, then fills the header table. It then maps placeholder tokens to
 * formatted valve values, wires them into the info section and returns a paginator over the filled
 * document.
 */
using calnoVio.Report.Model;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ReportCommon;
using System.Collections.Generic;
using System.Windows.Documents;

using IProject = calnoVio.Report.Model.IProject;
using UnitTool = calnoVio.ScObj.UnitTool;

namespace calnoVio.Report.Reports.ReliefDevices
{
	class CVLHelper : ReadonlyObject
	{
		/// <summary>
		/// Unit system name written into both global unit settings before any value is formatted;
		/// theUnitSystem returns the same text.
		/// </summary>
		private const string modelUnitSystem = "flow";
		private FlowDocument flowDoc;
		private IProject project;
		private Piping piping;
		private CVL cv;
		public string theUnitSystem() { return modelUnitSystem; }

		public override string Key => "";   

		public CVLHelper(string name, Piping piping) : base(name, false)
		{         
			// cv is read from piping.CVL once here; GenerateReport uses cv only for @Name and
			// reads every other value through piping.CVL.
			this.cv = piping.CVL;                                           
			// The template must hold a Table as its first block and a Section named sec_cvInfo,
			// because FillHeader and GenerateReport find them by that position and name.
			flowDoc = XamlHelper.Load("Others.ControlValveDeviceSummary");
			project = ProjectHelper.Project;
			this.piping = piping;
		}
		
		public DocumentPaginator GenerateReport()
		{
			// Both static settings are changed and not restored, so later code also runs under the
			// flow system; they are set before FillHeader and before any value is formatted.
			ioUnit.UnitManager.Instance.UnitSystem = modelUnitSystem;
			UnitTool.UnitSystem = modelUnitSystem;
			FillHeader();

			var table = flowDoc.Blocks.FirstBlock;          
			// Keys are the template's placeholder tokens; Dictionary.Add throws on a repeated key,
			// so each token can be added only once.
			Dictionary<string, string> rowMap = new Dictionary<string, string>();
			var secCVInfo = flowDoc.GetElementByName<Section>("sec_cvInfo");
			rowMap.Add("@Name", cv.Name);
			rowMap.Add("@AssociatedEquipment", piping.CVL.AssociatedEquipment);
			rowMap.Add("@GeneralDescription", piping.CVL.GeneralDescription);
			rowMap.Add("@ControlValveNumericID", piping.CVL.ControlValveNumericID);
			rowMap.Add("@Manufacturer", piping.CVL.Manufacturer);
			rowMap.Add("@ModelNumber", piping.CVL.ModelNumber);
			rowMap.Add("@SerialNumber", piping.CVL.SerialNumber);
			rowMap.Add("@MaterialOfConstruction", piping.CVL.MaterialOfConstruction);
			rowMap.Add("@FlowService", piping.CVL.FlowService);
			rowMap.Add("@FlowDirection", piping.CVL.FlowDirection);
			rowMap.Add("@FailPosition", piping.CVL.FailPosition);
			rowMap.Add("@ActuatorType", piping.CVL.ActuatorType);
			rowMap.Add("@BodyType", piping.CVL.BodyType);
			rowMap.Add("@BonnetType", piping.CVL.BonnetType);
			rowMap.Add("@PackingType", piping.CVL.PackingType);
			rowMap.Add("@PackingMaterial", piping.CVL.PackingMaterial);
			rowMap.Add("@TrimType", piping.CVL.TrimType);
			rowMap.Add("@TrimCharactaristic", piping.CVL.TrimCharactaristic);
			// Boolean valve settings are shown as Yes or No rather than True or False.
			if(!piping.CVL.ValveMechanicalStop)
			{
				rowMap.Add("@ValveMechanicalStop", "No");
			}
			else
			{
				rowMap.Add("@ValveMechanicalStop", "Yes");
			}
			if(!piping.CVL.ValveRotaryDevice)
			{
				rowMap.Add("@ValveRotaryDevice", "No");
			}
			else
			{
				rowMap.Add("@ValveRotaryDevice", "Yes");
			}
			if(!piping.CVL.TrimBalanced)
			{
				rowMap.Add("@TrimBalanced", "No");
			}
			else
			{
				rowMap.Add("@TrimBalanced", "Yes");
			}
			// Travel limits use default ToString, so they have no fixed number of decimals.
			rowMap.Add("@MinPercentTravel", piping.CVL.MinPercentTravel.ToString());
			rowMap.Add("@MaxPercentTravel", piping.CVL.MaxPercentTravel.ToString());
			rowMap.Add("@InletConnectionNominalPipeSize", piping.CVL.Npsi);
			rowMap.Add("@InletConnectionPipingSchedule", piping.CVL.Schdi);
			// Fixed formats follow the current culture: '#,0.0000' turns 1234.5 into 1,234.5000
			// with a group separator, and 0.5 into 0.5000.
			rowMap.Add("@InletFlangePressure", piping.CVL.InletFlangePressure.Val.ToString("#,0.0000"));
			rowMap.Add("@OutletConnectionNominalPipeSize", piping.CVL.Npso);
			rowMap.Add("@OutletConnectionPipingSchedule", piping.CVL.Schdo);
			rowMap.Add("@OutletFlangePressure", piping.CVL.OutletFlangePressure.Val.ToString("#,0.0000"));
			rowMap.Add("@FlowAreaInitialPosition", piping.CVL.FlowAreaInitialPosition.Val.ToString("#,0.00000"));
			rowMap.Add("@CVInitialPosition", piping.CVL.CVInitialPosition.ToString("#,0.000"));
			rowMap.Add("@CGFullyOpen", piping.CVL.CGFullyOpen.ToString("#,0.000"));
			rowMap.Add("@PortFlowArea", piping.CVL.PortFlowArea.Val.ToString("#,0.00000"));
			rowMap.Add("@CV", piping.CVL.Cv100.ToString("#,0.000"));
			rowMap.Add("@XT", piping.CVL.XT.ToString("#,0.000"));
			rowMap.Add("@FL", piping.CVL.FL.ToString("#,0.000"));
			rowMap.Add("@FD", piping.CVL.FD.ToString("#,0.000"));
			rowMap.Add("@ValveInitialPosition", piping.CVL.ValveInitialPosition.ToString("#,0.000"));
			// 'e4' gives scientific notation with four decimals and a three-digit exponent, e.g.
			// 12345.678 becomes 1.2346e+004.
			rowMap.Add("@CoefficientLiquidFlow", piping.CVL.CoefficientLiquidFlow.Val.ToString("e4"));
			rowMap.Add("@CoefficientVaporTwoPhaseFlow", piping.CVL.CoefficientVaporTwoPhaseFlow.Val.ToString("e4"));
			rowMap.Add("@Angle", piping.CVL.Angle.ToString("#,0.000"));
			rowMap.Add("@Length", piping.CVL.Length.Val.ToString("#,0.000"));
			rowMap.Add("@TwoPhaseMultiplier", piping.CVL.TwoPhaseMultiplier.ToString("#,0.000"));
			rowMap.Add("@TwoPhaseExponent", piping.CVL.TwoPhaseExponent.ToString("#,0.000"));
			rowMap.Add("@AdditionalCalVelocity", piping.CVL.AdditionalCalVelocity.ToString("#,0.000"));
			rowMap.Add("@SurfaceRoughness", piping.CVL.Roughness.Val.ToString("#,0.000"));
			if(!piping.CVL.KBasedPipeSolver)
			{
				rowMap.Add("@KBasedPipeSolver", "No");
			}
			else
			{
				rowMap.Add("@KBasedPipeSolver", "Yes");
			}

			rowMap.Add("@InPipeConnectionsOD", piping.CVL.InPipeConnectionsOD.Val.ToString("#,0.000000"));
			rowMap.Add("@InPipeConnectionsID", piping.CVL.InPipeConnectionsID.Val.ToString("#,0.000000"));
			rowMap.Add("@InPipeConnectionsWallThickness", piping.CVL.InPipeConnectionsWallThickness.Val.ToString("#,0.000000"));
			rowMap.Add("@InPipeConnectionsFlowArea", piping.CVL.InPipeConnectionsFlowArea.Val.ToString("#,0.000000"));
			rowMap.Add("@OutPipeConnectionsOD", piping.CVL.OutPipeConnectionsOD.Val.ToString("#,0.0000000"));
			rowMap.Add("@OutPipeConnectionsID", piping.CVL.OutPipeConnectionsID.Val.ToString("#,0.0000000"));
			rowMap.Add("@OutPipeConnectionsWallThickness", piping.CVL.OutPipeConnectionsWallThickness.Val.ToString("#,0.000000"));
			rowMap.Add("@OutPipeConnectionsFlowArea", piping.CVL.OutPipeConnectionsFlowArea.Val.ToString("#,0.000000"));

			// Only the info section is wired here; the header got its own map in FillHeader, so
			// both maps can use the same token such as @Name.
			secCVInfo.WireDict(rowMap);

			// FlowDocument implements IDocumentPaginatorSource, so the cast yields the paginator
			// that lays out this filled document.
			return (flowDoc as IDocumentPaginatorSource).DocumentPaginator;
		}

		private void FillHeader()
		{
			// Relies on the template's first block being the header Table that holds the name
			// tokens and a cell named logoCell for the main logo.
			var header = flowDoc.Blocks.FirstBlock as Table;
			var rowMap = new Dictionary<string, string>();
			rowMap.Add("@Name", piping.CVL.Name);
			rowMap.Add("@Location", piping.CVL.AssociatedEquipment);
			rowMap.Add("@PidNo", piping.CVL.AssociatedEquipment);
			header.WireDict(rowMap);
			var headerCell = header.GetElementByName<TableCell>("logoCell");
			ImageHelper.AddMainLogoToCell(headerCell);
		}

	}
}
