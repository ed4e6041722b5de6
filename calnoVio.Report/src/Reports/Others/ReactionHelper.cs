/*
 * Builds a paginated report of one reaction set from a XAML flow-document template and data kept
 * in the shared database. The constructor loads the template and keeps the reaction model.
 * CreateReport wires the model to the first block. It then uses named template rows as prototypes:
 * each is saved as a XAML string, removed, and parsed again once per reaction so its @
 * placeholders can be filled. Multiplier text comes from GetMultiplier, which calls
 * GetMultiplierExpression and GetMultExpression over the fmult or rmult arrays. When the template
 * has a third block, GetHeatProperties runs an external heats model and the block is copied once
 * per reaction; strUsedChems collects each distinct chemical name printed along the way.
 */
using calnoVio.DBObj;
using calnoVio.Databanks;
using calnoVio.ioUnit;
using calnoVio.Report.Model;
using calnoVio.Report.Reports.CoverSheets;
using calnoVio.ScObj;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Documents;
using System.Windows.Controls;
using calnoVio.Base;

namespace calnoVio.Report.Reports.Others
{
	/// <summary>
	/// CreateReport edits flowDoc in place. Template rows and the heat block are removed and
	/// replaced by filled copies, so the document of an instance reflects the run made on it.
	/// </summary>
	public class ReactionHelper
	{
		#region private properties and functions

		/// <summary>
		/// The unit system name that CreateReport applies to both global unit holders before any
		/// value is formatted.
		/// </summary>
		private const string modelUnitSystem = "props";
		private FlowDocument flowDoc;
		/// <summary>
		/// The reaction model supplies the counts and the per-reaction arrays used by CreateReport.
		/// Its Name is the prefix of every database key read here, e.g. "&lt;Name&gt;.react.i.id".
		/// </summary>
		private Model.Reaction data;

		/// <summary>
		/// strUsedChems
		/// </summary>
		public List<string> strUsedChems = new List<string>();
		#endregion

		#region public properties and functions
		/// <summary>
		/// ReactionHelper
		/// </summary>
		/// <param name="toxicCriteria"></param>
		public ReactionHelper(calnoVio.Report.Model.Reaction toxicCriteria)
		{
			// The template is expected to hold a first block for the model, a second block with
			// the named row groups used below, and an optional third block with the heat table.
			flowDoc = Tools.XamlHelper.Load("Others.Reaction");
			data = toxicCriteria;
		}

