/*
 * Model of overpressure criteria, keyed "overpressure" in the "hazards" unit system. It derives
 * from CalcObject rather than ReadonlyObject, so it overrides the unit-system method along with
 * several inherited members. Three parallel series are read, each with its own count field.
 * Overpressures are absolute-pressure Quantity values declared with UnitConverter.PRES, while
 * injury rates and structural-damage rates are plain doubles. MaxCount combines the three counts,
 * and four flags record which body, head, lung and ear impacts apply.
 */
using System;
using System.Collections.Generic;
using calnoVio.ioUnit;
using calnoVio.Report.Model;
using calnoVio.Report.Model.Methods;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model
{
    /// <summary>過圧</summary>
    public class OverpressureCriteria : CalcObject
    {
        /// <summary>単位系</summary>
        public const string modelUnitSystem = "hazards";

        public OverpressureCriteria(string name) : base(name, true)
        {
        }
		/// <summary>
		/// Overrides the CalcObject member, unlike the non-virtual theUnitSystem methods declared
		/// in the ReadonlyObject-based models.
		/// </summary>
		public override string theUnitSystem()
		{
			return modelUnitSystem;
		}

		public override string GetDocName()
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Returns a fixed key, the same for every instance regardless of the name passed to the
		/// constructor.
		/// </summary>
		public override string Key
		{
            get { return "overpressure"; }
        }

        public int MaxCount
        {
            get
            {
                // Picks the largest of the three counts, so one value covers the longest series;
                // for example nop 5, npr 3 and infra.npr 7 give 7. The counts come from their own
                // keys, not from the lengths of the lists.
                return Math.Max(Math.Max(OverpressureCount, ProbabilityCount), StructuralDamageCount);
            }
        }

		/// <summary>説明</summary>
		[ScAttribute]
		public string Desc { get; set; }

		/// <summary>過圧数</summary>
		[ScAttribute("nop")]
		public int OverpressureCount { get; set; }

        /// <summary>負傷者率数</summary>
        [ScAttribute("npr")]
        public int ProbabilityCount { get; set; }

        /// <summary>物損率数</summary>
        [ScAttribute("infra.npr")]
        public int StructuralDamageCount { get; set; }

        /// <summary>過圧リスト</summary>
        [ScQuantityListAttribute("op", UnitType = UnitConverter.PRES, IsAbsolutePressure = true)]
        public List<Quantity> OverpressureList { get; set; }

        /// <summary>負傷者率</summary>
        [ScAttribute("pr")]
        public List<double> ProbabilityList { get; set; }

        /// <summary>物損率</summary>
        [ScAttribute("infra.pr")]
        public List<double> StructuralDamageList { get; set; }

        /// <summary>体の衝撃</summary>
        [ScAttribute("bi")]
        public bool HasBodyImpact { get; set; }

        /// <summary>頭の衝撃</summary>
        [ScAttribute("hi")]
		public bool HasHeadImpact { get; set; }

		/// <summary>肺の損傷</summary>
		[ScAttribute("li")]
		public bool HasLungImpact { get; set; }

		/// <summary>耳の損傷</summary>
		[ScAttribute("ei")]
		public bool HasEarImpact { get; set; }

        #region 使わないので再定義
        public override Quantity RequiredArea
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public override DivQuantity ReliefRate
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public override double Coeff
        {
            get
            {
                throw new NotImplementedException();
            }

            set
            {
                throw new NotImplementedException();
            }
        }

        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
        #endregion 使わないので再定義
    }//過圧
}
