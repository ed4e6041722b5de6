/*
 * Checks how properties marked with the Sc attributes are loaded from a project database and shown
 * as text. Project() writes entries into a new project file, saves it and reopens it from disk.
 * Each test passes that project to SuperHelper.SetDb and sets a unit system before it constructs a
 * Vessel, because the values an object reads depend on the unit system in force when it is built.
 * The database and unit system are global to SuperHelper, and the assembly turns off parallel test
 * runs so tests do not disturb each other's state. Get and Format fetch a property's attribute so
 * a test can format a value directly.
 */
using System.Collections.Generic;
using calnoVio.DBObj;
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using Xunit;

namespace ScObj.Tests
{
    public class ScAttributeTests
    {
        /// <summary>
        /// A project object as the report model declares them.
        /// </summary>
        private class Vessel : ReadonlyObject
        {
            public Vessel(string name) : base(name, true) { }

            /// <summary>
            /// Entries are named object name, then this key, then the section and the attribute
            /// name, as in "V1.vessel.i.Vt".
            /// </summary>
            public override string Key => "vessel";

            /// <summary>
            /// With this format, the stored 1234.56 shows as "1,234.6".
            /// </summary>
            [ScVal("Vt", Format = "#,0.0")]
            public double Volume { get; set; }

            /// <summary>
            /// The stored 300 (kelvin) reads as 300 under SI, 26.85 under Metric, and 80.33 under
            /// English.
            /// </summary>
            [ScQuantity("T", UnitType = UnitConverter.TEMP, Format = "0.00")]
            public Quantity Temp { get; set; }

            /// <summary>
            /// No Pmax entry exists, so MaxP reads as NaN and Dash shows it as "-".
            /// </summary>
            [ScVal("Pmax", NanMethod = NanMethod.Dash)]
            public double MaxP { get; set; }

            /// <summary>
            /// No NanMethod is set and no Pmin entry exists, so the missing value shows as "NA".
            /// </summary>
            [ScVal("Pmin")]
            public double MinP { get; set; }

            /// <summary>
            /// The stored 101325 Pa reads back as 0 in psig.
            /// </summary>
            [ScUnit("Pset", Unit = UnitName.Psig)]
            public double SetP { get; set; }

            /// <summary>
            /// Reads all six values of the 2×3 array under "V1.vessel.o.Ndot", in stored order.
            /// </summary>
            [Sc("Ndot", true)]
            public List<double> Rates { get; set; }

            /// <summary>
            /// ArrayRow keeps only the first row of that array: {1, 2, 3}.
            /// </summary>
            [Sc("Ndot", true, ArrayRow = true)]
            public List<double> FirstRow { get; set; }

            [Sc("Desc")]
            public string Desc { get; set; }

            /// <summary>
            /// When the pressure unit is set to psig, these values still come back in psia because
            /// they are absolute pressures.
            /// </summary>
            [ScQuantityList("Pop", IsAbsolutePressure = true, UnitType = UnitConverter.PRES)]
            public List<Quantity> ReliefPressures { get; set; }

            /// <summary>
            /// MaxP is NaN, so the quotient is NaN, and ReturnZero shows it as "0".
            /// </summary>
            [ScFormat(NanMethod = NanMethod.ReturnZero)]
            public double Ratio => MaxP / Volume;
        }

        /// <summary>A new object, which takes its values from the installation's defaults project.</summary>
        private class Inspection : ScObject
        {
            public Inspection(string name) : base(name) { }

            public override string Key => "inspection";

            public override string BigKey => "INSPECTION";

            /// <summary>
            /// The date is stored as an OLE Automation number, the value that DateTime.ToOADate
            /// gives.
            /// </summary>
            [ScDate("Date")]
            public System.DateTime Date { get; set; }

            [Sc("Counts")]
            public List<int> Counts { get; set; }
        }

        private static DBManager Project()
        {
            DBManager db = DBManager.CreateNew(Installation.NewProjectPath());
            db.SetVarEntry("V1.vessel.i.Vt", 1234.56, "Vt");
            db.SetVarEntry("V1.vessel.i.T", 300, "T");
            db.SetVarEntry("V1.vessel.i.Pset", 101325, "Pset");
            db.SetVarEntryDesc("V1.vessel.i.Desc", "Feed drum");
            db.SetArray("V1.vessel.i.Pop", new List<double> { 200000 }, "Pop");
            // Under UnitSystem.SuperChems, quantities take this project unit, so Temp shows "F".
            db.SetVarEntry("units.temperature", UnitConverter.DEGF, "project temperature unit");
            // Sizes {2, 3} lays the six values out as two rows of three.
            db.SetArray("V1.vessel.o.Ndot", new ArrayData { Data = new double[] { 1, 2, 3, 4, 5, 6 }, Sizes = new[] { 2, 3 } }, "Ndot");
            db.SaveFile();
            return new DBManager(db.FileName);
        }