		/// <summary>
		/// CreateReport
		/// </summary>
		/// <returns></returns>
		public PageWrapper CreateReport()
		{
			// Both settings are global and are not restored afterwards, so code that runs later
			// also sees this unit system.
			UnitManager.Instance.UnitSystem = modelUnitSystem;
			UnitTool.UnitSystem = modelUnitSystem;

			var firstBlock = flowDoc.Blocks.FirstBlock;

			//hook the data to the flow document
			Tools.ObjectHelper.WireObject(firstBlock, data);
			TableRowGroup trg;
			TableRow trForwardspacer;
			TableRow trReversespacer = null;
			TableRow trDrawSpacer = null;
			string strFormula, strForwardspacer, strReversespacer, strSpacer;
			string strChem = string.Empty;
			string strMultText = string.Empty;

			//Add the title part to the flow documment
			var secondBlock = firstBlock.NextBlock;
			trg = secondBlock.FindName("trg_formula_title") as TableRowGroup;
			// For example, with 3 reactions and 5 compounds the title reads "3 reaction(s) with 5
			// compounds".
			string strMsg = string.Format("{0} reaction(s) with {1} compounds", data.NumberOfReactions, data.ReactionC);
			var dict1 = new Dictionary<string, string>
			{
				{"@TitleMsg", strMsg}
			};
			// A failure while filling the title is caught and ignored, and the report goes on
			// without it.
			try
			{
				Tools.ObjectHelper.WireDict(trg, dict1);
			}
			catch
			{
			}
			trg = secondBlock.FindName("trg_formula") as TableRowGroup;

			#region Parse and remove the formula row, parse and remove the spacer row

			// A WPF element can have only one parent, so the first row is saved as a XAML string
			// and parsed again for each reaction rather than added repeatedly.
			trForwardspacer = trg.Rows[0];
			strFormula = XamlWriter.Save(trForwardspacer);
			// Clearing the prototypes leaves only the filled copies in the finished document.
			trg.Rows.Clear();
			// The forward, reverse and separator prototypes are handled the same way. Their own
			// groups are emptied, and every filled copy is added to trg_formula instead.
			TableRowGroup trgFF = secondBlock.FindName("trg_formula_forward") as TableRowGroup;
			trForwardspacer = Tools.XamlHelper.GetElementByName<TableRow>(trgFF, "tr_formula_forward");
			strForwardspacer = XamlWriter.Save(trForwardspacer);
			trgFF.Rows.Clear();

			TableRowGroup trgFR = secondBlock.FindName("trg_formula_reverse") as TableRowGroup;
			trReversespacer = Tools.XamlHelper.GetElementByName<TableRow>(trgFR, "tr_formula_reverse");
			strReversespacer = XamlWriter.Save(trReversespacer);
			trgFR.Rows.Clear();


			TableRowGroup trgDS = secondBlock.FindName("trg_draw_sep") as TableRowGroup;
			trDrawSpacer = Tools.XamlHelper.GetElementByName<TableRow>(trgDS, "tr_draw_sep");
			strSpacer = XamlWriter.Save(trDrawSpacer);
			trgDS.Rows.Clear();
			#endregion Parse and remove the formula row, parse and remove the spacer row

			#region parse out strings for stochiometric coeffecients and mult types for each reaction.
			// The four arrays are indexed [compound, reaction]. For reactants and for products
			// alike, the first array of the pair prints as the coefficient and the second as the
			// exponent.
			var dReactionR = SuperHelper.Db.GetArray2((data.Name + ".react.i.nur"));
			var dReactionO = SuperHelper.Db.GetArray2((data.Name + ".react.i.or"));
			var dProductR = SuperHelper.Db.GetArray2((data.Name + ".react.i.nup"));
			var dProductO = SuperHelper.Db.GetArray2((data.Name + ".react.i.op"));

			List<double> lstdblReactNumbers = new List<double>(); // List of reaction numbers

			List<string> lstChemNames = new List<string>();

			//get set of reaction numbers for the chemical set
			lstdblReactNumbers = SuperHelper.Db.GetList((data.Name + ".react.i.id"));
			lstChemNames = GetReactionNames(lstdblReactNumbers);



			#region For each reaction in the reaction set, development the equation, and forward and reverse multipliers

			// Rows for each reaction are added in this order: the formula, then the forward
			// multiplier if any, then the reverse multiplier if any, then a separator.
			for (int RxnIndex = 0; RxnIndex < data.NumberOfReactions; RxnIndex++)
			{
				var strReplace = new Dictionary<string, string>();
				strReplace.Add("@Num", (RxnIndex + 1).ToString() + ".");

				//Add reaction rows to the spacer row
				StringBuilder strB = new StringBuilder();

				for (int i = 0; i < data.ReactionC; i++)
				{
					// A compound is listed when its coefficient is positive or its exponent is
					// nonzero. For example, coefficient 2 and exponent 1 for compound A print as "
					// +2 [A]^1".
					if (dReactionR[i, RxnIndex] > 0 || dReactionO[i, RxnIndex] != 0)
					{
						strChem = lstChemNames[i];
						if (!strUsedChems.Contains(strChem))
						{
							strUsedChems.Add(strChem);
						}
						strB.AppendFormat(" +{0:G7} [{1}]^{2:G7}", dReactionR[i, RxnIndex], strChem, dReactionO[i, RxnIndex]);
					}
				}

				//Add the process descriptors
				//GAS or Liquid Phase
				if (data.ReactionRev[RxnIndex] == 0)
				{
					// ReactionRev equal to 0 gives a one-way arrow. Within each branch, ReactionEt
					// equal to 0 prints LIQUID and any other value prints GAS.
					if (data.ReactionEt[RxnIndex] == 0)
					{
						strB.Append(" --LIQUID--> "); // liquid phase, forward only
					}
					else
					{
						strB.Append(" --GAS----->"); // gas phase, forward only
					}
				}
				else
				{
					if (data.ReactionEt[RxnIndex] == 0)
					{
						strB.Append("<--LIQUID--> "); // liquid phase, reversible
					}
					else
					{
						strB.Append("<--GAS----->"); // gas phase, reversible
					}
				}

				for (int i = 0; i < data.ReactionC; i++)
				{
					// Products follow the same rule as reactants and are written after the arrow.
					if (dProductR[i, RxnIndex] > 0 || dProductO[i, RxnIndex] != 0)
					{
						string strChname = lstChemNames[i];
						if (!strUsedChems.Contains(strChname))
						{
							strUsedChems.Add(strChname);
						}
						strB.AppendFormat(" +{0:G7} [{1}]^{2:G7}", dProductR[i, RxnIndex], strChname, dProductO[i, RxnIndex]);
					}
				}
				strReplace.Add("@Function", strB.ToString());

				//calculate K for the correlation and the K values for the correlation
				var strK = String.Format("k = {0:G7} [T^{1:G7}] [P^{2:G7}] exp [ {3:G7}/T + {4:G7}/T^(1/3) + {5:G7}/T^(2/3) ]",
				 data.ReactionAa[RxnIndex], data.ReactionEd[RxnIndex], data.ReactionEp[RxnIndex], (-data.ReactionEa[RxnIndex]),
				  data.ReactionEb[RxnIndex], data.ReactionEc[RxnIndex]);
				// The maximum rate is taken from ReactionElim with the general "G" format.
				var strMaxRate = string.Format("Maximum Rate <= {0:G} kmol/s", data.ReactionElim[RxnIndex]);
				// The k text negates ReactionEa. For example, Aa = 1e10, Ea = 5000 and the other
				// terms 0 give "k = 1E+10 [T^0] [P^0] exp [ -5000/T + 0/T^(1/3) + 0/T^(2/3) ]".
				strReplace.Add("@K", strK);
				strReplace.Add("@MaxRate", strMaxRate);



				//replace the placeholders with actual values
				TableRow trFormula = XamlReader.Parse(strFormula) as TableRow;
				// WireDict fills the placeholders of the freshly parsed copy before it joins the
				// table.
				Tools.ObjectHelper.WireDict(trFormula, strReplace);
				//Add the row to the table group
				trg.Rows.Add(trFormula);
				TableRow trForward;
				TableRow trReverse;


				//Add the forward multiplier spacer row

				strReplace = new Dictionary<string, string>();
				// GetMultiplier adds @MultTextFwd and @MultFwd only when the fmult row for this
				// reaction has a nonzero type code; otherwise the dictionary stays empty.
				strReplace = GetMultiplier(strReplace, RxnIndex, strChem, true);
				//replace the placeholders with actual values
				trForward = XamlReader.Parse(strForwardspacer) as TableRow;
				Tools.ObjectHelper.WireDict(trForward, strReplace);
				// When the key is absent, TryGetValue sets strMultText to null, so the forward row
				// is left out.
				strReplace.TryGetValue("@MultTextFwd", out strMultText); //only uysed for the title and checking for nulls
				//Add the row to the table group
				if (!string.IsNullOrWhiteSpace(strMultText))
				{ trg.Rows.Add(trForward); }

				//wire the object to the multiplier rows in the table group
				strReplace = new Dictionary<string, string>();
				// The reverse row follows the same path, using the rmult array and the
				// @MultTextRev key.
				strReplace = GetMultiplier(strReplace, RxnIndex, strChem, false);
				trReverse = XamlReader.Parse(strReversespacer) as TableRow;
				Tools.ObjectHelper.WireDict(trReverse, strReplace);
				strReplace.TryGetValue("@MultTextRev", out strMultText); //only uysed for the title and checking for nulls
				if (!string.IsNullOrWhiteSpace(strMultText))
				{ trg.Rows.Add(trReverse); }
				secondBlock.FindName("trg_draw_sep");
				string strReaction = string.Empty;
				strReplace = new Dictionary<string, string>
				{
					{"@DrawSep", strReaction }
				};
				try
				{
					trDrawSpacer = XamlReader.Parse(strSpacer) as TableRow;
					Tools.ObjectHelper.WireDict(trDrawSpacer, strReplace);
				}
				catch
				{ }
				// The separator row closes the group of rows for each reaction.
				trg.Rows.Add(trDrawSpacer);
			}
			#endregion For each reaction in the reaction set, development the equation, and forward and reverse multipliers

			#endregion parse out strings for stochiometric coeffecients and mult types for each reaction.
			#region Third block (Heats of reaction)
			var thirdBlock = secondBlock.NextBlock;
			// The heats section runs only when the template has a block after the second one.
			if (thirdBlock != null)
			{
				// GetHeatProperties runs the external model. Any error text it reports aborts the
				// whole report with an ApplicationException.
				string strError = GetHeatProperties(data.Name);
				if (strError != null)
				{
					throw new System.ApplicationException("From ReactionHelper: " + strError);
				}
				// These arrays are read after the database reload inside GetHeatProperties, and
				// each is indexed [0, reaction].
				double[,] ReactionHr = SuperHelper.Db.GetArray2("reactionHeats.ReactionHr");
				double[,] ReactionUr = SuperHelper.Db.GetArray2("reactionHeats.ReactionUr");
				double[,] ReactionSr = SuperHelper.Db.GetArray2("reactionHeats.ReactionSr");
				double[,] ReactionMr = SuperHelper.Db.GetArray2("reactionHeats.ReactionMr");

				double[,] ReactionHp = SuperHelper.Db.GetArray2("reactionHeats.ReactionHp");
				double[,] ReactionUp = SuperHelper.Db.GetArray2("reactionHeats.ReactionUp");
				double[,] ReactionSp = SuperHelper.Db.GetArray2("reactionHeats.ReactionSp");
				double[,] ReactionMp = SuperHelper.Db.GetArray2("reactionHeats.ReactionMp");

				double[,] ReactiondH = SuperHelper.Db.GetArray2("reactionHeats.ReactiondH");
				double[,] ReactiondS = SuperHelper.Db.GetArray2("reactionHeats.ReactiondS");
				double[,] ReactiondU = SuperHelper.Db.GetArray2("reactionHeats.ReactiondU");

				// The heat block becomes a string template and is removed. Each filled copy is
				// inserted after the previous one, so the tables follow the second block in
				// reaction order.
				strSpacer = XamlWriter.Save(thirdBlock);
				flowDoc.Blocks.Remove(thirdBlock);
				Block secondReaction = secondBlock;
				for (int RxnIndex = 0; RxnIndex < data.NumberOfReactions; RxnIndex++)
				{
					var strReplace = new Dictionary<string, string>();
					// Here ReactionEt equal to 1 means GAS and any other value means LIQUID.
					string ProcType = data.ReactionEt[RxnIndex] == 1 ? "GAS" : "LIQUID";
					strReplace.Add("@Title", $"Heats of Reactions (RXN {RxnIndex + 1}: {ProcType})");
					// The "#,0.000" format groups thousands and keeps three decimals, e.g.
					// 12345.6789 prints as "12,345.679".
					strReplace.Add("@ReactionMr", ReactionMr[0, RxnIndex].ToString("#,0.000"));
					strReplace.Add("@ReactionHr", ReactionHr[0, RxnIndex].ToString("#,0.000"));
					strReplace.Add("@ReactionUr", ReactionUr[0, RxnIndex].ToString("#,0.000"));
					strReplace.Add("@ReactionSr", ReactionSr[0, RxnIndex].ToString("#,0.000"));
					strReplace.Add("@ReactionMp", ReactionMp[0, RxnIndex].ToString("#,0.000"));
					strReplace.Add("@ReactionHp", ReactionHp[0, RxnIndex].ToString("#,0.000"));
					strReplace.Add("@ReactionUp", ReactionUp[0, RxnIndex].ToString("#,0.000"));
					strReplace.Add("@ReactionSp", ReactionSp[0, RxnIndex].ToString("#,0.000"));
					strReplace.Add("@ReactiondH", ReactiondH[0, RxnIndex].ToString("#,0.000"));
					strReplace.Add("@ReactiondU", ReactiondU[0, RxnIndex].ToString("#,0.000"));
					strReplace.Add("@ReactiondS", ReactiondS[0, RxnIndex].ToString("#,0.000"));
					//replace the placeholders with actual values
					var strHeatTable = XamlReader.Parse(strSpacer) as Table;
					Tools.ObjectHelper.WireDict(strHeatTable, strReplace);

					flowDoc.Blocks.InsertAfter(secondReaction, strHeatTable);

					// Moving the anchor to the table just inserted keeps the next table after it.
					secondReaction = strHeatTable;
				}

			}

			#endregion Third block (Heats of reaction)
			var strPageTitle = data.Name;

			// The flow document's paginator is obtained through IDocumentPaginatorSource, and the
			// reaction set's name is used as the page title.
			return new PageWrapper(((IDocumentPaginatorSource)flowDoc).DocumentPaginator, strPageTitle, TableOfContentsHelper.Reaction, -1);
		}
		#endregion

