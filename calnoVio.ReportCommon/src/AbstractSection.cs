/*
 * Defines the base for report sections: a title, a page count, a validity check and saving to an
 * XML element. Subclasses can override Pages and FinalPages, so the two counts may differ.
 */
using System.Xml.Linq;

namespace calnoVio.ReportCommon {
    public abstract class AbstractSection
    {
        public string Title { get; set; }
        public virtual int Pages { get; set; }
        public virtual int FinalPages => this.Pages;
        public abstract bool IsValid { get; }
        public abstract XElement Save();
        public override string ToString() {
            return this.Title;
        }

        public virtual AbstractSection Clone() {
            // MemberwiseClone copies fields shallowly, so reference fields stay shared with the
            // copy.
            return MemberwiseClone() as AbstractSection;
        }
    }
}
