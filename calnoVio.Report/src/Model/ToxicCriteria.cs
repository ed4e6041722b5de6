/*
 * Read-only toxic criteria model, keyed "toxic" in the "hazards" unit system. Height and exposure
 * time are Quantity values declared with UnitConverter.LENGTH and UnitConverter.TIME.
 * Concentration, dosage, fatality and the four probit coefficient series are plain double lists
 * with no unit declared. No AfterRead override appears here, so this class rescales none of the
 * values.
 */
using System.Collections.Generic;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;

namespace calnoVio.Report.Model
{
	/// <summary>
	/// 有毒
	/// </summary>
	public class ToxicCriteria : ReadonlyObject
	{
		/// <summary>単位系</summary>
		public const string modelUnitSystem = "hazards";

		/// <summary>
		/// この属性が属する単位系を返す。
		/// </summary>
		public string theUnitSystem()
		{
			return modelUnitSystem;
		}

		/// <summary>
		/// Like the other criteria models, it forwards the name together with true and sets no
		/// defaults, so each list property is null until assigned.
		/// </summary>
		public ToxicCriteria(string name) : base(name, true)
		{
		}

		public override string Key
		{
			get { return "toxic"; }
		}
		/// <summary>説明</summary>
		[ScAttribute("Desc")]
		public string Desc { get; set; }

		/// <summary>高さ</summary>
		[ScQuantityAttribute("Z", UnitType = UnitConverter.LENGTH)]
		public Quantity TargetZ { get; set; }

		/// <summary>曝露時間</summary>
		[ScQuantityAttribute("at", UnitType = UnitConverter.TIME)]
		public Quantity AvgTime { get; set; }

		/// <summary>濃度</summary>
		[ScAttribute("conc")]//配列
		public List<double> Concentration { get; set; }

		/// <summary>せん妄・半数、傷害・致死</summary>
		[ScAttribute("dosage")]
		public List<double> Dosage { get; set; }

		/// <summary>死亡率</summary>
		[ScAttribute("fat")]
		public List<double> Fatality { get; set; }

		/// <summary>Probit式（ａ）</summary>
		[ScAttribute("Aprobit")]
		public List<double> ProbitA { get; set; }

		/// <summary>Probit式（ｂ）</summary>
		[ScAttribute("Bprobit")]
		public List<double> ProbitB { get; set; }

		/// <summary>Probit式（ｎ）</summary>
		[ScAttribute("Nprobit")]
		public List<double> ProbitN { get; set; }

		/// <summary>Probit式瞬間（ｕ）</summary>
		[ScAttribute("Uprobit")]
		public List<double> ProbitUnit { get; set; }

    }//有毒
}