		#region Docs only
		/// <summary>
		/// GetMultiplierType
		/// </summary>
		/// <param name="iMultType"></param>
		/// <returns></returns>
		public string GetMultiplierType(int iMultType)
		{
			// Codes 1 to 5 map to display names, and any other code returns an empty string.
			// GetMultExpression uses this name inside the lines it builds for type 3.
			string strReturn = string.Empty;
			switch (iMultType)
			{
				case 1: //Styrene Form 1
					strReturn = "Styrene Form 1";// exp [(a + bT) X + (c + dT)X2 + (e + fT)X3]
					break;
				case 2: //polynomial
					strReturn = "Polynomial"; // (A + BX^C)^D
					break;
				case 3: //Styrene Form 2
					strReturn = "Styrene Form 2"; // exp [(a + bT) X + (c + dT)X + (e + fT)X] /(9e-9 exp (-10/T))^13/(14 exp (-15/T))^18
					break;
				case 4: //Ethylene Oxide
					strReturn = "Ethylene Oxide"; //[SUM(Ai Xi ^ Bi)]^2
					break;
				case 5: //Differential Multiplier
					strReturn = "Differential multiplier"; //C^Z
					break;
			}

			return strReturn;
		}

		/// <summary>
		/// GetMultiplierExpression
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="iMultType"></param>
		/// <param name="bForward"></param>
		/// <returns></returns>
		public Dictionary<string, string> GetMultiplierExpression(Dictionary<string, string> dict, int iMultType, bool bForward)
		{
			// Dictionary.Add throws when the key already exists, so each call needs a dictionary
			// without this key; CreateReport passes a new one each time. An unknown type still
			// adds the prefix text with an empty expression.
			string strExpression = string.Empty;
			string strMult = string.Empty;
			switch (iMultType)
			{
				case 1: //Styrene Form 1
					strExpression = "exp[(a + bT) X + (c + dT) X2 + (e + fT )X3"; // exp [(a + bT) X + (c + dT)X2 + (e + fT)X3]
					break;
				case 2: //polynomial
					strExpression = "(a + bX^c)^d"; // (A + BX^C)^D
					break;
				case 3: //Styrene Form 2
					 strExpression = "exp[(a + bT) X + (c + dT) X + (e + fT )X] SQRT ((gexp (- (h/t)[A]+lexp(-(m/T)[M]) / exp (- (q/T)))";//exp [(a + bT) X + (c + dT)X + (e + fT)X] /  (9e-9 exp (-10/T))^13/(14 exp (-15/T))^18
					break;
				case 4: //Ethylene Oxide
					strExpression = "[Sum (Ai Xi^Bi) ]^z"; //[SUM(Ai Xi ^ Bi)]^2
					break;
				case 5: //Differential Multiplier
					strExpression = string.Format("Differential Multiplier"); //C^Z
					break;
			}
			if (bForward)
			{
				strMult = string.Format("Forward multiplier form = {0}", strExpression);
				dict.Add("@MultTextFwd", strMult);
			}
			else
			{
				strMult = string.Format("Reverse multiplier form = {0}", strExpression);
				dict.Add("@MultTextRev", strMult);
			}
			return dict;
		}

