/*
 * Reports a liquid pool calculation by binding each input and result to a named value through the
 * Sc attributes on its properties, then turning those values into text for a document section.
 * WireSection first switches both the unit manager and UnitTool to the "flow" system. It then
 * converts each SI value into that system, formats it, and stores it under an @-prefixed
 * placeholder key. It also builds unit label strings from the current mass, area and type-10
 * displays, and hands the finished dictionary, together with this object, to the section.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.Windows.Documents;

namespace calnoVio.Report.Model.Methods
{
    public class LiquidPoolsObj : SimpleCalcObject
    {
        /// <summary>
        /// Returned by theUnitSystem and set globally at the start of WireSection, so every
        /// UnitTool conversion in this class runs in this system.
        /// </summary>
        private const string modelUnitSystem = "flow";

        public LiquidPoolsObj(string name)
            : base(name)
        {
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get { return "scenario.lpool"; }
        }

        public override string GetDocName()
        {
            return "CalcLiquidPoolsSection";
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


        #region attributes
        /// <summary>
        /// IsFull = true appears only on this attribute, and WireSection adds no explicit key for
        /// this text value.
        /// </summary>
        [ScAttribute("scenario.i.Surf", isOut: false, IsFull = true)]
        public string SpillSurface { get; set; }

        /// <summary>
        /// 방출된 액체의 온도
        /// </summary>
        [ScQuantity("Tr", isOut: false, UnitType = UnitConverter.TEMP)]
        public Quantity Tdis { get; set; }

        /// <summary>
        /// The rate is held as mass over unit type 10, and WireSection shows its SI value converted
        /// by ToMassPerTime.
        /// </summary>
        [ScDivQuantity("Md", isOut: false, UnitType1 = UnitConverter.MASS, UnitType2 = 10)]
        public DivQuantity rate { get; set; }

        /// <summary>
        /// 방출된 액체의 밀도
        /// </summary>
        [ScQuantity("rhod", isOut: false, UnitType = UnitConverter.DENMASS, IsOutput = true)]
        public Quantity rho_dis { get; set; }

        [ScQuantity("td", isOut: false, UnitType = 10)]
        public Quantity Dur { get; set; }

        [ScQuantity("tiT", isOut: false, UnitType = UnitConverter.TEMP, IsOutput = true)]
        public Quantity tiT { get; set; }

        [ScQuantity("Tdew", isOut: false, UnitType = UnitConverter.TEMP, IsOutput = true)]
        public Quantity tdew { get; set; }

        [ScQuantity("tiD", isOut: false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public Quantity tiD { get; set; }

        [ScDivQuantity("tiM", isOut: false, UnitType1 = UnitConverter.MASS, UnitType2 = 10, IsOutput = true)]
        public DivQuantity tiM { get; set; }

        //SCQuantity은 Ace계산 과정에서 나누려는 단위를 애초에 계산 할 수 없는 이상 부적합
        [ScDiv3Quantity("tiMflux", isOut: false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.AREA, UnitType3 = 10, IsOutput = true)]
        public Div3Quantity tiMflux { get; set; }


        /// <summary>
        /// Both unit types are mass, so the value is a ratio and WireSection prints its SI value
        /// without conversion.
        /// </summary>
        [ScDivQuantity("tiMw", isOut: false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.MASS, IsOutput = true)]
        public DivQuantity tiMw { get; set; }

        /// <summary>
        /// These three values are plain doubles with no unit type, and of them only mhca is added
        /// to the report dictionary.
        /// </summary>
        [ScVal("tilfl", isOut: false, IsOutput = true)]
        public double lfla { get; set; }

        [ScVal("tiufl", isOut: false, IsOutput = true)]
        public double ufla { get; set; }

        [ScVal("timhc", isOut: false, IsOutput = true)]
        public double mhca { get; set; }

        [ScQuantity("tpD", isOut: false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public Quantity Dmax { get; set; }

        [ScDivQuantity("tpM", isOut: false, UnitType1 = UnitConverter.MASS, UnitType2 = 10, IsOutput = true)]
        public DivQuantity Mdotmax { get; set; }



        /// <summary>
        /// WireSection formats ntsoil, vtsoil and ztsoil with ToAreaString, while the other soil
        /// values use ToRateString.
        /// </summary>
        [ScQuantity("ntsoil", isOut: false, UnitType = UnitConverter.MASS, IsOutput = true)]
        public Quantity ntsoil { get; set; }


        [ScQuantity("mtsoilr", isOut: false, UnitType = UnitConverter.MASS, IsOutput = true)]
        /// <summary>
        /// Oil retained by soil in initial event(drip term+1*50m depth)
        /// </summary>
        public Quantity mtsmtsoil_retainedoil { get; set; }

        [ScQuantity("mtsoilt", isOut: false, UnitType = UnitConverter.MASS, IsOutput = true)]
        /// <summary>
        /// Oil transmitted
        /// </summary>
        public Quantity mtsoil_transmitted { get; set; }

        [ScQuantity("mtsoil", isOut: false, UnitType = UnitConverter.MASS, IsOutput = true)]
        public Quantity mtsoil { get; set; }

        [ScQuantity("vtsoil", isOut: false, UnitType = UnitConverter.VOLUME, IsOutput = true)]
        public Quantity vtsoil { get; set; }

        [ScQuantity("ztsoil", isOut: false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public Quantity ztsoil { get; set; }

        #endregion attributes

        #region 원본 코드
        /// <summary>
        /// Builds the placeholder dictionary for the section. Every key must be unique, because
        /// Dictionary.Add throws on a repeated key.
        /// </summary>
        public override void WireSection(Section section)
        {
            // Both the singleton unit manager and UnitTool are switched before any conversion. The
            // setting is shared, so it stays in force after this method returns until another
            // object sets its own system.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            UnitTool.UnitSystem = modelUnitSystem;

            var dict = new Dictionary<string, string>();

            var _Tdis = UnitTool.ToTemp(Tdis.SiVal);
            dict.Add("@Tdis", StringHelper.ToRateString(_Tdis));

            var _rate = UnitTool.ToMassPerTime(rate.SiVal);
            dict.Add("@rate", StringHelper.ToRateString(_rate));

            var _rho_dis = UnitTool.ToDensityMass(rho_dis.SiVal);
            dict.Add("@rho_dis", StringHelper.ToRateString(_rho_dis));

            var _Dur = UnitTool.ToTime(Dur.SiVal);
            dict.Add("@Dur", StringHelper.ToRateString(_Dur));

            // This value is formatted directly with #,0.00 instead of ToRateString, so 1234.5
            // becomes "1,234.50" under a culture that uses comma grouping.
            var _tiT = UnitTool.ToTemp(tiT.SiVal);
            dict.Add("@tiT", _tiT.ToString("#,0.00"));

            var _tdew = UnitTool.ToTemp(tdew.SiVal);
            dict.Add("@tdew", StringHelper.ToRateString(_tdew));

            var _tiD = UnitTool.ToLen(tiD.SiVal);
            dict.Add("@tiD", StringHelper.ToRateString(_tiD));

            var _tiM = UnitTool.ToMassPerTime(tiM.SiVal);
            dict.Add("@tiM", StringHelper.ToRateString(_tiM));

            var _tiMflux = UnitTool.ToMassPerAreaPerTime(tiMflux.SiVal);
            dict.Add("@tiMflux", StringHelper.ToRateString(_tiMflux));

            // tiMw is a mass-per-mass ratio, so its SI value is used as it is.
            var _tiMw = tiMw.SiVal;
            dict.Add("@tiMw", StringHelper.ToRateString(_tiMw));

            //uom변환 없이 SiVal값 출력
            dict.Add("@mhca", StringHelper.ToRateString(mhca));

            var _Dmax = UnitTool.ToLen(Dmax.SiVal);
            dict.Add("@Dmax", StringHelper.ToRateString(_Dmax));

            var _Mdotmax = UnitTool.ToMassPerTime(Mdotmax.SiVal);
            dict.Add("@Mdotmax", StringHelper.ToRateString(_Mdotmax));


            var _mtsoil = UnitTool.ToMass(mtsoil.SiVal);
            dict.Add("@mtsoil", StringHelper.ToRateString(_mtsoil));

            var _mtsoil_retainedoil = UnitTool.ToMass(mtsmtsoil_retainedoil.SiVal);
            dict.Add("@mtsmtsoil_retainedoil", StringHelper.ToRateString(_mtsoil_retainedoil));

            var _mtsoil_transmitted = UnitTool.ToMass(mtsoil_transmitted.SiVal);
            dict.Add("@mtsoil_transmitted", StringHelper.ToRateString(_mtsoil_transmitted));

            var _ntsoil = UnitTool.ToMass(ntsoil.SiVal);
            dict.Add("@ntsoil", StringHelper.ToAreaString(_ntsoil));

            var _vtsoil = UnitTool.ToVol(vtsoil.SiVal);
            dict.Add("@vtsoil", StringHelper.ToAreaString(_vtsoil));

            var _ztsoil = UnitTool.ToLen(ztsoil.SiVal);
            dict.Add("@ztsoil", StringHelper.ToAreaString(_ztsoil));


            // Unit labels follow the current mass display: if that display were "kg", @Lbmol would
            // read "kg/kgmol" and @PoundMol would read "kgmol".
            var tmpUnit = UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS);
            var Lbmol = string.Format("{0}/{1}mol", tmpUnit, tmpUnit);
            dict.Add("@Lbmol", Lbmol);

            var PoundMol = string.Format("{0}mol", tmpUnit);
            dict.Add("@PoundMol", PoundMol);

            // Joins the current mass, area and type-10 displays with slashes, matching the three
            // unit types declared on tiMflux.
            var TripUnit = string.Format("{0}/{1}/{2}", UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS), UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA), UnitTool.GetCurrentUnitDisplay(10));
            dict.Add("@TripUnit", TripUnit);

            // Hands the dictionary and this object to the section, which does the substitution.
            section.WireDictObject(dict, this);
        }



        #endregion 원본 코드

        public override void GetPageValues(Dictionary<string, string> dict) { }
    }
}
