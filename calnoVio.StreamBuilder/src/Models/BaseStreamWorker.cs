/*
 * Base for workers that each build the DoStreamInObj for one stream; BatchGenerateStream collects
 * them and calls GetInputObj. The database and the index and compound banks are read from
 * SuperHelper when each worker is constructed. SetEos and SetFrac fill in an input object's three
 * equation-of-state pairs and its mass fractions from scenario and mixture entries, and derived
 * workers may override them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.DBObj;
using log4net;

namespace calnoVio.StreamBuilder.Models
{
	public abstract class BaseStreamWorker
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(BaseStreamWorker));

		protected DBManager db = calnoVio.ScObj.SuperHelper.Db;

		protected calnoVio.Databanks.IndexBankManager ibank = calnoVio.ScObj.SuperHelper.IBank;

		protected calnoVio.Databanks.CompoundBankManager tbank = calnoVio.ScObj.SuperHelper.TBank;

		protected string stream;

		public string StreamName => stream;

		internal abstract DoStreamInObj GetInputObj();

		/// <summary>
		/// Takes weights from compound bank positions 0 to count-1, not from the cid list. It
		/// normalizes molefrac in place and returns normalized mass fractions.
		/// </summary>
		protected List<double> GetMaxPresMassFlowRate(int count, List<double> cid, List<double> molefrac)
		{
			List<double> weights = new List<double>();
			List<double> massFractions = new List<double>();
			for (int i = 0; i < count; i++)
			{
				ibank.IndexAt(i);
				Databanks.Compound compound = tbank.CompoundAt(i);
				weights.Add(compound.Pcp[0].Val);
			}
			double moleSum = molefrac.Sum();
			for (int j = 0; j < molefrac.Count; j++)
			{
				molefrac[j] = molefrac[j] / moleSum;
				massFractions.Add(molefrac[j] * weights[j]);
			}
			double massSum = massFractions.Sum();
			for (int k = 0; k < massFractions.Count; k++)
			{
				massFractions[k] = massFractions[k] / massSum;
			}
			return massFractions;
		}

		/// <summary>
		/// Copies the scenario's three equation-of-state pairs onto the input object, and
		/// StreamExists later compares two of them.
		/// </summary>
		internal virtual void SetEos(string scName, DoStreamInObj inObj)
		{
			inObj.Ldm = db.GetPair($"{scName}.scenario.eos_ldm");
			inObj.Ideal = db.GetPair($"{scName}.scenario.eos_ideal");
			inObj.IFlash = db.GetPair($"{scName}.scenario.vle_search");
		}

		/// <summary>
		/// Converts mole fractions to mass fractions as DirectStreamObj.SetFrac does, normalizing
		/// the caller's list in place. Example: [2, 6] with weights 10 and 30 becomes [0.25, 0.75];
		/// the products are 2.5 and 22.5, their sum is 25, and MassFrac is [0.1, 0.9].
		/// </summary>
		internal virtual void SetFrac(DoStreamInObj inObj, string mixture, List<double> molefrac)
		{
			if (molefrac == null)
			{
				throw new ApplicationException($"The mole fraction array for mixture {mixture} is null!");
			}
			int count = db.GetInt($"{mixture}.chem.i.n", 0);
			List<double> cids = db.GetList($"{mixture}.chem.i.cid");
			List<double> weights = new List<double>();
			List<double> massFractions = new List<double>();
			for (int i = 0; i < count; i++)
			{
				int index = (int)cids[i];
				Databanks.Compound compound = tbank.CompoundAt(index);
				weights.Add(compound.Pcp[0].Val);
			}
			double moleSum = molefrac.Sum();
			for (int j = 0; j < molefrac.Count; j++)
			{
				molefrac[j] /= moleSum;
				massFractions.Add(molefrac[j] * weights[j]);
			}
			double massSum = massFractions.Sum();
			for (int k = 0; k < massFractions.Count; k++)
			{
				massFractions[k] /= massSum;
			}
			inObj.MassFrac = massFractions;
		}
	}
}