		/// <summary>
		/// GetMultiplier
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="iReactCount"></param>
		/// <param name="strChemName"></param>
		/// <param name="bForward"></param>
		/// <returns></returns>
		public Dictionary<string, string> GetMultiplier(Dictionary<string, string> dict, int iReactCount, string strChemName, bool bForward)
		{
			// Rows of the fmult or rmult array are indexed by reaction, and column 0 holds the
			// type code. The array is read from the database on every call.
			string strReactionMult = string.Empty;
			string strMultType = string.Empty;

			if(bForward)
			{ 
				strReactionMult = string.Format("{0}.react.i.fmult", data.Name);
			}
			else //reverse
			{
				strReactionMult = string.Format("{0}.react.i.rmult", data.Name);
			}
			var dReactionMult = SuperHelper.Db.GetArray2(strReactionMult);
				
			if (dReactionMult[iReactCount, 0] != 0) // if 0, there is no multiplier
			{
				// Convert.ToInt32 rounds the stored double to the nearest integer, so 2.0 becomes
				// type 2.
				int iMultType = Convert.ToInt32(dReactionMult[iReactCount, 0]);
				// The form text is added first and the detailed expression second; both use the
				// same dictionary.
				dict = this.GetMultiplierExpression(dict, iMultType, bForward);
				dict = this.GetMultExpression(dict, iMultType, iReactCount, dReactionMult, bForward);
			}

			return dict;
		}

