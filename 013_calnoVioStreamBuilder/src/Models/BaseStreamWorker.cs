using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.DBObj;
using log4net;

namespace calnoVio.StreamBuilder.Models
{
	/// <summary>
	/// Base for objects that build a DoStreamInObj for a named stream.
	/// </summary>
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
		/// Takes compounds by position 0..count-1 rather than by cid, so the weights line up with
		/// the mixture only when the two orders agree.
		/// </summary>
		protected List<double> GetMaxPresMassFlowRate(int count, List<double> cid, List<double> molefrac)
		{
			List<double> list = new List<double>();
			List<double> list2 = new List<double>();
			for (int i = 0; i < count; i++)
			{
				ibank.IndexAt(i);
				Databanks.Compound compound = tbank.CompoundAt(i);
				list.Add(compound.Pcp[0].Val);
			}
			double num = molefrac.Sum();
			for (int j = 0; j < molefrac.Count; j++)
			{
				molefrac[j] = molefrac[j] / num;
				list2.Add(molefrac[j] * list[j]);
			}
			double num2 = list2.Sum();
			for (int k = 0; k < list2.Count; k++)
			{
				list2[k] = list2[k] / num2;
			}
			return list2;
		}

		internal virtual void SetEos(string scName, DoStreamInObj inObj)
		{
			inObj.Ldm = db.GetPair($"{scName}.scenario.eos_ldm");
			inObj.Ideal = db.GetPair($"{scName}.scenario.eos_ideal");
			inObj.IFlash = db.GetPair($"{scName}.scenario.vle_search");
		}

		/// <summary>
		/// Same mole-to-mass conversion as DirectStreamObj.SetFrac, including normalising molefrac
		/// in place. Example: moles 0.5 and 0.5 with weights 18 and 44 give masses 0.29 and 0.71.
		/// </summary>
		internal virtual void SetFrac(DoStreamInObj inObj, string mixture, List<double> molefrac)
		{
			if (molefrac == null)
			{
				throw new ApplicationException($"The mole fraction array for mixture {mixture} is null!");
			}
			int num = db.GetInt($"{mixture}.chem.i.n", 0);
			List<double> list = db.GetList($"{mixture}.chem.i.cid");
			List<double> list2 = new List<double>();
			List<double> list3 = new List<double>();
			for (int i = 0; i < num; i++)
			{
				int index = (int)list[i];
				Databanks.Compound compound = tbank.CompoundAt(index);
				list2.Add(compound.Pcp[0].Val);
			}
			double num2 = molefrac.Sum();
			for (int j = 0; j < molefrac.Count; j++)
			{
				molefrac[j] /= num2;
				list3.Add(molefrac[j] * list2[j]);
			}
			double num3 = list3.Sum();
			for (int k = 0; k < list3.Count; k++)
			{
				list3[k] /= num3;
			}
			inObj.MassFrac = list3;
		}
	}
}
