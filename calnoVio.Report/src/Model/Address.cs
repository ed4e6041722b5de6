/*
 * Reads a postal address as a read-only object under a caller-supplied key and builds two display
 * lines from its parts. The constructor stores the key and then loads the values through Read.
 * GetEntryName turns each bound property into an entry name under the object's Name and that key.
 * Line1 joins the street parts and Line2 joins city, zip, state and country. Each line skips blank
 * parts and separates the rest with " | ".
 */
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Linq;
using System.Reflection;
using System.Text;

namespace calnoVio.Report.Model
{
    public class Address : ReadonlyObject
    {
        const string modelUnitSystem = ""; // no unit required here

        string key;
        public Address(string name, string key)
            : base(name, false)
        {
            // The key is stored before Read runs, so Key already returns it to anything that asks
            // during the read.
            this.key = key;
            this.Read();
        }

        public string theUnitSystem()
        {
            return modelUnitSystem;
        }

        public override string Key
        {
            get { return key; }
        }


        /// <summary>
        /// Full attributes use their own entry directly under Name; the others nest under Name and
        /// Key. E.g. Name "P1", Key "home" and a partial name "Zip" give "P1.home.Zip".
        /// </summary>
        public override string GetEntryName(PropertyInfo info, ScAttribute scAttrib)
        {
            if (scAttrib.IsFull)
                return $"{Name}.{scAttrib.Entry}";

            var partialEntry = base.GetPartialEntryName(info, scAttrib);
            return $"{Name}.{Key}.{partialEntry}";
        }
        
        [ScAttribute]
        public string Address1 { get; set; }
        [ScAttribute]
        public string Address2 { get; set; }
        [ScAttribute]
        public string Address3 { get; set; }
        [ScAttribute]
        public string Zip { get; set; }
        [ScAttribute]
        public string City { get; set; }
        [ScAttribute]
        public string State { get; set; }
        [ScAttribute]
        public string Country { get; set; }


        [ScFormat(NanMethod.Empty)]
        public string Line1 
        { 
            get 
            {
                // Parts that are null or only whitespace are skipped, and kept parts are appended
                // untrimmed. E.g. "1 Main St", "  ", "Unit 2" gives "1 Main St | Unit 2".
                StringBuilder sb = new StringBuilder();
                
                if (Address1 != null && Address1.Trim().Length > 0)
                {
                    sb.Append(Address1);
                }

                if (Address2 != null && Address2.Trim().Length > 0)
                {
                    if (sb.Length > 0)
                        sb.Append(" | ");

                    sb.Append(Address2);
                }

                if (Address3 != null && Address3.Trim().Length > 0)
                {
                    if (sb.Length > 0)
                        sb.Append(" | ");

                    sb.Append(Address3);
                }

                return sb.ToString();
            }
        }

        [ScFormat(NanMethod.Empty)]
        public string Line2
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                // City is only checked for null, unlike the other parts. An empty City appends
                // nothing, so sb stays empty and Zip is written without a leading separator.
                if (City != null)
                {
                    sb.Append(City);
                }

                if (Zip != null && Zip.Trim().Length > 0)
                {
                    if (sb.Length > 0)
                        sb.Append(" | ");

                    sb.Append(Zip);
                }

                if (State != null && State.Trim().Length > 0)
                {
                    if (sb.Length > 0)
                        sb.Append(" | ");

                    sb.Append(State);
                }

                if (Country != null && Country.Trim().Length > 0)
                {
                    if (sb.Length > 0)
                        sb.Append(" | ");

                    sb.Append(Country);
                }

                return sb.ToString();
            }
        }

       
    }
}
