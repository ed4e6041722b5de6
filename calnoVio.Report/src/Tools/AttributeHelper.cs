/*
 * Returns the single custom attribute of type T on a property, asking with inherit set to true. It
 * returns null when there is none and throws ApplicationException when there is more than one.
 */
using System;
using System.Reflection;

namespace calnoVio.Report.Tools
{
    public static class AttributeHelper
    {
        public static T GetOnlyAttribute<T>(PropertyInfo info) where T : Attribute
        {
            object[] attributes = info.GetCustomAttributes(typeof(T), true);
            if (attributes.Length != 1)
            {
                if (attributes.Length > 1)
                {
                    throw new ApplicationException(string.Format("The property {0} of {1} has more than one ScAttribute!", info.Name, info.ReflectedType));
                }
                // No attributes of typeof(T) were found -> we make it null
                return null;
            }
            else
            {
                return attributes[0] as T;
            }
        }
    }
}
