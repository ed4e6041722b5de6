/*
 * Abstract base for report calculation objects: each one names a unit system, a document name and
 * the page values it fills. WireSection first sets the shared UnitManager to that unit system and
 * then binds the section to the object, so values are converted in the subclass's system as they
 * are wired.
 */
using calnoVio.ioUnit;
using calnoVio.Report.Reports;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using System.Windows;
using System.Windows.Documents;

namespace calnoVio.Report.Model.Methods
{
    public abstract class CalcObject : NoteListBase
    {

        public virtual calnoVio.ioUnit.Quantity RequiredArea { get; set; }
        public virtual calnoVio.ioUnit.DivQuantity ReliefRate { get; set; }

        public CalcObject(string name, bool shouldLoad = true) : base(name, shouldLoad)
        {

        }

        public abstract string theUnitSystem();
        public abstract string GetDocName();
        public abstract void GetPageValues(System.Collections.Generic.Dictionary<string, string> dict);

        public virtual void WireSection(Section section)
        {
            // The unit system must be set before wiring, or values bound by WireObject would be
            // converted under whatever system UnitManager held before.
            UnitManager.Instance.UnitSystem = this.theUnitSystem();
            ObjectHelper.WireObject<Section, CalcObject>(section, this);
        }
        public virtual double Coeff { get; set; }
        
    }
}
