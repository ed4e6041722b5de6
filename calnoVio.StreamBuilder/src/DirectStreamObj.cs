/*
 * Holds the inputs for a single stream and writes them as one unindexed set of "streamcreator.i."
 * entries for DoStreamHelper.GenerateStream to save and pass to SuperChems. SetEos copies three
 * equation-of-state entries from a scenario. SetFrac turns mole fractions into normalized mass
 * fractions using each compound's first Pcp value as its weight. WriteEntry then copies every
 * field, including those two results, into the shared database. So SetEos and SetFrac are expected
 * to run before WriteEntry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.DBObj;
using calnoVio.Databanks;
using calnoVio.ScObj;

namespace calnoVio.StreamBuilder
{
	internal class DirectStreamObj
	{
		public string stream { get; set; }

		public string desc { get; set; }

		public string mixture { get; set; }

		public double stream_vle_option { get; set; }

		public double Temp { get; set; }

		public double Pres { get; set; }

		public double Area { get; set; }

		public double mdot { get; set; }

		public List<double> massfrac { get; set; }

		public VarEntry eos_ldm { get; set; }

		public VarEntry eos_ideal { get; set; }

		public VarEntry vle_search { get; set; }

		public double vof { get; set; }

		public double eta { get; set; }

		public double zeta { get; set; }

		internal void SetEos(DBManager db, string scName)
		{
			eos_ldm = db.GetVarEntry(string.Format("{0}.scenario.eos_ldm", scName));
			eos_ideal = db.GetVarEntry(string.Format("{0}.scenario.eos_ideal", scName));
			vle_search = db.GetVarEntry(string.Format("{0}.scenario.vle_search", scName));
		}

		/// <summary>
		/// Looks up one weight per compound through the mixture's cid list, normalizes the caller's
		/// molefrac list in place, and then normalizes the weighted products. Example: molefrac [1,
		/// 1] with weights 18 and 44 becomes [0.5, 0.5]; the products are 9 and 22, their sum is
		/// 31, and massfrac is about [0.2903, 0.7097].
		/// </summary>
		internal void SetFrac(string mixture, List<double> molefrac)
		{
			DBManager db = SuperHelper.Db;
			IndexBankManager ibank = SuperHelper.IBank;
			CompoundBankManager tbank = SuperHelper.TBank;
			if (molefrac == null)
			{
				throw new ApplicationException(string.Format("The mole fraction array for mixture {0} is null!", mixture));
			}
			// The count comes from the mixture's "n" entry, and the loop reads cids[0..count-1],
			// so the cid list must hold at least that many items.
			int count = db.GetInt(string.Format("{0}.chem.i.n", mixture), 0);
			List<double> cids = db.GetList(string.Format("{0}.chem.i.cid", mixture));
			List<double> weights = new List<double>();
			List<double> massFractions = new List<double>();
			for (int i = 0; i < count; i++)
			{
				int index = (int)cids[i];
				Compound compound = tbank.CompoundAt(index);
				weights.Add(compound.Pcp[0].Val);
			}
			double moleSum = molefrac.Sum();
			// This loop runs over molefrac.Count and indexes weights[j], so molefrac may not be
			// longer than the compound count. If the fractions sum to zero, the double division
			// yields NaN values instead of throwing.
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
			massfrac = massFractions;
		}

		internal void WriteEntry(DBManager db)
		{
			// The keys are fixed and unindexed, so only one stream fits at a time. GenerateStream
			// clears every "streamcreator." entry before calling this.
			db.SetVarEntryDesc("streamcreator.i.stream", stream, 0.0);
			db.SetVarEntryDesc("streamcreator.i.desc", desc, 0.0);
			db.SetVarEntryDesc("streamcreator.i.mixture", mixture, 0.0);
			db.SetVarEntryVal("streamcreator.i.stream_vle_option", stream_vle_option);
			db.SetVarEntryVal("streamcreator.i.Temp", Temp);
			db.SetVarEntryVal("streamcreator.i.Pres", Pres);
			db.SetVarEntryVal("streamcreator.i.Area", Area);
			db.SetVarEntryVal("streamcreator.i.mdot", mdot, "Required Relief Rate");
			db.SetArray("streamcreator.i.massfrac", massfrac, "Mass Fraction");
			db.SetVarEntry("streamcreator.i.eos_ldm", eos_ldm);
			db.SetVarEntry("streamcreator.i.eos_ideal", eos_ideal);
			db.SetVarEntry("streamcreator.i.vle_search", vle_search);
			db.SetVarEntryVal("streamcreator.i.vof", vof);
			db.SetVarEntryVal("streamcreator.i.eta", eta);
			db.SetVarEntryVal("streamcreator.i.zeta", zeta);
		}
	}
}
