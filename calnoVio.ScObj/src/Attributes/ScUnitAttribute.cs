using System;
using System.Reflection;

namespace calnoVio.ScObj.Attributes
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public class ScUnitAttribute : ScValAttribute
    {
        public ScUnitAttribute()
        {
        }

        public ScUnitAttribute(string entryName, bool isOut = false) : base(entryName, isOut)
        {
        }

        public UnitName Unit { get; set; }

        /// <summary>
        /// Reads the raw value through the base class, then converts it to Unit.
        /// </summary>
        protected override double GetVal(string entryName)
        {
            var val = base.GetVal(entryName);
            var methodName = "To" + Unit;
            // Builds "To" plus the enum member name and calls that public static UnitTool method
            // taking one double by reflection; renaming a UnitName member without a matching
            // method makes the lookup fail.
            return (double)typeof(UnitTool).GetMethod(methodName, BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(double) }, null).Invoke(null, new object[] { val });
        }
    }
}