		/// <summary>
		/// GetType 
		///
		/// 0 = Mole fraction
		/// 1 = Mass fraction
		/// 2 = Concentration (kmol/m3)
		/// 3 = Concentration(kg / m3)
		/// </summary>
		/// <param name="iFrac"></param>
		/// <returns></returns>
		public string GetType(int iFrac)
		{
			// Each phrase begins with "is a" so it reads after a chemical name, e.g. "A is a Mass
			// Fraction". Codes other than 0 to 3 give "Invalid Fraction Type".
			string strReturn = string.Empty;
			switch (iFrac)
			{
				case 0:
					strReturn = "is a Mole Fraction";
					break;
				case 1:
					strReturn = "is a Mass Fraction";
					break;
				case 2:
					strReturn = "is a Concentration (kmol/m3)";
					break;
				case 3:
					strReturn = "is a Concentration (kg/m3)";
					break;
				default:
					strReturn = "Invalid Fraction Type";
					break;
			}
			return strReturn;
		}

		/// <summary>
		/// Get the multiplier data
		/// </summary>
		/// <param name="dict"></param>
		/// <param name="iMultType">Multiplier type</param>
		/// <param name="iReactCount">Row index in dReationMult</param>
		/// <param name="ReactionMult"></param>
		/// <param name="bForward"></param>
		public Dictionary<string, string> GetMultExpression(Dictionary<string, string> dict, int iMultType, int iReactCount, double[,] ReactionMult, bool bForward)
		{
			// In each multiplier row, column 0 is the type and column 1 the fraction code. Types 1
			// and 2 read a name index from column 2 and coefficients from column 3 on. The prefix
			// "Fm" or "Rm" marks forward or reverse.
			string strReturn = string.Empty;
			string strS1 = string.Empty;
			string strS2 = string.Empty;
			string strS3 = string.Empty;
			string strS4 = string.Empty;
			string strR1 = string.Empty;
			string strForRev;
			if (bForward)
			{ strForRev = "Fm"; }
			else
			{ strForRev = "Rm"; }
			List<double> lstdblReactNumbers = new List<double>(); // List of reaction numbers
			List<string> lstChemNames = new List<string>();

			//get set of reaction numbers for the chemical set
			lstdblReactNumbers = SuperHelper.Db.GetList((data.Name + ".react.i.id"));
			lstChemNames = GetReactionNames(lstdblReactNumbers);
			// This value is a position in lstChemNames, not a databank ID.
			int iChemID = (int)ReactionMult[iReactCount, 2];
			try
			{
				switch (iMultType)
				{
					case 1: //Styrene Form 1
						GetMultiplierType((int)ReactionMult[iReactCount, 0]); //exp [(a + bT) X + (c + dT)X2 + (e + fT )X3]; 
						// For example, with prefix Fm, columns 3 to 8 holding 1 to 6, and chemical
						// A, this line prints "Fm = exp {(1 + 2T) [A] + (3 + 4 T) [A] ^2 + (5 + 6
						// T ) [A] ^3} ". Doubled braces print as literal braces.
						strS1 = string.Format("{0} = exp {{({1} + {2}T) [{3}] + ({4} + {5} T) [{6}] ^2 + ({7} + {8} T ) [{9}] ^3}} ",
							strForRev, ReactionMult[iReactCount, 3], ReactionMult[iReactCount, 4], lstChemNames[iChemID],
							ReactionMult[iReactCount, 5], ReactionMult[iReactCount, 6], lstChemNames[iChemID],
							ReactionMult[iReactCount, 7], ReactionMult[iReactCount, 8], lstChemNames[iChemID]);
						strS2 = string.Format("{0} {1}", lstChemNames[iChemID], GetType((int)ReactionMult[iReactCount, 1]));
						strReturn = strS1 + "\n" + strS2;
						if (!strUsedChems.Contains(lstChemNames[iChemID]))
						{
							strUsedChems.Add(lstChemNames[iChemID]);
						}
						break;

					case 2: //polynomial
						// Columns 3 to 6 fill "Fm = {(a + b [A] ^ c)} ^ d" in that order.
						strS1 = string.Format("{0} = {{({1} + {2} [{3}] ^ {4})}} ^ {5}", strForRev, ReactionMult[iReactCount, 3],
							ReactionMult[iReactCount, 4], lstChemNames[iChemID], ReactionMult[iReactCount, 5], ReactionMult[iReactCount, 6]);
						strS2 = string.Format("{0} {1}", lstChemNames[iChemID], GetType((int)ReactionMult[iReactCount, 1]));
						strReturn = strS1 + "\n" + strS2;
						if (!strUsedChems.Contains(lstChemNames[iChemID]))
						{
							strUsedChems.Add(lstChemNames[iChemID]);
						}
						break;

					case 3: //Styrene Form 2
						// Type 3 builds four lines joined by newlines, reading columns 3 to 8 the
						// same way as type 1. This case adds no name to strUsedChems.
						strS1 = string.Format("{0} = {0}1 sqrt (({0}2 + {0}3) / exp (-19) / T)", strForRev);
						strS2 = string.Format("{0}1 = exp {{({1} + {2} T) [{3}] + ({4} + {5} T) [{6}] ^ 2 + ({7} + {8} T) [{9}] ^ 3}}", strForRev,
							ReactionMult[iReactCount, 3], ReactionMult[iReactCount, 4], lstChemNames[iChemID],
							ReactionMult[iReactCount, 5], ReactionMult[iReactCount, 6], lstChemNames[iChemID],
							ReactionMult[iReactCount, 7], ReactionMult[iReactCount, 8], lstChemNames[iChemID]);
						strS3 = string.Format("{0}2 = 9 exp (-10/T)([{1}]) ^ 13", strForRev, GetMultiplierType((int)ReactionMult[iReactCount, 0]));
						strS4 = string.Format("{0}3 = 14 exp (-15/T)([{1}]) ^ 18", strForRev, GetMultiplierType((int)ReactionMult[iReactCount, 0]));
						strReturn = strS1 + "\n" + strS2 + "\n" + strS3 + "\n" + strS4;
						break;

					case 4: //Ethylene Oxide
						// Type 4 reads triplets of (name index, coefficient, exponent) starting at
						// column 3. The triplet count is the column count / 3 − 1, so 12 columns
						// give triplets at columns 3–5, 6–8 and 9–11.
						int i1 = 1;
						int ind1 = i1 * 3;
						int ind2 = ind1 + 1;
						int ind8 = ind1;
						int ind9 = ind1 + 2;
						strReturn = string.Format("{0} = [ ", strForRev);
						int UBND;
						UBND = ReactionMult.GetLength(1);
						UBND = UBND / 3 - 1; // ether 3, 6 or 9 or maybe other number
						for (int i = 0; i < UBND; i++)
						{
							ind2 = ind1 + 1;
							ind8 = ind1;
							ind9 = ind1 + 2;
							iChemID = (int)ReactionMult[iReactCount, ind8];
							// A term that throws is left out, and the remaining terms are still
							// printed.
							try
							{
								// The format "+0.######;-0.######;+0" prints the coefficient
								// with an explicit sign. For example, 2.6 prints as "+2.6" and 0
								// prints as "+0".
								strReturn = strReturn + string.Format("{0:+0.######;-0.######;+0} [{1}] ^{2} ", ReactionMult[iReactCount, ind2], lstChemNames[iChemID], ReactionMult[iReactCount, ind9]);
							}
							catch (Exception ex)
							{
								strS3 = ex.Message;
							}
							i1 = i1 + 1;
							ind1 = i1 * 3;
						}
						if (!string.IsNullOrEmpty(strReturn))
						{
							// Column 2 is the outer exponent here. For example, "Fm = [ +2.6 [A]
							// ^1 ] ^2\nWhere [Xi] is a Mole Fraction".
							strReturn = strReturn + string.Format("] ^{0}\nWhere [Xi] {1}", ReactionMult[iReactCount, 2], GetType((int)ReactionMult[iReactCount, 1]));
						}
						break;
					case 5: //Differential Multiplier
							// Write  the Differential Multiplier
						iChemID = (int)ReactionMult[iReactCount, 2];
						// Type 5 reads columns 1 to 5 for the rate line, columns 6 to 8 and 10 to
						// 12 for the two Fm1 branches split at column 9, and columns 16 to 19 for
						// Fm2. It also reads column 14 for the fraction type, and always takes the
						// name at lstChemNames[1].
						strS1 = string.Format("{0} = {0}1 * {0}2", strForRev);
						strS2 = string.Format("dC / dt = {0} (T^{1}) exp (-{2} / T)  C ^ {3} Where Co = {4}",
							ReactionMult[iReactCount, 2], ReactionMult[iReactCount, 4], ReactionMult[iReactCount, 3],
							ReactionMult[iReactCount, 5], ReactionMult[iReactCount, 1]);

						strS3 = string.Format("{0}1 = {1} +{2} C^{3} for C > {4} ", strForRev,
							ReactionMult[iReactCount, 6], ReactionMult[iReactCount, 7],
							ReactionMult[iReactCount, 8], ReactionMult[iReactCount, 9]);

						strS4 = string.Format("{0}1 = {1} + {2} C^{3} for C <= {4}", strForRev,
							ReactionMult[iReactCount, 10], ReactionMult[iReactCount, 11],
							ReactionMult[iReactCount, 12], ReactionMult[iReactCount, 9]);

						strR1 = string.Format("{0}2 = exp {{({1} + {2} T) [{3}] + ({4} + {5}T) }} [{6}] ^ 2",
							 strForRev, ReactionMult[iReactCount, 16], ReactionMult[iReactCount, 17],
							lstChemNames[1], ReactionMult[iReactCount, 18], ReactionMult[iReactCount, 19],
							lstChemNames[1]);

						strReturn = strS1 + "\n\n" + strS2 + "\n" + strS3 + "\n" + strS4 + "\n\n" + strR1;
						strS2 = string.Format("{0} {1}", lstChemNames[1], GetType((int)ReactionMult[iReactCount, 14]));
						strReturn = strReturn + "\n" + strS2;
						if (!strUsedChems.Contains(lstChemNames[1]))
						{
							strUsedChems.Add(lstChemNames[1]);
						}
						break;
				}
				// Only non-blank text is stored as @MultFwd or @MultRev, so an unknown type adds
				// nothing here.
				if (!string.IsNullOrWhiteSpace(strReturn))
				{
					if (bForward)
					{ dict.Add("@MultFwd", strReturn); }
					else
					{ dict.Add("@MultRev", strReturn); }

				}
			}
			catch (Exception)
			{
				// Any exception in the cases above is logged with a generic message, and the
				// dictionary is returned with whatever was added before the failure.
				Helpers.Global.writeLog($"There is an error in the multiplier data of the reaction", true);
			}

			return dict;
		}

