/*
 * Read-only thermal radiation criteria model, keyed "thermal" in the "hazards" unit system. Values
 * arrive through ScAttribute and ScValAttribute keys, and the three user probit constants carry a
 * "0.##" format. After reading, AfterRead rescales SolarFlux, the only value this class adjusts.
 * TargetZ stays a plain double, unlike the Quantity heights in the noise and toxic models. Three
 * lists hold flux, threshold flux and fatality data, and boolean flags choose which outcomes
 * apply.
 */
using System.Collections.Generic;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model
{
	/// <summary>
	/// 熱輻射
	/// </summary>
	public class ThermalCriteria : ReadonlyObject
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

		public ThermalCriteria(string name) : base(name, true)
		{
		}

		public override string Key
		{
			get { return "thermal"; }
		}

        /// <summary>需要側パラメータ（熱輻射データ）を読み込んだ後に呼び出されます。</summary>
        public override void AfterRead()
        {
            // The read value is multiplied by 1000 first, so a value of 1.2 becomes 1200 before
            // UnitTool.ToPowerPerArea converts it. Because the scaling happens in place, running
            // AfterRead a second time on the same object would multiply it again.
            SolarFlux *= 1000;
            SolarFlux = UnitTool.ToPowerPerArea(SolarFlux);
        }

        /// <summary>説明</summary>
        [ScAttribute("Desc")]
		public string Desc { get; set; }

		/// <summary>高さ</summary>
		[ScAttribute("Z")]
		public double TargetZ { get; set; }

		/// <summary>大気透過率</summary>
		[ScValAttribute("Solar")]
		public double SolarFlux { get; set; }

		/// <summary>Probit係数のしきい値</summary>
		[ScValAttribute]
		public double ProbitLimit { get; set; }

		/// <summary>入熱量</summary>
		[ScAttribute("flux")]
		public List<double> Flux { get; set; }

		/// <summary>単位面積あたりの人工生のしきい入熱量</summary>
		[ScAttribute("tiflux")]
		public List<double> TiFlux { get; set; }

		/// <summary>死亡率</summary>
		[ScAttribute("fatality")]
		public List<double> Fatality { get; set; }

		/// <summary>死亡率 保護</summary>
		[ScAttribute("fp")]
		public bool UseFatalityProtected { get; set; }

		/// <summary>死亡率 未保護</summary>
		[ScAttribute("fu")]
		public bool UseFatalityUnprotected { get; set; }

		/// <summary>人工のやけど1度</summary>
		[ScAttribute("1st")]
		public bool UseFirstdegreeBurn { get; set; }

		/// <summary>人工のやけど2度</summary>
		[ScAttribute("2nd")]
		public bool UseSeconddegreeBurn { get; set; }

		/// <summary>ユーザー定義使用か</summary>
		[ScAttribute("user")]
		public bool HasUserDefined { get; set; }

        /// <summary>Probit式定数a</summary>
        [ScValAttribute("userA", Format = "0.##")]
        public double UserA { get; set; }

        /// <summary>Probit式定数b</summary>
        [ScValAttribute("userB", Format = "0.##")]
        public double UserB { get; set; }

        /// <summary>暴露時間定数n</summary>
        [ScValAttribute("userN", Format = "0.##")]
        public double UserN { get; set; }
    }//熱輻射
}
