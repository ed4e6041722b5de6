/*
 * Turns one pool fire scenario's stored results into a filled WPF flow-document section. The
 * properties are tied to database keys through the Sc attributes. Nearly every output has a twin
 * under a "di." key whose property name starts with d, and WireSection reads both. WireSection
 * sets the "hazards" unit system globally, fills the object table's placeholders and reads the
 * scenario's thermal method flags. It then trims the four fatality tables to the enabled columns
 * and rebuilds eight row groups by cloning each group's first row once per data row. Finally it
 * keeps one pool shape row group and hands the section to the base class.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System.Windows;
using System.Windows.Controls;
using System;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.Security.AccessControl;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Markup;
using System.Windows.Ink;
using System.Runtime.CompilerServices;
using System.Windows.Threading;
using System.Xml.Linq;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Overrides the unit system, key, document name and section wiring of SimpleCalcObject, and
    /// adds the attribute-bound inputs and results that WireSection lays out.
    /// </summary>
    public class PoolFiresObj : SimpleCalcObject
    {
        /// <summary>
        /// Returned by theUnitSystem and also written into UnitManager and UnitTool at the start of
        /// WireSection. Both read this one constant, so the reported system and the system used for
        /// formatting always agree.
        /// </summary>
        private const string modelUnitSystem="hazards";
        public PoolFiresObj(string name)
            : base(name)
        {
        }

        public override string theUnitSystem()
        {
            return modelUnitSystem;
        }

        /// <summary>
        /// This key identifies the object type. The scenario's data lives under
        /// "{Name}.scenario...." entries in the database.
        /// </summary>
        public override string Key
        {
            // The same for every instance. Only Name tells scenarios apart, and WireSection uses
            // it to build keys such as "{Name}.scenario.i.Thm".
            get { return "scenario.hcfp"; }
        }

        public override string GetDocName()
        {
            return "CalcPoolFiresSection";
        }

        /// <summary>
        /// No Sc attribute is attached, unlike the properties that follow.
        /// </summary>
        public bool LinkedToPoolFires { get; set; }
        /// <summary>
        /// Its key already contains the "scenario.i." segment, while the other keys here are short
        /// names such as "Tr" and "Md".
        /// </summary>
        [ScAttribute("scenario.i.Surf",false,true,IsFull = true)]
        public string SpillSurface { get; set; }       
        [ScQuantity("Tr", false, UnitType = UnitConverter.TEMP)]
        public Quantity Temp { get; set; }
        /// <summary>
        /// A DivQuantity of mass over time. WireSection uses its single SiVal and shows it through
        /// ToMassPerTime.
        /// </summary>
        [ScDivQuantity("Md", false, UnitType1 = UnitConverter.MASS,UnitType2=UnitConverter.TIME)]
        public DivQuantity Mdot { get; set; }
        [ScQuantity("td", false, UnitType = UnitConverter.TIME)]
        public Quantity Dur { get; set; }
        /// <summary>
        /// From here most outputs come in pairs. A key with the "di." prefix binds the property of
        /// the same name with a leading d, and WireSection formats both alike; for example, It and
        /// dIt both go through ToTime with "#,0.00".
        /// </summary>
        [ScQuantity("It", false, UnitType=UnitConverter.TIME,IsOutput=true)]
        public Quantity It { get; set; }
        [ScQuantity("di.It", false, UnitType=UnitConverter.TIME,IsOutput=true)]
        public Quantity dIt { get; set; }
        /// <summary>
        /// fireDur and dfireDur are times like It and are converted with ToTime. Values of one unit
        /// type share one converter, whether input or output.
        /// </summary>
        [ScQuantity("fireDur", false, UnitType=UnitConverter.TIME,IsOutput=true)]
        public Quantity fireDur { get; set; }
        [ScQuantity("di.fireDur", false, UnitType = UnitConverter.TIME, IsOutput = true)]
        public Quantity dfireDur { get; set; }
        /// <summary>
        /// Tflame and dTflame go through ToTemp, the same converter as the input Temp.
        /// </summary>
        [ScQuantity("Tflame", false, UnitType=UnitConverter.TEMP,IsOutput=true)]
        public Quantity Tflame { get; set; }
        [ScQuantity("di.Tflame", false, UnitType = UnitConverter.TEMP, IsOutput = true)]
        public Quantity dTflame { get; set; }
        /// <summary>
        /// The data source is in BTU per ft-based units rather than SI. SiVal is converted to power
        /// per area for display.
        /// </summary>
        [ScDivQuantity("Eb", false, DataSourceIsSI=false,UnitType1=UnitConverter.ENERGY,UnitType2=0,Unit1=UnitConverter.BTU,Unit2=UnitConverter.FEET,IsOutput=true)]
        public DivQuantity Eb { get; set; }
        [ScDivQuantity("di.Eb", false, DataSourceIsSI = false, UnitType1 = UnitConverter.ENERGY, UnitType2 = 0, Unit1 = UnitConverter.BTU, Unit2 = UnitConverter.FEET, IsOutput = true)]
        public DivQuantity dEb { get; set; }
        /// <summary>
        /// Bound with ScVal as a plain double, so it carries no unit and has no SiVal for UnitTool
        /// to convert.
        /// </summary>
        [ScVal("Lfrac", false, IsOutput = true)]
        public double Lfrac { get; set; }
        [ScVal("di.Lfrac", false, IsOutput = true)]
        public double dLfrac { get; set; }
        /// <summary>
        /// Lf, Zf and Drag and their d twins are all lengths. They share ToLen and the two grouped
        /// decimals of the object table.
        /// </summary>
        [ScQuantity("Lf", false, UnitType=UnitConverter.LENGTH,IsOutput=true)]
        public Quantity Lf { get; set; }
        [ScQuantity("di.Lf", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public Quantity dLf { get; set; }
        [ScQuantity("Zf", false, UnitType=UnitConverter.LENGTH,IsOutput=true)]
        public Quantity Zf { get; set; }
        [ScQuantity("di.Zf", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public Quantity dZf { get; set; }
        /// <summary>
        /// The property name need not match its key: theta is bound to "Th" and dtheta to "di.Th".
        /// </summary>
        [ScVal("Th", false, IsOutput = true)]
        public double theta { get; set; }
        [ScVal("di.Th", false, IsOutput = true)]
        public double dtheta { get; set; }
        [ScQuantity("Dr", false, UnitType=UnitConverter.LENGTH,IsOutput=true)]
        public Quantity Drag { get; set; }
        [ScQuantity("di.Dr", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public Quantity dDrag { get; set; }

        /// <summary>
        /// IsRect is 1.0 for a rectangular pool. Any other value is shown as circular.
        /// </summary>
        private double rect = 0;
        /// <summary>
        /// The backing field starts at 0. If nothing assigns IsRect, WireSection treats the pool as
        /// circular and removes trg_pool_rect.
        /// </summary>
        [ScVal("Rect", false, IsOutput = true)]
        public double IsRect { get { return rect; } set { rect = value; } }
        [ScVal("di.Rect", false, IsOutput = true)]
        public double dIsRect { get; set; }
        /// <summary>
        /// DikeWidth, DikeLength and DikeDia (keys RectW, RectL and tiD) are all formatted into the
        /// object-table placeholders whatever the shape. The shape only decides which row group
        /// stays in table_pool.
        /// </summary>
        [ScQuantity("RectW", false, UnitType=UnitConverter.LENGTH,IsOutput=true)]
        public Quantity DikeWidth { get; set; }
        [ScQuantity("RectL", false, UnitType=UnitConverter.LENGTH,IsOutput=true)]
        public Quantity DikeLength { get; set; }
        [ScQuantity("di.RectW", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public Quantity dDikeWidth { get; set; }
        [ScQuantity("di.RectL", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public Quantity dDikeLength { get; set; }
        [ScQuantity("tiD", false, UnitType=UnitConverter.LENGTH,IsOutput=true)]
        public Quantity DikeDia { get; set; }
        [ScQuantity("di.tiD", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public Quantity dDikeDia { get; set; }
        [ScDiv3Quantity("Bflux", false, UnitType1=UnitConverter.MASS,UnitType2=UnitConverter.TIME,UnitType3=0,IsOutput=true)]
        public Div3Quantity Bflux { get; set; }
        [ScDiv3Quantity("di.Bflux", false, UnitType1 = UnitConverter.MASS, UnitType2 = UnitConverter.TIME, UnitType3 = 0, IsOutput = true)]
        public Div3Quantity dBflux { get; set; }

        [ScQuantity("Flux(z)", false, UnitType=UnitConverter.LENGTH,Format="0.0000",IsOutput=true)]
        public Quantity zt { get; set; }                
        /// <summary>
        /// Xflux (key Xhaz), FmF, TauF and FluX together make the rows of trg_immeDistance, with
        /// entry j of each list in row j.
        /// </summary>
        [ScQuantityList("Xhaz", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public List<Quantity> Xflux { get; set; }
        /// <summary>
        /// FmF and TauF are plain double lists. They are printed as stored, with three decimals and
        /// no unit conversion, so 0.12345 shows as "0.123".
        /// </summary>
        [ScAttribute("Flux(F)", false, true, IsOutput = true)]
        public List<double> FmF { get; set; }
        [ScAttribute("Flux(T)", false, true, IsOutput = true)]
        public List<double> TauF { get; set; }    
        /// <summary>
        /// Like Eb, the source values of this list are in BTU and feet. Each one is shown through
        /// ToPowerPerArea with three decimals.
        /// </summary>
        [ScDivQuantityList("Flux(X)", false, IsOutput = true, UnitType1 = UnitConverter.ENERGY, UnitType2 = 0, DataSourceIsSI = false, Unit1 = UnitConverter.BTU, Unit2 = UnitConverter.FEET)]
        public List<DivQuantity> FluX { get; set; }
        /// <summary>
        /// The seven Fence lists make the rows of trg_immeEstimate, with entry j of each in row j.
        /// xfence uses two decimals and the other lengths use three.
        /// </summary>
        [ScQuantityList("Fence(X)", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public List<Quantity> xfence { get; set; }
        [ScQuantityList("Fence(Y)", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public List<Quantity> yfence { get; set; }
        [ScQuantityList("Fence(Z)", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public List<Quantity> zfence { get; set; }
        /// <summary>
        /// FenceR is a length like the fence coordinates and is shown with three decimals after
        /// ToLen.
        /// </summary>
        [ScQuantityList("Fence(R)", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public List<Quantity> FenceR { get; set; }
        [ScAttribute("Fence(F)", false, true, IsOutput = true)]
        public List<double> FmFence { get; set; }
        [ScAttribute("Fence(T)", false, true, IsOutput = true)]
        public List<double> TauFence { get; set; }
        /// <summary>
        /// Like FluX and Eb, FenceFlux is stored in BTU and feet and shown through ToPowerPerArea.
        /// </summary>
        [ScDivQuantityList("Fence(Flux)", false, IsOutput = true, UnitType1 = UnitConverter.ENERGY, UnitType2 = 0, DataSourceIsSI = false, Unit1 = UnitConverter.BTU, Unit2 = UnitConverter.FEET)]
        public List<DivQuantity> FenceFlux { get; set; }                
        [ScAttribute("Fatality", false, true,IsOutput=true)]
        public List<double> Fatality { get; set; }
        [ScAttribute("Fatality", false, true,IsOutput=true)]
        public List<double> Fatalityu { get; set; }
        /// <summary>
        /// Y0 to Y5 are bound to keys ending in d and feed the downwind fatality tables. Y1 to Y5
        /// each fill one method column there.
        /// </summary>
        [ScAttribute("Y0d", false, true, IsOutput = true)]
        public List<double> Y0 { get; set; }
        [ScAttribute("Y1d", false, true, IsOutput = true)]
        public List<double> Y1 { get; set; }
        [ScAttribute("Y2d", false, true, IsOutput = true)]
        public List<double> Y2 { get; set; }
        [ScAttribute("Y3d", false, true, IsOutput = true)]
        public List<double> Y3 { get; set; }
        [ScAttribute("Y4d", false, true, IsOutput = true)]
        public List<double> Y4 { get; set; }
        [ScAttribute("Y5d", false, true, IsOutput = true)]
        public List<double> Y5 { get; set; }
        /// <summary>
        /// The u lists are the upwind counterparts. They fill table_ImmeUpwind under the same flags
        /// as their downwind twins; for example, Y5u is written only when user is 1.
        /// </summary>
        [ScAttribute("Y0u", false, true, IsOutput = true)]
        public List<double> Y0u { get; set; }
        [ScAttribute("Y1u", false, true, IsOutput = true)]
        public List<double> Y1u { get; set; }
        [ScAttribute("Y2u", false, true, IsOutput = true)]
        public List<double> Y2u { get; set; }
        [ScAttribute("Y3u", false, true, IsOutput = true)]
        public List<double> Y3u { get; set; }
        [ScAttribute("Y4u", false, true, IsOutput = true)]
        public List<double> Y4u { get; set; }
        [ScAttribute("Y5u", false, true, IsOutput = true)]
        public List<double> Y5u { get; set; }
        /// <summary>
        /// The "di." group below mirrors the immediate series one for one and fills the delayed
        /// distance, estimate, downwind and upwind tables.
        /// </summary>
        [ScQuantity("di.Flux(z)", false, UnitType = UnitConverter.LENGTH, Format = "0.0000", IsOutput = true)]
        public Quantity dzt { get; set; }
        [ScQuantityList("di.Xhaz", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public List<Quantity> dXflux { get; set; }
        [ScAttribute("di.Flux(F)", false, true, IsOutput = true)]
        public List<double> dFmF { get; set; }
        [ScAttribute("di.Flux(T)", false, true, IsOutput = true)]
        public List<double> dTauF { get; set; }
        [ScDivQuantityList("di.Flux(X)", false, IsOutput = true, UnitType1 = UnitConverter.ENERGY, UnitType2 = 0, DataSourceIsSI = false, Unit1 = UnitConverter.BTU, Unit2 = UnitConverter.FEET)]
        public List<DivQuantity> dFluX { get; set; }
        [ScQuantityList("di.Fence(X)", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public List<Quantity> dxfence { get; set; }
        [ScQuantityList("di.Fence(Y)", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public List<Quantity> dyfence { get; set; }
        [ScQuantityList("di.Fence(Z)", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public List<Quantity> dzfence { get; set; }
        [ScQuantityList("di.Fence(R)", false, UnitType = UnitConverter.LENGTH, IsOutput = true)]
        public List<Quantity> dFenceR { get; set; }
        [ScAttribute("di.Fence(F)", false, true, IsOutput = true)]
        public List<double> dFmFence { get; set; }
        [ScAttribute("di.Fence(T)", false, true, IsOutput = true)]
        public List<double> dTauFence { get; set; }
        [ScDivQuantityList("di.Fence(Flux)", false, IsOutput = true, UnitType1 = UnitConverter.ENERGY, UnitType2 = 0, DataSourceIsSI = false, Unit1 = UnitConverter.BTU, Unit2 = UnitConverter.FEET)]
        public List<DivQuantity> dFenceFlux { get; set; }
        /// <summary>
        /// dFatality and dFatalityu hold fractions like their immediate twins and are shown as
        /// percentages in the delayed tables.
        /// </summary>
        [ScAttribute("di.Fatality", false, true, IsOutput = true)]
        public List<double> dFatality { get; set; }
        [ScAttribute("di.Fatality", false, true, IsOutput = true)]
        public List<double> dFatalityu { get; set; }
        [ScAttribute("di.Y0d", false, true, IsOutput = true)]
        public List<double> dY0 { get; set; }
        [ScAttribute("di.Y1d", false, true, IsOutput = true)]
        public List<double> dY1 { get; set; }
        [ScAttribute("di.Y2d", false, true, IsOutput = true)]
        public List<double> dY2 { get; set; }
        [ScAttribute("di.Y3d", false, true, IsOutput = true)]
        public List<double> dY3 { get; set; }
        [ScAttribute("di.Y4d", false, true, IsOutput = true)]
        public List<double> dY4 { get; set; }
        [ScAttribute("di.Y5d", false, true, IsOutput = true)]
        public List<double> dY5 { get; set; }
        [ScAttribute("di.Y0u", false, true, IsOutput = true)]
        public List<double> dY0u { get; set; }
        [ScAttribute("di.Y1u", false, true, IsOutput = true)]
        public List<double> dY1u { get; set; }
        [ScAttribute("di.Y2u", false, true, IsOutput = true)]
        public List<double> dY2u { get; set; }
        [ScAttribute("di.Y3u", false, true, IsOutput = true)]
        public List<double> dY3u { get; set; }
        [ScAttribute("di.Y4u", false, true, IsOutput = true)]
        public List<double> dY4u { get; set; }
        [ScAttribute("di.Y5u", false, true, IsOutput = true)]
        public List<double> dY5u { get; set; }
        /// <summary>
        /// Expects a freshly loaded section. It reads the first row of each row group as that
        /// group's template and then clears the group, so after one call those first rows are data
        /// rows or gone. Only the object-table region is guarded, so a null result list throws
        /// NullReferenceException out of the method.
        /// </summary>
        public override void WireSection(System.Windows.Documents.Section sec)
        {
            // The unit system is set on both the UnitManager singleton and UnitTool before any
            // value is formatted. Every ToLen/ToTemp call below depends on it. The setting is
            // global and stays in effect after this method returns.
            UnitManager.Instance.UnitSystem = modelUnitSystem;
            ScObj.UnitTool.UnitSystem = modelUnitSystem;
            #region Wire Object table values
            // The object table is optional. If the first block is not a Table, or any quantity is
            // null, the empty catch skips only this region and the rest of the section is still
            // filled.
            try
            {
                var objTable = (sec.Blocks.FirstBlock as Table).FindName("trg_Objects") as TableRowGroup;
                if (objTable != null)
                {
                    // The flag arguments are passed through to WireObjects unchanged. Their
                    // meaning is defined by the base class.
                    this.WireObjects(objTable, true, false, true, true, false);
                    Dictionary<string, string> staticsInTable = new Dictionary<string, string>();
                    // Each "@Name" key is a placeholder in the section XAML, which WireDict
                    // replaces with the formatted text. Keys with a "d" prefix hold the
                    // delayed-ignition values. "#,0.00" groups thousands, so 12345.678 becomes
                    // "12,345.68".
                    staticsInTable.Add("@Temp", UnitTool.ToTemp(Temp.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@Mdot", UnitTool.ToMassPerTime(Mdot.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@Dur", UnitTool.ToTime(Dur.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@It", UnitTool.ToTime(It.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@dIt", UnitTool.ToTime(dIt.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@fireDur", UnitTool.ToTime(fireDur.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@dfireDur", UnitTool.ToTime(dfireDur.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@Tflame", UnitTool.ToTemp(Tflame.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@dTflame", UnitTool.ToTemp(dTflame.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@Eb", UnitTool.ToPowerPerArea(Eb.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@dEb", UnitTool.ToPowerPerArea(dEb.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@Lf", UnitTool.ToLen(Lf.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@dLf", UnitTool.ToLen(dLf.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@Zf", UnitTool.ToLen(Zf.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@dZf", UnitTool.ToLen(dZf.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@Drag", UnitTool.ToLen(Drag.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@dDrag", UnitTool.ToLen(dDrag.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@Bflux", UnitTool.ToMassPerAreaPerTime(Bflux.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@dBflux", UnitTool.ToMassPerAreaPerTime(dBflux.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@DikeWidth", UnitTool.ToLen(DikeWidth.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@dDikeWidth", UnitTool.ToLen(dDikeWidth.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@DikeLength", UnitTool.ToLen(DikeLength.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@dDikeLength", UnitTool.ToLen(dDikeLength.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@DikeDia", UnitTool.ToLen(DikeDia.SiVal).ToString("#,0.00"));
                    staticsInTable.Add("@dDikeDia", UnitTool.ToLen(dDikeDia.SiVal).ToString("#,0.00"));
                    ObjectHelper.WireDict(sec, staticsInTable);
                }
            }
            catch { }
            #endregion
            #region immediate ignition results
            // The thermal hazard id is looked up by this scenario's name. Its flags (user, fp, fu,
            // 1st, 2nd) default to 0, so a missing flag counts as off: that column is removed and
            // its list is not written.
            string haz_id = db.GetDesc(String.Format("{0}.scenario.i.Thm", this.Name), "");
            // Each flag is later compared with exactly 1, so any other stored value, such as 2,
            // counts as off.
            int user = db.GetInt(String.Format("{0}.thermal.i.user", haz_id), 0);
            int fp = db.GetInt(String.Format("{0}.thermal.i.fp", haz_id), 0);
            int fu = db.GetInt(String.Format("{0}.thermal.i.fu", haz_id), 0);
            int cal1 = db.GetInt(String.Format("{0}.thermal.i.1st", haz_id), 0);
            int cal2 = db.GetInt(String.Format("{0}.thermal.i.2nd", haz_id), 0);
            //downwind
            var immeDistanceTable = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_immeDistance");
            // The first row of each row group is the template. It is serialized before the group
            // is cleared and re-parsed once per data row, because a WPF TableRow can only belong
            // to one parent. This needs at least one row in the XAML, or Rows[0] throws.
            string immeDistanceTypestr = XamlWriter.Save(immeDistanceTable.Rows[0]);
            immeDistanceTable.Rows.Clear();

            var immeEstimateTable = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_immeEstimate");
            string immeEstimateTypestr = XamlWriter.Save(immeEstimateTable.Rows[0]);
            immeEstimateTable.Rows.Clear();

            var immeDownwindT = sec.FindName("table_ImmeDownwind") as Table;
            List<int> removeColumn = new List<int>();
            // Columns are listed highest index first (5 down to 1), so ColumnRemover can drop them
            // one at a time without later indexes shifting onto the wrong column. The same list is
            // reused for all four fatality tables, so their column layouts must match.
            if (user != 1) removeColumn.Add(5);
            if (cal1 != 1) removeColumn.Add(4);
            if (cal2 != 1) removeColumn.Add(3);
            if (fu != 1) removeColumn.Add(2);
            if (fp != 1) removeColumn.Add(1);

            // A fresh copy of removeColumn is passed to each table, so changes the remover makes
            // to its list cannot affect the next table. The row template is captured only after
            // columns are removed, so rows cloned from it already lack the removed cells.
            var immeDownwindTable = ColumnRemover.RemoveColumn(immeDownwindT, new List<int>(removeColumn), "CalImmeDownwind", "trg_immeDownwind");
            
            string immeDownwindTypestr = XamlWriter.Save(immeDownwindTable.Rows[0]);
            immeDownwindTable.Rows.Clear();

            //upwind

            var immeUpwindT = sec.FindName("table_ImmeUpwind") as Table;
            var immeUpwindTable = ColumnRemover.RemoveColumn(immeUpwindT, new List<int>(removeColumn), "CalImmeUpwind", "trg_immeUpwind");
            string immeUpwindTypeStr = XamlWriter.Save(immeUpwindTable.Rows[0]);
            immeUpwindTable.Rows.Clear();
            //delay downwind
            var delayDownwindT = sec.FindName("table_DelayDownwind") as Table;
            var delayDownwindTable = ColumnRemover.RemoveColumn(delayDownwindT, new List<int>(removeColumn), "CalDelayDownwind", "trg_delayDownwind");
            string delayDownwindTypeStr = XamlWriter.Save(delayDownwindTable.Rows[0]);
            delayDownwindTable.Rows.Clear();
            //delay upwind
            var delayUpwindT = sec.FindName("table_DelayUpwind") as Table;
            var delayUpwindTable = ColumnRemover.RemoveColumn(delayUpwindT, new List<int>(removeColumn), "CalDelayUpwind", "trg_delayUpwind");
            
            string delayUpwindTypeStr = XamlWriter.Save(delayUpwindTable.Rows[0]);
            delayUpwindTable.Rows.Clear();

            // The delayed distance and estimate row groups are prepared the same way as the
            // immediate ones and also keep all their columns.
            var delayDistanceTable = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_delayDistance");
            string delayDistanceTypestr = XamlWriter.Save(delayDistanceTable.Rows[0]);
            delayDistanceTable.Rows.Clear();

            var delayEstimateTable = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_delayestimate");
            string delayEstimateTypestr = XamlWriter.Save(delayEstimateTable.Rows[0]);
            delayEstimateTable.Rows.Clear();
            // The four distance and fence loops index the sibling lists by the count of the first
            // list only. Each sibling must have at least that many entries, or indexing throws.
            for (int j = 0; j < this.Xflux.Count; j++)
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                // Distances use two decimals. Factors and fluxes use three.
                dict.Add("@Xflux", UnitTool.ToLen(this.Xflux[j].SiVal).ToString("0.00"));
                dict.Add("@FmF", this.FmF[j].ToString("0.000"));
                dict.Add("@TauF", this.TauF[j].ToString("0.000"));
                dict.Add("@FluX", UnitTool.ToPowerPerArea(this.FluX[j].SiVal).ToString("0.000"));

                var row = XamlReader.Parse(immeDistanceTypestr) as TableRow;
                ObjectHelper.WireDict<TableRow>(row, dict);
                immeDistanceTable.Rows.Add(row);
            }
            // xfence.Count alone sets how many estimate rows are built. With no fence points the
            // group is left empty.
            for (int j = 0; j < this.xfence.Count; j++)
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("@xfence", UnitTool.ToLen(this.xfence[j].SiVal).ToString("0.00"));
                dict.Add("@yfence", UnitTool.ToLen(this.yfence[j].SiVal).ToString("0.000"));
                dict.Add("@zfence", UnitTool.ToLen(this.zfence[j].SiVal).ToString("0.000"));
                dict.Add("@FenceR", UnitTool.ToLen(this.FenceR[j].SiVal).ToString("0.000"));
                dict.Add("@FmFence", this.FmFence[j].ToString("0.000"));
                dict.Add("@TauFence", this.TauFence[j].ToString("0.000"));
                dict.Add("@FenceFlux", UnitTool.ToPowerPerArea(this.FenceFlux[j].SiVal).ToString("0.000"));

                var row = XamlReader.Parse(immeEstimateTypestr) as TableRow;
                ObjectHelper.WireDict<TableRow>(row, dict);
                immeEstimateTable.Rows.Add(row);
            }
            // The delayed loops take their counts from dXflux and dxfence, so the immediate and
            // delayed tables can have different numbers of rows.
            for (int j = 0; j < this.dXflux.Count; j++)
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("@dXflux", UnitTool.ToLen(this.dXflux[j].SiVal).ToString("0.00"));
                dict.Add("@dFmF", this.dFmF[j].ToString("0.000"));
                dict.Add("@dTauF", this.dTauF[j].ToString("0.000"));
                dict.Add("@dFluX", UnitTool.ToPowerPerArea(this.dFluX[j].SiVal).ToString("0.000"));

                var row = XamlReader.Parse(delayDistanceTypestr) as TableRow;
                ObjectHelper.WireDict<TableRow>(row, dict);
                delayDistanceTable.Rows.Add(row);
            }
            for (int j = 0; j < this.dxfence.Count; j++)
            {
                Dictionary<string, string> dict = new Dictionary<string, string>();
                dict.Add("@dxfence", UnitTool.ToLen(this.dxfence[j].SiVal).ToString("0.00"));
                dict.Add("@dyfence", UnitTool.ToLen(this.dyfence[j].SiVal).ToString("0.000"));
                dict.Add("@dzfence", UnitTool.ToLen(this.dzfence[j].SiVal).ToString("0.000"));
                dict.Add("@dFenceR", UnitTool.ToLen(this.dFenceR[j].SiVal).ToString("0.000"));
                dict.Add("@dFmFence", this.dFmFence[j].ToString("0.000"));
                dict.Add("@dTauFence", this.dTauFence[j].ToString("0.000"));
                dict.Add("@dFenceFlux", UnitTool.ToPowerPerArea(this.dFenceFlux[j].SiVal).ToString("0.000"));

                var row = XamlReader.Parse(delayEstimateTypestr) as TableRow;
                ObjectHelper.WireDict<TableRow>(row, dict);
                delayEstimateTable.Rows.Add(row);
            }
            //downwind table
            var downwindDictList = new List<Dictionary<string, string>>();
            //fatality
            for (int j = 0; j < this.Fatality.Count; j++)
            {
                Dictionary<string, string> dict;
                // Rows are built column by column, not row by row. Each list can have a different
                // length, so a dictionary for row j is created by the first list that reaches j.
                // Later lists add their key to that same dictionary. The row count is the length
                // of the longest list. If Fatality has 3 entries and Y5 has 5, rows 4 and 5 have
                // no @Fatality key.
                if (downwindDictList.Count <= j)
                {
                    dict = new Dictionary<string, string>();
                    downwindDictList.Add(dict);
                }
                else
                {
                    dict = downwindDictList[j];
                }
                // Fatality is stored as a fraction and shown as a percentage. For example, 0.0123
                // becomes "1.23".
                dict.Add("@Fatality", (this.Fatality[j] * 100).ToString("0.00"));
            }
            // Each Y list is only written when its method flag is 1, which matches the columns
            // kept above. The flag-to-list pairs are user with Y5, cal1 with Y3, cal2 with Y4, fu
            // with Y1 and fp with Y2. Y0 is never written.
            if (user == 1)
            {
                // Each list adds only its own key, once per index, so Dictionary.Add never meets a
                // duplicate key within a row.
                for (int j = 0; j < this.Y5.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (downwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        downwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = downwindDictList[j];
                    }
                    // The Y values are plain doubles, not Quantities, yet they are still passed
                    // through ToLen. This means the stored numbers are treated as SI lengths.
                    dict.Add("@Y5", UnitTool.ToLen(this.Y5[j]).ToString("0.000"));
                }
            }
            // The order of these blocks only decides which list creates a row's dictionary. Where
            // a value lands is fixed by its key in the template row.
            if (cal1 == 1)
            {
                for (int j = 0; j < this.Y3.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (downwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        downwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = downwindDictList[j];
                    }
                    dict.Add("@Y3", UnitTool.ToLen(this.Y3[j]).ToString("0.000"));
                }
            }
            if (cal2 == 1)
            {
                for (int j = 0; j < this.Y4.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (downwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        downwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = downwindDictList[j];
                    }
                    dict.Add("@Y4", UnitTool.ToLen(this.Y4[j]).ToString("0.000"));
                }
            }
            if (fu == 1)
            {
                for (int j = 0; j < this.Y1.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (downwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        downwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = downwindDictList[j];
                    }
                    dict.Add("@Y1", UnitTool.ToLen(this.Y1[j]).ToString("0.000"));
                }
            }
            if (fp == 1)
            {
                for (int j = 0; j < this.Y2.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (downwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        downwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = downwindDictList[j];
                    }
                    dict.Add("@Y2", UnitTool.ToLen(this.Y2[j]).ToString("0.000"));
                }
            }

            // Rows are appended in list order, so row j shows index j of every series that has an
            // entry there.
            foreach (Dictionary<string, string> dict in downwindDictList)
            {
                // Each row is parsed from the template saved after ColumnRemover ran, so its cells
                // already match the kept columns.
                var row = XamlReader.Parse(immeDownwindTypestr) as TableRow;
                ObjectHelper.WireDict<TableRow>(row, dict);
                immeDownwindTable.Rows.Add(row);
            }
            //Upwind table
            var upwindDictList = new List<Dictionary<string, string>>();
            //fatality
            for (int j = 0; j < this.Fatalityu.Count; j++)
            {
                Dictionary<string, string> dict;
                if (upwindDictList.Count <= j)
                {
                    dict = new Dictionary<string, string>();
                    upwindDictList.Add(dict);
                }
                else
                {
                    dict = upwindDictList[j];
                }
                // For example, 0.5 becomes "50.00".
                dict.Add("@Fatalityu", (this.Fatalityu[j] * 100).ToString("0.00"));
            }
            if (user == 1)
            {
                for (int j = 0; j < this.Y5u.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (upwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        upwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = upwindDictList[j];
                    }
                    dict.Add("@Y5u", UnitTool.ToLen(this.Y5u[j]).ToString("0.000"));
                }
            }
            if (cal1 == 1)
            {
                for (int j = 0; j < this.Y3u.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (upwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        upwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = upwindDictList[j];
                    }
                    dict.Add("@Y3u", UnitTool.ToLen(this.Y3u[j]).ToString("0.000"));
                }
            }
            if (cal2 == 1)
            {
                for (int j = 0; j < this.Y4u.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (upwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        upwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = upwindDictList[j];
                    }
                    dict.Add("@Y4u", UnitTool.ToLen(this.Y4u[j]).ToString("0.000"));
                }
            }
            if (fu == 1)
            {
                for (int j = 0; j < this.Y1u.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (upwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        upwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = upwindDictList[j];
                    }
                    dict.Add("@Y1u", UnitTool.ToLen(this.Y1u[j]).ToString("0.000"));
                }
            }
            if (fp == 1)
            {
                for (int j = 0; j < this.Y2u.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (upwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        upwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = upwindDictList[j];
                    }
                    dict.Add("@Y2u", UnitTool.ToLen(this.Y2u[j]).ToString("0.000"));
                }
            }
            // Upwind rows are parsed from their own template and added to the row group returned
            // for table_ImmeUpwind, so the upwind and downwind tables can differ in row count.
            foreach (Dictionary<string, string> dict in upwindDictList)
            {
                var row = XamlReader.Parse(immeUpwindTypeStr) as TableRow;
                ObjectHelper.WireDict<TableRow>(row, dict);
                immeUpwindTable.Rows.Add(row);
            }
            //delay downwind table

            var delayDownwindDictList = new List<Dictionary<string, string>>();
            //fatality
            for (int j = 0; j < this.dFatality.Count; j++)
            {
                Dictionary<string, string> dict;
                if (delayDownwindDictList.Count <= j)
                {
                    dict = new Dictionary<string, string>();
                    delayDownwindDictList.Add(dict);
                }
                else
                {
                    dict = delayDownwindDictList[j];
                }
                // Rounding happens after scaling, so 0.99999 becomes 99.999 and is shown as
                // "100.00".
                dict.Add("@dFatality", (this.dFatality[j] * 100).ToString("0.00"));
            }
            if (user == 1)
            {
                for (int j = 0; j < this.dY5.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (delayDownwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        delayDownwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = delayDownwindDictList[j];
                    }
                    dict.Add("@dY5", UnitTool.ToLen(this.dY5[j]).ToString("0.000"));
                }
            }
            if (cal1 == 1)
            {
                for (int j = 0; j < this.dY3.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (delayDownwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        delayDownwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = delayDownwindDictList[j];
                    }
                    dict.Add("@dY3", UnitTool.ToLen(this.dY3[j]).ToString("0.000"));
                }
            }
            if (cal2 == 1)
            {
                for (int j = 0; j < this.dY4.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (delayDownwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        delayDownwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = delayDownwindDictList[j];
                    }
                    dict.Add("@dY4", UnitTool.ToLen(this.dY4[j]).ToString("0.000"));
                }
            }
            if (fu == 1)
            {
                for (int j = 0; j < this.dY1.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (delayDownwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        delayDownwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = delayDownwindDictList[j];
                    }
                    dict.Add("@dY1", UnitTool.ToLen(this.dY1[j]).ToString("0.000"));
                }
            }
            if (fp == 1)
            {
                for (int j = 0; j < this.dY2.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (delayDownwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        delayDownwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = delayDownwindDictList[j];
                    }
                    dict.Add("@dY2", UnitTool.ToLen(this.dY2[j]).ToString("0.000"));
                }
            }

            foreach (Dictionary<string, string> dict in delayDownwindDictList)
            {
                var row = XamlReader.Parse(delayDownwindTypeStr) as TableRow;
                ObjectHelper.WireDict<TableRow>(row, dict);
                delayDownwindTable.Rows.Add(row);
            }



            //Delay upwind table
            var delayUpwindDictList = new List<Dictionary<string, string>>();
            //fatality
            for (int j = 0; j < this.dFatalityu.Count; j++)
            {
                // As in the other three tables, row j of table_DelayUpwind holds index j of
                // dFatalityu and of each enabled d...u list.
                Dictionary<string, string> dict;
                if (delayUpwindDictList.Count <= j)
                {
                    dict = new Dictionary<string, string>();
                    delayUpwindDictList.Add(dict);
                }
                else
                {
                    dict = delayUpwindDictList[j];
                }
                dict.Add("@dFatalityu", (this.dFatalityu[j] * 100).ToString("0.00"));
            }
            if (user == 1)
            {
                for (int j = 0; j < this.dY5u.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (delayUpwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        delayUpwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = delayUpwindDictList[j];
                    }
                    dict.Add("@dY5u", UnitTool.ToLen(this.dY5u[j]).ToString("0.000"));
                }
            }
            if (cal1 == 1)
            {
                for (int j = 0; j < this.dY3u.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (delayUpwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        delayUpwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = delayUpwindDictList[j];
                    }
                    dict.Add("@dY3u", UnitTool.ToLen(this.dY3u[j]).ToString("0.000"));
                }
            }
            if (cal2 == 1)
            {
                for (int j = 0; j < this.dY4u.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (delayUpwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        delayUpwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = delayUpwindDictList[j];
                    }
                    dict.Add("@dY4u", UnitTool.ToLen(this.dY4u[j]).ToString("0.000"));
                }
            }
            if (fu == 1)
            {
                for (int j = 0; j < this.dY1u.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (delayUpwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        delayUpwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = delayUpwindDictList[j];
                    }
                    dict.Add("@dY1u", UnitTool.ToLen(this.dY1u[j]).ToString("0.000"));
                }
            }
            if (fp == 1)
            {
                for (int j = 0; j < this.dY2u.Count; j++)
                {
                    Dictionary<string, string> dict;
                    if (delayUpwindDictList.Count <= j)
                    {
                        dict = new Dictionary<string, string>();
                        delayUpwindDictList.Add(dict);
                    }
                    else
                    {
                        dict = delayUpwindDictList[j];
                    }
                    dict.Add("@dY2u", UnitTool.ToLen(this.dY2u[j]).ToString("0.000"));
                }
            }

            // Once this loop finishes, all eight row groups are rebuilt, and nothing later in this
            // method touches them again.
            foreach (Dictionary<string, string> dict in delayUpwindDictList)
            {
                var row = XamlReader.Parse(delayUpwindTypeStr) as TableRow;
                ObjectHelper.WireDict<TableRow>(row, dict);
                delayUpwindTable.Rows.Add(row);
            }
            #endregion

            #region Tables
            // Holds only @Shape and @dShape. The dike sizes are written in the object-table
            // region, so they are filled only when trg_Objects was found.
            var dict1 = new Dictionary<string, string>();
            // If table_pool is missing, poolT is null and the Remove calls below throw, which
            // their catch blocks absorb.
            var poolT = sec.FindName("table_pool") as Table;
            var poolShapeTable = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_pool_shape");
            var poolRectTable = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_pool_rect");
            var poolCircTable = XamlHelper.GetElementByName<TableRowGroup>(sec, "trg_pool_circ");
            // This row is serialized but never parsed again below. The shape row is wired in place
            // instead.
            string poolReactRow = XamlWriter.Save(poolShapeTable.Rows[0]);
            // Only one shape row group stays in the table, chosen by IsRect == 1.0. Any other
            // value, including the default 0, counts as circular. A failed Remove is caught, so a
            // template that lacks the group still renders.
            if (this.IsRect == 1.0)
            {
                dict1.Add("@Shape", "Rectangular");
                try
                {
                    poolT.RowGroups.Remove(poolCircTable);
                }catch(Exception ex) { var err = ex.Message; }
            }
            else
            {
                dict1.Add("@Shape", "Circular");
                try
                {
                    poolT.RowGroups.Remove(poolRectTable);
                }
                catch (Exception ex) { var err = ex.Message; }
            }
            // The delayed shape label follows dIsRect only. The row group removed above depends on
            // IsRect alone.
            if (this.dIsRect == 1.0)
            {
                dict1.Add("@dShape", "Rectangular");
            }
            else
            {
                dict1.Add("@dShape", "Circular");
            }

            // Both branches make the same call, so the shape row is wired either way.
            if (this.IsRect == 1.0)
            {
                // Only trg_pool_shape is passed, so @Shape and @dShape are replaced within that
                // row group.
                ObjectHelper.WireDict<TableRowGroup>(poolShapeTable, dict1);
            }
            else
            {
                ObjectHelper.WireDict<TableRowGroup>(poolShapeTable, dict1);
            }
            #endregion
            // The base wiring runs last, after every row group has been rebuilt and filled.
            base.WireSection(sec);


        }

        

        /// <summary>
        /// Adds nothing to dict.
        /// </summary>
        public override void GetPageValues(Dictionary<string, string> dict)
        {
        }

        /// <summary>
        /// A set of string fields that mirrors the series names. It is not used inside WireSection.
        /// </summary>
        private class IgnitionResults
        {
            /// <summary>
            /// Xflux to FluX follow the names of the immediate distance lists, and the d names
            /// those of the delayed ones, each as a single string rather than a list.
            /// </summary>
            public string Xflux { get; set; }
            public string Fmf { get; set; }
            public string TauF { get; set; }
            public string FluX { get; set; }

            public string dXflux { get; set; }
            public string dFmf { get; set; }
            public string dTauF { get; set; }
            public string dFluX { get; set; }

            /// <summary>
            /// The fence names follow the seven Fence lists, again with d versions for delayed
            /// ignition.
            /// </summary>
            public string xfence { get; set; }
            public string yfence { get; set; }
            public string zfence { get; set; }
            public string FenceR { get; set; }
            public string FmFence { get; set; }
            public string TauFence { get; set; }
            public string FenceFlux { get; set; }

            public string dxfence { get; set; }
            public string dyfence { get; set; }
            public string dzfence { get; set; }
            public string dFenceR { get; set; }
            public string dFmFence { get; set; }
            public string dTauFence { get; set; }
            public string dFenceFlux { get; set; }

            /// <summary>
            /// y0 to y5 and their u, d and du variants follow the naming of the Y series lists,
            /// each typed as a single string.
            /// </summary>
            public string y0 { get; set; }
            public string y1 { get; set; }
            public string y2 { get; set; }
            public string y3 { get; set; }
            public string y4 { get; set; }
            public string y5 { get; set; }

            public string y0u { get; set; }
            public string y1u { get; set; }
            public string y2u { get; set; }
            public string y3u { get; set; }
            public string y4u { get; set; }
            public string y5u { get; set; }

            public string dy0 { get; set; }
            public string dy1 { get; set; }
            public string dy2 { get; set; }
            public string dy3 { get; set; }
            public string dy4 { get; set; }
            public string dy5 { get; set; }

            public string dy0u { get; set; }
            public string dy1u { get; set; }
            public string dy2u { get; set; }
            public string dy3u { get; set; }
            public string dy4u { get; set; }
            public string dy5u { get; set; }
        }
    }
}