		/// <summary>
		/// Get the multiplier variable name for the iXi position in the custom type 4 multiplier
		/// </summary>
		/// <param name="iXi"></param>
		/// <returns></returns>
		public string GetMultiplierSpecies(int iXi)
		{
			string strRetVal = string.Empty;
			// The result depends only on data.Name; for a set named R1 it is "R1.react.chem.i".
			strRetVal = string.Format("{0}.react.chem.i", data.Name);

			return strRetVal;
		}
		#endregion

		#region Misc methods
		/// <summary>
		/// GetReactionComp
		/// </summary>
		/// <param name="strReaction"></param>
		/// <param name="ut"></param>
		/// <param name="ut1"></param>
		/// <param name="ut2"></param>
		/// <returns></returns>
		public double[,] GetReactionComp(string strReaction, UnitType ut, UnitType ut1 = null, UnitType ut2 = null)
		{
			// Energy alone converts each value to energy. Energy with DeltaT converts to energy
			// per temperature, Energy with Mass to energy per mass, and Energy with Mass and
			// DeltaT to energy per mass per temperature.
			var array = SuperHelper.Db.GetArray2(strReaction);
			ArrayData arrayData;
			SuperHelper.Db.TryGetArray(string.Format(strReaction), out arrayData);

			for (int i = 0; i < array.GetLength(0); i++)
			{
				for (int j = 0; j < array.GetLength(1); j++)
				{
					if (ut == UnitTool.Mass_Type) { array[i, j] = UnitTool.Mass_Type.SiToCurrent(array[i, j]); break; }
					if (ut == UnitTool.Energy_Type && ut1 == null) { array[i, j] = UnitTool.Energy_Type.SiToCurrent(array[i, j]); }
					else if (ut == UnitTool.Energy_Type && ut1 == calnoVio.ScObj.UnitTool.DeltaT_Type) { array[i, j] = UnitTool.ToEnergyPerTemp(array[i, j]); }
					else if (ut == UnitTool.Energy_Type && ut1 == UnitTool.Mass_Type && ut2 == null) { array[i, j] = UnitTool.ToEnergyPerMass(array[i, j]); }
					else if (ut == UnitTool.Energy_Type && ut1 == UnitTool.Mass_Type && ut2 == UnitTool.DeltaT_Type)
					{ array[i, j] = UnitTool.ToEnergyPerMassPerTemp(array[i, j]); }
				}
			}

			return array;
		}

