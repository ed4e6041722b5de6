/*
 * Reports a confined scenario. Its properties are bound by attributes and it fills a document
 * section. WireSection switches the shared unit system to "hazards" and fills scalar placeholders
 * with three-decimal values. It then builds the compound tables through the Section overload of
 * MakeReport. That overload clones a template row once per compound of the scenario's mixture. The
 * string overload collects the mixture's compounds into a MixtureInfo without touching any
 * document. Each public method sets the unit system again, because UnitManager.Instance and
 * UnitTool.UnitSystem are state shared with the rest of the program.
 */
using System.Collections.Generic;
using System.Windows.Documents;
using System.Windows.Markup;
using calnoVio.ioUnit;
using calnoVio.Report.Model;
using calnoVio.Report.Reports.Others;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model.Methods
{
	public class ConfinedObj : SimpleCalcObject
	{
		#region Constructor
		/// <summary>
		/// Keeps the constructor's name so WireSection can use it as the scenario prefix in
		/// database keys.
		/// </summary>
		private string strNameIn = "";
		public ConfinedObj(string name) : base(name)
		{
			strNameIn = name;
		}
		/// <summary>
		/// Assigned to both UnitManager.Instance and UnitTool before any conversion, so that every
		/// To... call below uses this system.
		/// </summary>
		private const string modelUnitSystem = "hazards";

		public override string theUnitSystem()
		{
			return (modelUnitSystem);
		}

		public override string Key
		{
			get
			{
				return "scenario.confined";
			}
		}

		public override string GetDocName()
		{
			return "CalcConfinedSection";
		}

		#endregion

		#region Properties

		[ScUnit("Vt", true, IsArray = true, Unit = UnitName.Vol)]
		public double TotalVol { get; set; }

		[ScUnit("To", false, Unit = UnitName.Temp)]
		public double InitialT { get; set; }

		[ScQuantity("Po", false, UnitType = 8)]
		public Quantity InitialP { get; set; }

		[ScUnit("Sfo", false, Unit = UnitName.Velocity)]
		public double InitialSpeed { get; set; }

		[ScUnit("SfTo", false, Unit = UnitName.Temp)]
		public double InitialSpeedT { get; set; }

		[ScUnit("SfPo", false, Unit = UnitName.Psig)]
		public double InitialSpeedP { get; set; }

		[ScVal("Sfa", false)]
		public double TempExpo { get; set; }

		[ScVal("Sfb", false)]
		public double PressureExpo { get; set; }

		[ScVal("Sft", false)]
		public double CellExpo { get; set; }

		[ScAttribute("Iv", false, true)]
		public string VentedMaterial{ get; set; }
		[ScVal("Fr", false)]
		public double Fraction { get; set; }

		[ScVal("Ew", false)]
		public double EnergyFraction { get; set; }

		[ScUnit("Av", false, Unit = UnitName.Area)]
		public double VentArea1 { get; set; }

		[ScUnit("Av2", false, Unit = UnitName.Area)]
		public double VentArea2 { get; set; }

		[ScUnit("Av3", false, Unit = UnitName.Area)]
		public double VentArea3 { get; set; }

		[ScUnit("Pset", false, Unit = UnitName.Psig)]
		public double VentP1 { get; set; }

		[ScUnit("Pset2", false, Unit = UnitName.Psig)]
		public double VentP2 { get; set; }

		[ScUnit("Pset3", false, Unit = UnitName.Psig)]
		public double VentP3 { get; set; }

		[ScVal("Cd", false)]
		public double Cd1 { get; set; }

		[ScVal("Cd2", false)]
		public double Cd2 { get; set; }

		[ScVal("Cd3", false)]
		public double Cd3 { get; set; }

		[ScVal("Pr", true, IsArray = true, IsMax = true)]
		public double PressureRatio { get; set; }

		/// <summary>
		/// Scales the pressure ratio by the SI initial pressure, so a ratio of 8 with InitialP at
		/// 101325 gives 810600. A NaN in either value gives NaN.
		/// </summary>
		[ScFormat(NanMethod.NA)]
		public double MaxP
		{
			get { return (PressureRatio * InitialP.SiVal); }
		}

		[ScVal("dP", true, IsArray = true, IsMax = true)]
		public double MaxDp { get; set; }

		[ScVal("Kg", true, IsArray = true, IsMax = true)]
		public double MaxKg { get; set; }

		[ScUnit("Sf", true, IsArray = true, IsMax = true, Unit = UnitName.Velocity)]
		public double MaxSpeed { get; set; }

		[ScUnit("Tf", true, IsArray = true, IsMax = true, Unit = UnitName.Temp)]
		public double MaxFrameT { get; set; }

		[ScUnit("Tu", true, IsArray = true, IsMax = true, Unit = UnitName.Temp)]
		public double MaxUnburntT { get; set; }

		[ScUnit("Tb", true, IsArray = true, IsMax = true, Unit = UnitName.Temp)]
		public double MaxProductT { get; set; }

		#endregion

		#region Public Method

		public override void WireSection(Section section)
		{
			UnitManager.Instance.UnitSystem = modelUnitSystem;
			UnitTool.UnitSystem = modelUnitSystem;

			Dictionary<string, string> dict = new Dictionary<string, string>();
			// "#,0.000" groups thousands and keeps three decimals, so 1234.5678 becomes
			// "1,234.568".
			dict.Add("@TotalVol", UnitTool.ToVol(this.TotalVol).ToString("#,0.000"));
			dict.Add("@InitialT", UnitTool.ToTemp(this.InitialT).ToString("#,0.000"));
			dict.Add("@InitialP", UnitTool.ToP(this.InitialP.SiVal).ToString("#,0.000"));
			dict.Add("@InitialSpeed", UnitTool.ToVelocity(this.InitialSpeed).ToString("#,0.000"));
			dict.Add("@InitialSpeedT", UnitTool.ToTemp(this.InitialSpeedT).ToString("#,0.000"));
			dict.Add("@InitialSpeedP", UnitTool.ToP(this.InitialSpeedP).ToString("#,0.000"));
			// The exponents, fractions and discharge coefficients are dimensionless and are
			// formatted without unit conversion.
			dict.Add("@TempExpo", this.TempExpo.ToString("#,0.000"));
			dict.Add("@PressureExpo", this.PressureExpo.ToString("#,0.000"));
			dict.Add("@CellExpo", this.CellExpo.ToString("#,0.000"));
			dict.Add("@VentedMaterial", this.VentedMaterial.ToString());
			dict.Add("@Fraction", this.Fraction.ToString("#,0.000"));
			dict.Add("@EnergyFraction", this.EnergyFraction.ToString("#,0.000"));
			dict.Add("@VentArea1", UnitTool.ToArea(this.VentArea1).ToString("#,0.000"));
			dict.Add("@VentArea2", UnitTool.ToArea(this.VentArea2).ToString("#,0.000"));
			dict.Add("@VentArea3", UnitTool.ToArea(this.VentArea3).ToString("#,0.000"));
			dict.Add("@VentP1", UnitTool.ToP(this.VentP1).ToString("#,0.000"));
			dict.Add("@VentP2", UnitTool.ToP(this.VentP2).ToString("#,0.000"));
			dict.Add("@VentP3", UnitTool.ToP(this.VentP3).ToString("#,0.000"));
			dict.Add("@Cd1", this.Cd1.ToString("#,0.000"));
			dict.Add("@Cd2", this.Cd2.ToString("#,0.000"));
			dict.Add("@Cd3", this.Cd3.ToString("#,0.000"));
			// MaxP is already in SI, so it goes through the same pressure conversion as the
			// inputs.
			dict.Add("@MaxP", UnitTool.ToP(this.MaxP).ToString("#,0.000"));
			// MaxDp and MaxKg are formatted as stored, with no unit conversion.
			dict.Add("@MaxDp", this.MaxDp.ToString("#,0.000"));
			dict.Add("@MaxKg", this.MaxKg.ToString("#,0.000"));
			dict.Add("@MaxSpeed", UnitTool.ToVelocity(this.MaxSpeed).ToString("#,0.000"));
			dict.Add("@MaxFrameT", UnitTool.ToTemp(this.MaxFrameT).ToString("#,0.000"));
			dict.Add("@MaxUnburntT", UnitTool.ToTemp(this.MaxUnburntT).ToString("#,0.000"));
			dict.Add("@MaxProductT", UnitTool.ToTemp(this.MaxProductT).ToString("#,0.000"));
			// These placeholders are filled with empty text, so the template shows nothing in
			// those places.
			dict.Add("@Mass", "");
			dict.Add("@MassOut", "");
			// The display string for unit type 6 gets "mol" appended and is used as the @kgmol
			// label.
			string tempMol = string.Format("{0}mol", UnitTool.GetCurrentUnitDisplay(6));
			dict.Add("@kgmol", tempMol);

			// Scalar placeholders are wired before the tables are built. The row dictionaries
			// below are applied only to their own rows.
			section.WireDict(dict);
			MakeReport(strNameIn, "");	
			
			MakeReport(strNameIn, section);

		}

		/// <summary>
		/// The section must contain TableRowGroups named "trg_input" and "trg_output", each with at
		/// least one row to act as the template. Each group's first row is saved as XAML and the
		/// group is emptied. One parsed copy per compound is then wired and added. The returned
		/// MixtureInfo carries only the scenario and mixture names.
		/// </summary>
		public MixtureInfo MakeReport(string scName, Section section)
		{
			UnitManager.Instance.UnitSystem = modelUnitSystem;
			UnitTool.UnitSystem = modelUnitSystem;

			TableRowGroup trgInput = section.FindName("trg_input") as TableRowGroup;
			TableRowGroup trgVaporOut = section.FindName("trg_output") as TableRowGroup;

			// The template is captured before Clear, which removes it. Every row added later is a
			// fresh parse of this string.
			string strRow1XamlInput = XamlWriter.Save(trgInput.Rows[0]);
			trgInput.Rows.Clear();

			MixtureInfo MI = new MixtureInfo();
			CompoundInfo CI = new CompoundInfo();

			//Getting scenario name 

			string strMixtureName = calnoVio.ScObj.SuperHelper.Db.GetDesc(string.Format("{0}.scenario.i.Mixture", scName), "");

			// The scenario's input mole fractions and initial and final mole counts are indexed by
			// compound position. Each list needs at least resultsCount entries.
			List<double> lstMoleFrac = calnoVio.ScObj.SuperHelper.Db.GetList(string.Format("{0}.scenario.confined.i.mole", scName));

			List<double> lstNumMolesIn = calnoVio.ScObj.SuperHelper.Db.GetList(string.Format("{0}.scenario.confined.o.imoles", scName));
			List<double> lstNumMolesOut = calnoVio.ScObj.SuperHelper.Db.GetList(string.Format("{0}.scenario.confined.o.fmoles", scName));

			MI.strlstScenario.Add(scName);
			MI.strMixtureName = strMixtureName;

			// The compound count comes from the mixture, not the scenario. A count of zero or less
			// skips both loops and leaves the emptied groups with no rows.
			int resultsCount = (int)calnoVio.ScObj.SuperHelper.Db.GetVal(string.Format("{0}.chem.i.n", strMixtureName), double.NaN); // Chemicals in input section
			for (int i = 0; i < resultsCount; i++)
			{
				Dictionary<string, string> dictRow1;
				dictRow1 = new Dictionary<string, string>();
				CI = new CompoundInfo();
				CI.strCompoundName = calnoVio.ScObj.SuperHelper.Db.GetDesc(string.Format("{0}.chem.o.name.{1}", strMixtureName, i), "");
				dictRow1.Add("@VaporCompound", CI.strCompoundName);
				CI.id = ReactionHelper.BankData.GetDataBankID(CI.strCompoundName);
				// The data bank lookup fills MW, normal boiling point, UFL and LFL through ref
				// parameters. Only MW is shown in this table.
				MixtureCompoundHelper.GetDataBankEntry(CI.id, ref CI.dblCompoundMW, ref CI.dblCompoundNBP, ref CI.dblCompoundUFL, ref CI.dblCompoundLFL);
				dictRow1.Add("@MW", CI.dblCompoundMW.ToString("#,0.0000"));
				dictRow1.Add("@MoleFrac", lstMoleFrac[i].ToString("#,0.0000"));
				// The initial mole count is passed through ToMass so that it follows the active
				// unit system.
				dictRow1.Add("@NumMoles", UnitTool.ToMass(lstNumMolesIn[i]).ToString("#,0.0000"));
				//Create a New ROW
				TableRow tr1 = XamlReader.Parse(strRow1XamlInput) as TableRow;
				tr1.WireDict(dictRow1);
				trgInput.Rows.Add(tr1);
			}

			// The output template is captured and cleared in the same way as the input one. It is
			// taken only after the input rows are done.
			string strRow1XamlOut = XamlWriter.Save(trgVaporOut.Rows[0]);
			trgVaporOut.Rows.Clear();

			// The final mole counts are summed as the denominator for the output fractions. For
			// example, 2 and 6 give a total of 8, so the fractions are 0.2500 and 0.7500. A total
			// of zero makes each fraction NaN or infinite.
			double dblTotalMolesOut = 0;
			for (int j = 0; j < resultsCount; j++)
				dblTotalMolesOut += lstNumMolesOut[j];

			for (int i = 0; i < resultsCount; i++)
			{
				Dictionary<string, string> dictRow1;
				dictRow1 = new Dictionary<string, string>();
				CI = new CompoundInfo();
				CI.strCompoundName = calnoVio.ScObj.SuperHelper.Db.GetDesc(string.Format("{0}.chem.o.name.{1}", strMixtureName, i), "");
				dictRow1.Add("@VaporCompoundOut", CI.strCompoundName);
				CI.id = ReactionHelper.BankData.GetDataBankID(CI.strCompoundName);
				MixtureCompoundHelper.GetDataBankEntry(CI.id, ref CI.dblCompoundMW, ref CI.dblCompoundNBP, ref CI.dblCompoundUFL, ref CI.dblCompoundLFL);
				dictRow1.Add("@MWOut", CI.dblCompoundMW.ToString("#,0.0000"));
				// Output mole fractions are derived from the final mole counts, using "fmoles"
				// here and "imoles" above.
				dictRow1.Add("@MoleFracOut", (lstNumMolesOut[i] / dblTotalMolesOut).ToString("#,0.0000"));
				dictRow1.Add("@NumMolesOut", UnitTool.ToMass(lstNumMolesOut[i]).ToString("#,0.0000"));
				//Create a New ROW
				TableRow tr1 = XamlReader.Parse(strRow1XamlOut) as TableRow;
				tr1.WireDict(dictRow1);
				trgVaporOut.Rows.Add(tr1);
			}

			return MI;
		}

		/// <summary>
		/// Builds a MixtureInfo without a document. Each compound of the scenario's mixture is
		/// added with its formula, name, data bank properties and mixture-level mass and mole
		/// fractions. strReact is stored as the reaction text.
		/// </summary>
		public MixtureInfo MakeReport(string scName, string strReact = "")
		{
			UnitManager.Instance.UnitSystem = modelUnitSystem;
			UnitTool.UnitSystem = modelUnitSystem;

			MixtureInfo MI = new MixtureInfo();
			CompoundInfo CI = new CompoundInfo();
			//Getting scenario name 
			string strMixtureName = calnoVio.ScObj.SuperHelper.Db.GetDesc(string.Format("{0}.scenario.i.Mixture", scName), "");

			MI.strChemRXN = strReact;
			MI.strlstScenario.Add(scName);
			MI.strMixtureName = strMixtureName;

			int resultsCount = (int)calnoVio.ScObj.SuperHelper.Db.GetVal(string.Format("{0}.chem.i.n", strMixtureName), double.NaN); // Chemicals in input section
			// These fractions come from the mixture's own "chem.i" lists, not from the scenario's
			// "confined.i.mole" list that the Section overload uses.
			List<double> lstMassFrac = calnoVio.ScObj.SuperHelper.Db.GetList(string.Format("{0}.chem.i.mass", strMixtureName));
			List<double> lstMoleFrac = calnoVio.ScObj.SuperHelper.Db.GetList(string.Format("{0}.chem.i.mole", strMixtureName));

			for (int i = 0; i < resultsCount; i++)
			{
				// A new CompoundInfo is made in each pass, so every list entry is a separate
				// object.
				CI = new CompoundInfo();
				CI.strCompoundFormula = calnoVio.ScObj.SuperHelper.Db.GetDesc(string.Format("{0}.chem.o.form.{1}", strMixtureName, i), "");
				CI.strCompoundName = calnoVio.ScObj.SuperHelper.Db.GetDesc(string.Format("{0}.chem.o.name.{1}", strMixtureName, i), "");
				CI.id = ReactionHelper.BankData.GetDataBankID(CI.strCompoundName);
				MixtureCompoundHelper.GetDataBankEntry(CI.id, ref CI.dblCompoundMW, ref CI.dblCompoundNBP, ref CI.dblCompoundUFL, ref CI.dblCompoundLFL);
				CI.dblCompoundMass = lstMassFrac[i];
				CI.dblCompoundMole = lstMoleFrac[i];
				MI.lstCompoundInfo.Add(CI);
			}
			return MI;
		}
		/// <summary>
		/// This object adds no page values.
		/// </summary>
		public override void GetPageValues(Dictionary<string, string> dict)
		{
		}
		#endregion

		#region Hidden Members

		#endregion
	}
}
