/*
 * Collects the inputs and results of a water-spray curtain calculation as attributed properties
 * and fills a report document section from them. WireSection first switches the shared unit
 * manager and UnitTool to the "flow" unit system. It then converts each SI value to display units,
 * formats it, and stores it under a placeholder key in a dictionary. That dictionary goes, with
 * the section and this object, to ObjectHelper.WireDictObject. Each property's attribute names the
 * key it is read under, and names flagged IsFull are full dotted paths.
 */
using System;
using System.Collections.Generic;
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.Report.Tools;
using calnoVio.Databanks;

namespace calnoVio.Report.Model.Methods
{
    public class CalcWaterSpraysObj : SimpleCalcObject
    {
        /// <summary>
        /// Shared by theUnitSystem and WireSection, so changing it changes both the reported unit
        /// system and the one used for conversion.
        /// </summary>
        private const string modelUnitSystem = "flow";
        public CalcWaterSpraysObj(string name)
            : base(name)
        { }

        public override string theUnitSystem()
        {
            return CalcWaterSpraysObj.modelUnitSystem;
        }

        public override string Key
        {
            get { return "scenario.wcurt"; }
        }

        public override string GetDocName()
        {
            return "CalcWaterSpraysSection";
        }

        public override void WireSection(System.Windows.Documents.Section section)
        {
            ioUnit.UnitManager unm = ioUnit.UnitManager.Instance;
            // The singleton manager and the static UnitTool are both global state, so both must be
            // switched before any conversion below; otherwise values would come out in whatever
            // system was set last.
            unm.UnitSystem = CalcWaterSpraysObj.modelUnitSystem;
            UnitTool.UnitSystem = CalcWaterSpraysObj.modelUnitSystem;

            // Dictionary.Add throws ArgumentException on a repeated key, so each placeholder may
            // be added only once.
            Dictionary<string, string> dict = new Dictionary<string, string>();

            //General
            dict.Add("@Mdot", UnitTool.ToMassPerTime(Mdot.SiVal).ToString("0.000"));
            dict.Add("@tdur", UnitTool.ToTime(tdur.SiVal).ToString("0.000"));
            // AutoCM is stored as a double; any positive value renders "True", while zero or a
            // negative value renders "False", e.g. 1.0 gives "True" and 0 gives "False".
            string AutoCMStr = "False";
            if (this.AutoCM > 0)
                AutoCMStr = "True";
            dict.Add("@AutoCM", AutoCMStr);
            // Same rule as AutoCM: only a value above zero counts as on.
            string AutoddStr = "False";
            if (this.Autodd>0)
                AutoddStr = "True";
            dict.Add("@Autodd", AutoddStr);
            // Curtain
            dict.Add("@z1", UnitTool.ToLen(z1.SiVal).ToString("0.000"));
            dict.Add("@z2", UnitTool.ToLen(z2.SiVal).ToString("0.000"));
            dict.Add("@Ao", UnitTool.ToArea(Ao.SiVal).ToString("0.000"));
            dict.Add("@Qnoz", UnitTool.ToVolPerTime(Qnoz.SiVal).ToString("0.000"));
            dict.Add("@Td", UnitTool.ToTemp(Td.SiVal).ToString("0.000"));
            dict.Add("@Anoz", UnitTool.ToArea(Anoz.SiVal).ToString("0.000"));
            dict.Add("@Vnoz", UnitTool.ToVol(Vnoz.SiVal).ToString("0.000"));
            dict.Add("@Rnoz", UnitTool.ToLen(Rnoz.SiVal).ToString("0.000"));
            dict.Add("@zcurt", UnitTool.ToLen(zcurt.SiVal).ToString("0.000"));
            dict.Add("@Va", UnitTool.ToVolPerTime(Va.SiVal).ToString("0.000"));
            dict.Add("@Kg", UnitTool.ToMassPerAreaPerTime(Kg.SiVal).ToString("0.000"));
            // Dispersed Phase:
            dict.Add("@df", df.ToAreaString());
            dict.Add("@ud", UnitTool.ToLenPerTime(ud.SiVal).ToString("0.000"));
            dict.Add("@td", UnitTool.ToTime(td.SiVal).ToString("0.000"));
            // Convert.ToInt32 rounds a double to the nearest integer with ties to even, so 2.5
            // gives 2 and 3.5 gives 4; a value outside the int range throws OverflowException.
            int nnoz = Convert.ToInt32(this.Nnoz);
            dict.Add("Nnoz", nnoz.ToString()); 
            dict.Add("@Xd", UnitTool.ToLen(Xd.SiVal).ToString("0.000"));
            dict.Add("@Xd0", UnitTool.ToLen(Xd0.SiVal).ToString("0.000"));
            dict.Add("@Ad", UnitTool.ToArea(Ad.SiVal).ToString("0.000"));
            dict.Add("@Ad0", UnitTool.ToArea(Ad0.SiVal).ToString("0.000"));

            //Unit
            string MassmolAreaTime = this.GetMassmolAreaTime();
            dict.Add("@MassmolAreaTime", MassmolAreaTime);


            ObjectHelper.WireDictObject<System.Windows.Documents.Section, CalcWaterSpraysObj>(section, dict, this);
        }