		/// <summary>
		/// GetHeatProperties
		/// This function writes the reaction name and the list of compounds to the database,
		/// then calls the reaction heats model
		/// </summary>
		internal static string GetHeatProperties(string reactionName)
		{

			// The order matters. The inputs are written and saved to the file before the external
			// call, and the database is reloaded after it so its outputs can be read.
			DBManager db = SuperHelper.Db;

			db.SetVarEntryDesc("reactionHeats.name", reactionName);

			// Every ".CHM" object except DEFAULT is passed to the model, and the count is stored
			// in reactionHeats.n.
			List<string> cNames = db.GetObjList(".CHM");
			cNames.Remove("DEFAULT");

			db.SetVarEntryVal("reactionHeats.n", cNames.Count);

			int i = 0;
			foreach (string cName in cNames)
			{
				// The post-increment stores the first name under "reactionHeats.chem.0".
				db.SetVarEntryDesc(("reactionHeats.chem." + i++), cName);
			}
			db.SaveFile();


			string wdir = Directory.GetCurrentDirectory();
			// The external model runs with the WSUPER folder as the working directory. The finally
			// block restores the previous directory even when the call throws.
			Directory.SetCurrentDirectory(calnoVio.Base.Path.SuperChemsDirectory + @"\WSUPER");
			try
			{
				SuperHelper.CallSuperChems(db.FileName, System.IO.Path.Combine(calnoVio.Base.Path.SuperChemsDirectory, "WSUPER", "reactionHeats.EAL"), "ReactionHeats");
				db.Reload();
			}
			finally
			{
				Directory.SetCurrentDirectory(wdir);
			}

			string val = null;
			// The result is null when the model wrote no error entry, which CreateReport treats as
			// success.
			db.TryGetVarEntryDesc("reactionHeats.Error", out val);
			return val;
		}

		/// <summary>
		/// GetReactionNames
		/// </summary>
		/// <param name="lstdblReactNumbers"></param>
		/// <returns></returns>
		public List<string> GetReactionNames(List<double> lstdblReactNumbers)
		{
			// Each ID is compared for exact equality with the databank IDs. IDs with no match add
			// nothing, so the list can be shorter than the input and later names shift forward.
			List<string> lstChemNames = new List<string>();
			// The full databank list is built on every call, reading each compound in the index.
			List<BankData> lstBankData = BankData.GetBankDataList();
			for (int cInd = 0; cInd < lstdblReactNumbers.Count; cInd++)
			{
				BankData chm = lstBankData.Find(x => x.DatabankIndex.ID == lstdblReactNumbers[cInd]);
				if (chm != null)
				{
					lstChemNames.Add(chm.DatabankIndex.Name);
				}
			}
			return lstChemNames;
		}