        [Fact]
        public void ProjectObjectReadsItsEntriesAndShowsThemAsItsAttributesSay()
        {
            SuperHelper.SetDb(Project());
            SuperHelper.SetUnitSystem(UnitSystem.Si);
            var v = new Vessel("V1");

            Assert.Equal("1,234.6", ScBaseObject.GetAttrib(Get("Volume")).ToStr(v.Volume));
            Assert.Equal(300, v.Temp.Val, 6);
            Assert.Equal("Feed drum", v.Desc);
            Assert.Equal(new List<double> { 1, 2, 3, 4, 5, 6 }, v.Rates);
            Assert.Equal(new List<double> { 1, 2, 3 }, v.FirstRow);
            Assert.Equal(0, v.SetP, 2);
            Assert.True(double.IsNaN(v.MaxP));
            Assert.Equal("-", ScBaseObject.GetAttrib(Get("MaxP")).ToStr(v.MaxP));
            Assert.Equal("NA", ScBaseObject.GetAttrib(Get("MinP")).ToStr(v.MinP));
            Assert.Equal("0", Format("Ratio").ToStr(v.Ratio));
        }

        [Fact]
        public void ChangingTheUnitSystemConvertsQuantitiesReadAfterwards()
        {
            SuperHelper.SetDb(Project());
            SuperHelper.SetUnitSystem(UnitSystem.English);
            var english = new Vessel("V1");
            SuperHelper.SetUnitSystem(UnitSystem.Metric);
            var metric = new Vessel("V1");
            SuperHelper.SetUnitSystem(UnitSystem.SuperChems);
            var project = new Vessel("V1");
            // This changes only the pressure unit, on top of the SuperChems system that is already
            // set.
            UnitTool.P_Type.CurrentUnitIndex = UnitConverter.PSIG;
            var gauge = new Vessel("V1");
            // Puts the shared unit setting back to SI for the tests that run after this one.
            SuperHelper.SetUnitSystem(UnitSystem.Si);

            Assert.Equal("80.33", ScBaseObject.GetAttrib(Get("Temp")).ToStr(english.Temp));
            Assert.Equal(26.85, metric.Temp.Val, 6);
            Assert.Equal(300, metric.Temp.SiVal, 6);
            Assert.Equal("F", project.Temp.UnitDisplay);
            Assert.Equal(UnitConverter.PSIA, gauge.ReliefPressures[0].UnitIndex);
        }

        [Fact]
        public void NewObjectTakesItsDateFromTheDefaults()
        {
            SuperHelper.SetDb(Project());
            // The project has no I1 entry, so the date can come only from the defaults file of the
            // latest version. The folder for that file is created first.
            string defaults = calnoVio.Base.Path.LatestVersion().DefaultFile;
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(defaults));
            DBManager db = DBManager.CreateNew(defaults);
            db.SetVarEntry("I1.inspection.i.Date", new System.DateTime(2026, 12, 17).ToOADate(), "Date");
            db.SaveFile();

            Assert.Equal(new System.DateTime(2026, 12, 17), new Inspection("I1").Date);
        }

        [Fact]
        public void NanMethodDecidesHowAMissingValueIsShown()
        {
            Assert.Equal("", new ScFormatAttribute(NanMethod.Empty).ToStr(double.NaN));
            Assert.Equal("NA", new ScFormatAttribute().ToStr(null));
            Assert.Equal("0", new ScFormatAttribute(NanMethod.ReturnZero).ToStr(double.NaN));
            Assert.Equal("-", new ScFormatAttribute("0.0", NanMethod.Dash).ToStr(double.NaN));
            Assert.Equal(double.NaN.ToString(), new ScFormatAttribute(NanMethod.PrintText).ToStr(double.NaN));
            Assert.Equal("NA", new ScFormatAttribute(NanMethod.Negative).ToStr(-1.0));
            Assert.Equal("1.00", new ScFormatAttribute(NanMethod.Negative).ToStr(1.0));
            Assert.Equal("", new ScFormatAttribute(NanMethod.CatchExcep).ToStr(new object()));
            // The default method throws an ApplicationException for a value that is not a number.
            // CatchExcep (two lines above) turns the same case into "".
            Assert.Throws<System.ApplicationException>(() => new ScFormatAttribute().ToStr(new object()));
            // HasNull makes -9999 count as a missing value, so Empty shows it as "".
            Assert.Equal("", new ScValAttribute { HasNull = true, NanMethod = NanMethod.Empty }.ToStr(-9999.0));
            Assert.Equal(double.PositiveInfinity.ToString(), new ScValAttribute { NanMethod = NanMethod.ShowFalseVal }.ToStr(double.PositiveInfinity));
            // With no NanMethod set, infinity shows as "". ShowFalseVal (the line above) prints it
            // instead.
            Assert.Equal("", new ScValAttribute().ToStr(double.PositiveInfinity));
        }

        private static System.Reflection.PropertyInfo Get(string name)
        {
            return typeof(Vessel).GetProperty(name);
        }

        private static ScFormatAttribute Format(string name)
        {
            return (ScFormatAttribute)System.Attribute.GetCustomAttribute(Get(name), typeof(ScFormatAttribute));
        }
    }
}