        #region UnitsDisplay
        /// <summary>
        /// Joins the current mass display, the literal "mol", the area display and the time display
        /// with "/" between them; a mass display of kg, area m² and time s gives "kgmol/m²/s".
        /// </summary>
        public string GetMassmolAreaTime()
        {
            const string delimiter = "/";
            string ret = string.Empty;

            string molDis = UnitTool.GetCurrentUnitDisplay(UnitConverter.MASS);
            string lenDis = UnitTool.GetCurrentUnitDisplay(UnitConverter.AREA);
            string timeDis = UnitTool.GetCurrentUnitDisplay(UnitConverter.TIME);
            ret = molDis + "mol" + delimiter + lenDis + delimiter + timeDis;
            return ret;
        }
        #endregion
        #region AttributeProperties

        //General
        [ScDivQuantity("Mdot", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME)]
        public DivQuantity Mdot { get; set; }
        [ScQuantity("tdur", false, UnitType = UnitConverter.TIME)]
        public Quantity tdur { get; set; }
        [ScAttribute("idgas", false, true)]
        public int idgas { get; set; }
        /// <summary>
        /// Looks up idgas in the databank index and returns its name, or an empty string when the
        /// lookup gives null.
        /// </summary>
        public string Chemical
        {
            get
            {
                DatabankIndex dbi = SuperHelper.IBank.IndexAt(this.idgas);
                if (dbi != null) return dbi.Name;
                return "";                
            }
        }
        [ScVal("m", false)]
        public double m { get; set; }
        [ScVal("clim", false)]
        public double clim { get; set; }        
        [ScVal("AutoCM", false)]
        public double AutoCM { get; set; }
        [ScVal("scenario.spraynoz.o.CM", false,IsFull = true)]
        public double CM { get; set; }
        [ScVal("Autodd", false)]
        public double Autodd { get; set; }
        [ScVal("dd", false)]
        public double dd { get; set; }
        // Curtain
        [ScQuantity("z1", false, UnitType = UnitConverter.LENGTH)]// m
        public Quantity z1 { get; set; }
        [ScVal("alpha", false)]
        public double alpha { get; set; }
        [ScQuantity("z2", false, UnitType = UnitConverter.LENGTH)]// m
        public Quantity z2 { get; set; }
        [ScVal("beta", false)]
        public double beta { get; set; }
        [ScQuantity("Ao", false, UnitType = UnitConverter.AREA)]// m²
        public Quantity Ao { get; set; }
        [ScDivQuantity("Qnoz", false, UnitType1 = UnitConverter.VOLUME, UnitType2 = UnitConverter.TIME)]// m³/s
        public DivQuantity Qnoz { get; set; }
        [ScQuantity("Tnoz", false, UnitType = UnitConverter.TEMP)]// K
        public Quantity Td { get; set; }
        [ScVal("Nnoz", false)]
        public double Nnoz { get; set; }
        [ScVal("Enoz", false)]
        public double Enoz { get; set; }
        [ScQuantity("Anoz", false, UnitType = UnitConverter.AREA)]// m²
        public Quantity Anoz { get; set; }
        [ScQuantity("Vnoz", false, UnitType = UnitConverter.VOLUME)]// m³
        public Quantity Vnoz { get; set; }
        [ScQuantity("Rnoz", false, UnitType = UnitConverter.LENGTH)]// m
        public Quantity Rnoz { get; set; }
        [ScQuantity("zc", false, UnitType = UnitConverter.LENGTH)]// m
        public Quantity zcurt { get; set; }
        /// <summary>
        /// The key is a full path, so IsFull is set; it is converted as volume per time in
        /// WireSection.
        /// </summary>
        [ScDivQuantity("scenario.spraynoz.o.Va", false, IsFull = true, UnitType1 = UnitConverter.VOLUME, UnitType2 = UnitConverter.TIME)]// m³/s
        public DivQuantity Va { get; set; }
        /// <summary>
        /// Three-part unit of mass per area per time; WireSection converts it with
        /// ToMassPerAreaPerTime and applies its own "0.000" format rather than the attribute's
        /// Format.
        /// </summary>
        [ScDiv3Quantity("Kg", true, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.AREA, UnitType3 = UnitConverter.TIME, Format = "#0.000")]
        public Div3Quantity Kg { get; set; }
        // Dispersed Phase:
        [ScVal("mr", true)]
        public double mr { get; set; }
        [ScVal("rf", true)]
        public double rf { get; set; }
        [ScVal("df", true)]
        public double df { get; set; }
        [ScQuantity("ud", true, UnitType = UnitConverter.VELOCITY)] // m / s
        public Quantity ud { get; set; }
        [ScQuantity("scenario.spraynoz.o.td", false, IsFull = true, UnitType = UnitConverter.TIME)]
        public Quantity td { get; set; }
        [ScQuantity("Xd", true, UnitType = UnitConverter.LENGTH)]// m
        public Quantity Xd { get; set; }
        [ScQuantity("Xd0", true, UnitType = UnitConverter.LENGTH)]// m
        public Quantity Xd0 { get; set; }
        [ScQuantity("Ad", true, UnitType = UnitConverter.AREA)]// m²
        public Quantity Ad { get; set; }
        [ScQuantity("Ad0", true, UnitType = UnitConverter.AREA)]// m²
        public Quantity Ad0 { get; set; }

        public override Quantity RequiredArea
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public override DivQuantity ReliefRate
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public override double Coeff
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }
        #endregion

        /// <summary>
        /// Adds nothing to the passed dictionary; this report supplies its values through
        /// WireSection.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }
    }
}