		#endregion

		#region Nested Classes
		/// <summary>
		/// Pairs an index entry with values read at construction. The two static managers are
		/// shared by all instances and created on first use.
		/// </summary>
		public class BankData
		{
			private static IndexBankManager indexBankManager;
			private static CompoundBankManager compoundBankManager;

			public BankData(DatabankIndex databankIndex, double mw, double nbp)
			{
				this.DatabankIndex = databankIndex;
				this.MW = mw;
				this.NBP = nbp;

			}

			public DatabankIndex DatabankIndex { get; set; }
			public double MW { get; set; }
			public double NBP { get; set; }

			public double Tdp(int property, double temperature)
			{
				// This reads compounds through SuperHelper.TBank, not through the static compound
				// manager below.
				Compound chem = SuperHelper.TBank.CompoundAt(this.DatabankIndex.ID);
				TempProperty tempProp = chem.Tdp[property];
				switch (tempProp.Equation)
				{
					case 100:
						// Equation 100 is a fourth-degree polynomial in temperature; constants 1,
						// 2, 0, 0, 0 at T = 300 give 601.
						return tempProp.Constants[0] + tempProp.Constants[1] * temperature +
							tempProp.Constants[2] * Math.Pow(temperature, 2) +
							tempProp.Constants[3] * Math.Pow(temperature, 3) +
							tempProp.Constants[4] * Math.Pow(temperature, 4);
					case 106:
						// Equation 106 divides the temperature by Pcp[1] and raises (1 − tr) to a
						// cubic in tr, scaled by constant 0. Any other equation code returns 0.
						double tr = (temperature / chem.Pcp[1].Val);
						return tempProp.Constants[0]
							* Math.Pow(1.0 - tr, tempProp.Constants[1] + tempProp.Constants[2] * tr
							+ tempProp.Constants[3] * Math.Pow(tr, 2) + tempProp.Constants[4] * Math.Pow(tr, 3));
					default:
						return 0;
				}
			}

			public double Pcp(int property)
			{
				return SuperHelper.TBank.CompoundAt(this.DatabankIndex.ID).Pcp[property].Val;
			}

			public static List<BankData> GetBankDataList()
			{
				List<BankData> retlist = new List<BankData>();

				// The index manager is rebuilt from its file on every call, while the compound
				// manager is created once and reused. Pcp[0] is stored as mw and Pcp[8] as nbp.
				InitIndexBankManager();
				foreach (DatabankIndex index in IndexBankManager.IndexList)
				{
					Compound comp = CompoundBankManager.CompoundAt(index.ID);
					double mw = comp.Pcp[0].Val;
					double nbp = comp.Pcp[8].Val;
					BankData db = new BankData(index, mw, nbp);
					retlist.Add(db);
				}
				return retlist;
			}

			private static IndexBankManager IndexBankManager
			{

				get
				{
					// The manager is created lazily on first access.
					if (indexBankManager == null)
					{
						InitIndexBankManager();
					}
					return indexBankManager;
				}
			}

			private static void InitIndexBankManager()
			{
				string ibankPath = calnoVio.ScObj.SuperHelper.GetIBankPath();
				// When the bank file is missing, a manager from the parameterless constructor is
				// used instead of throwing.
				if (File.Exists(ibankPath))
				{
					indexBankManager = new IndexBankManager(ibankPath);
				}
				else
				{
					indexBankManager = new IndexBankManager();
				}
			}

			private static CompoundBankManager CompoundBankManager
			{

				get
				{
					// Like the index manager, the compound manager is created lazily on first
					// access.
					if (compoundBankManager == null)
					{
						InitCompoundBankManager();
					}
					return compoundBankManager;
				}
			}

			private static void InitCompoundBankManager()
			{
				string tbankPath = calnoVio.ScObj.SuperHelper.GetTBankPath();
				if (File.Exists(tbankPath))
				{
					compoundBankManager = new CompoundBankManager(tbankPath);
				}
				else
				{
					compoundBankManager = new CompoundBankManager();
				}

			}

			//GetDataBankEntry returns all of the data of a single chemical given it's id
			public static bool GetDataBankEntry(int id, ref double mw, ref double nbp, ref double ufl, ref double lfl)
			{
				// mw and nbp are set to 0 first, while ufl and lfl keep the caller's values when
				// the ID is not found. Only nbp goes through UnitTool.ToTemp.
				mw = 0.0;
				nbp = 0.0;
				bool returnvalue = false;
				foreach (BankData bd in GetBankDataList())
				{
					if (bd.DatabankIndex.ID == id)
					{
						mw = bd.MW;
						nbp = calnoVio.ScObj.UnitTool.ToTemp(bd.NBP);
						Compound c = CompoundBankManager.CompoundAt(id);
						ufl = c.Pcp[25].Val;
						lfl = c.Pcp[24].Val;
						returnvalue = true;
						break;
					}
				}
				return returnvalue;
			}

			//GetDataBankID returns chemical id when given the name
			public static int GetDataBankID(string strCompName)
			{
				// Returns the ID of the first name that matches exactly, with case counting, or −1
				// when no name matches.
				int retval = -1;
				foreach (BankData bd in GetBankDataList())
				{
					if (bd.DatabankIndex.Name == strCompName)
					{
						retval = bd.DatabankIndex.ID;
						break;
					}
				}
				return retval;
			}
		}
		#endregion
	}
}
