/*
 * Gives stream objects the reflection helpers that find a property's single ScAttribute and the
 * entry name to write it under: the attribute's Entry if set, otherwise the property name.
 */
using System;
using System.Reflection;
using calnoVio.DBObj;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.StreamBuilder
{
	internal abstract class DoStreamBaseObj
	{
		protected string GetPartialEntryName(PropertyInfo info, ScAttribute scAttrib)
		{
			if (scAttrib.Entry != null)
			{
				return scAttrib.Entry;
			}
			return info.Name;
		}

		protected ScAttribute GetAttrib(PropertyInfo info)
		{
			object[] customAttributes = info.GetCustomAttributes(typeof(ScAttribute), true);
			// No attribute returns null, so the caller skips that property. More than one
			// attribute throws.
			if (customAttributes.Length != 1)
			{
				if (customAttributes.Length > 1)
				{
					throw new ApplicationException(string.Format("The property {0} of {1} has more than one ScAttribute!", info.Name, info.ReflectedType));
				}
				return null;
			}
			return (customAttributes[0] as ScAttribute);
		}
	}
}
