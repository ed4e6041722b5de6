/*
 * Holds a PRV's dynamic-response inputs, read through the Sc attributes: masses, spring constant,
 * damping ratio, area ratios and opening coefficients. AfterRead derives four timing values from
 * those inputs. The derived properties carry only ScFormatAttribute with NanMethod.PrintText, so
 * they have no entry name of their own, and a NaN they hold is formatted according to that
 * setting. The Key is prv, the same as PrvAccessories.
 */
using System;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// 阀门动态响应相关
    /// </summary>
    public class PrvDynamics : ReadonlyObject
    {
		private const string modelUnitSystem = "";
		
		public PrvDynamics(string name) : base(name, true)
        {
        }

        public string theUnitSystem()
        {
			return modelUnitSystem;
        }

        public override string Key
        {
            get
            {
                return "prv";
            }
        }

        /// <summary>
        /// Computes the period as 2π·sqrt(m/k) from the SI values of MotionWeight and
        /// SpringConstant, and the frequency as its inverse. The undamped opening time works out to
        /// 1000·sqrt(m/k)·sqrt(2/(AdRatio−1)), and dividing it by sqrt(1−CCr²) gives the damped
        /// time. Example: m=4 and k=16 give a period of π and a frequency of about 0.318; AdRatio 3
        /// then gives 500, and CCr 0.6 gives 625. Both Quantity properties must be set first.
        /// AdRatio below 1 or CCr above 1 gives NaN, and AdRatio of exactly 1 gives infinity.
        /// </summary>
        public override void AfterRead()
        {
            //自然周期
            NaturalPeriod = 2.0 * Math.PI * Math.Sqrt (MotionWeight.SiVal) /
            Math.Sqrt (SpringConstant.SiVal);
            //自然频率
            NaturalFrequency = 1.0 / NaturalPeriod;
            //阀芯开启时间（未调整）
            UndampedTOpen = 1000.0 * (1.0 / (2.0 * Math.PI) / NaturalFrequency) * Math.Sqrt (2.0 / (AdRatio - 1.0));
            //阀芯开启时间（调整后）
            DampedTOpen = UndampedTOpen / Math.Sqrt (1 - CCr * CCr);
        }

        /// <summary>
        /// Opening and closing times read directly from entries, kept apart from the computed
        /// UndampedTOpen and DampedTOpen.
        /// </summary>
        [ScValAttribute("dyn.topen")]
        public double TOpen { get; set; }

        [ScValAttribute("dyn.tclose")]
        public double TClose { get; set; }

        /// <summary>
        /// 阀体质量
        /// </summary>
        [ScQuantityAttribute("dyn.mPRV", UnitType = UnitConverter.MASS)]
        public Quantity BodyWeight { get; set; }

        /// <summary>
        /// Flange mass, read in mass units like BodyWeight; AfterRead does not use it.
        /// </summary>
        [ScQuantityAttribute("dyn.mFlange", UnitType = UnitConverter.MASS)]
        public Quantity FlangeWeight { get; set; }

        /// <summary>
        /// 阀芯质量
        /// </summary>
        [ScQuantityAttribute("dyn.mD", UnitType = UnitConverter.MASS)]
        public Quantity MotionWeight { get; set; }

        /// <summary>
        /// 弹簧常数
        /// </summary>
        [ScDivQuantityAttribute("dyn.Ks", UnitType1 = UnitConverter.FORCE, UnitType2 = UnitConverter.LENGTH)]
        public DivQuantity SpringConstant { get; set; }

        /// <summary>
        /// 阻尼比
        /// </summary>
        [ScValAttribute("dyn.zeta")]
        public double CCr { get; set; }

        /// <summary>
        /// 折刷背压系数
        /// </summary>
        [ScValAttribute("dyn.beta")]
        public double Beta { get; set; }

        /// <summary>
        /// 自然周期
        /// </summary>
        [ScFormatAttribute(NanMethod.PrintText)]
        public double NaturalPeriod { get; set; }

        /// <summary>
        /// 自然频率
        /// </summary>
        [ScFormatAttribute(NanMethod.PrintText)]
        public double NaturalFrequency { get; set; }

        /// <summary>
        /// 未调整开启时间
        /// </summary>
        [ScFormatAttribute(NanMethod.PrintText)]
        public double UndampedTOpen { get; set; }

        /// <summary>
        /// 调整后开启时间
        /// </summary>
        [ScFormatAttribute(NanMethod.PrintText)]
        public double DampedTOpen { get; set; }

        /// <summary>
        /// Ai比
        /// </summary>
        [ScValAttribute("dyn.Ai")]
        public double AiRatio { get; set; }

        /// <summary>
        /// Ad比
        /// </summary>
        [ScValAttribute("dyn.Ad")]
        public double AdRatio { get; set; }

        /// <summary>
        /// Abel比
        /// </summary>
        [ScValAttribute("dyn.Abel")]
        public double AbelRatio { get; set; }

        /// <summary>
        /// 阀门轴负荷
        /// </summary>
        [ScValAttribute("dyn.theta")]
        public double Theta { get; set; }

        /// <summary>
        /// 骤启比
        /// </summary>
        [ScValAttribute("dyn.eta")]
        public double Eta { get; set; }

        /// <summary>
        /// 骤启系数
        /// </summary>
        [ScValAttribute("dyn.psi")]
        public double Coeff { get; set; }

    }
}
