/*
 * Converts a DiagramSystem to and from a "systemItem" XML element, with the id, cls, sysName and
 * sysDesc attributes plus one "child" element per child id. The two methods are inverses. A null
 * Description is written as an empty string, so after a round trip it reads back as "" and not
 * null.
 */
using System;
using System.Globalization;
using System.Xml.Linq;

namespace calnoVio.ScUI.MainWindows.Helpers
{
	public static class DiagramSystemHelper
	{
		public static XElement SerializeSystemItem(DiagramSystem iSystemItem)
		{
			
			XElement itemXML = new XElement("systemItem",
				new XAttribute("id", iSystemItem.ID),
				new XAttribute("cls", iSystemItem.ClassID),
				new XAttribute("sysName", iSystemItem.Name),
				new XAttribute("sysDesc", iSystemItem.Description??""));

			// add child items
			foreach (Guid childId in iSystemItem.ChildrenIds)
			{
				XElement childXml = new XElement("child",
					new XAttribute("id", childId));
				itemXML.Add(childXml);
			}

			return itemXML;
		}

		/// <summary>
		/// We need to deserialize system items
		/// </summary>
		/// <param name="systemItemXML"></param>
		/// <returns></returns>
		public static DiagramSystem DeserializeSystemItem(XElement systemItemXML)
		{
			DiagramSystem item = new DiagramSystem();
			// The id, sysName and sysDesc attributes must be present, because reading Value on a
			// missing attribute throws. Only cls is optional.
			item.ID = new Guid(systemItemXML.Attribute("id").Value);
			var clsA = systemItemXML.Attribute("cls");
			if (clsA != null)
			{
				// Parsing with the invariant culture matches the culture-independent form in which
				// XAttribute writes a double, so a value such as 2.5 reads back the same on any
				// locale.
				item.ClassID = double.Parse(systemItemXML.Attribute("cls").Value, CultureInfo.InvariantCulture);
			}
			item.Name = systemItemXML.Attribute("sysName").Value;
			item.Description = systemItemXML.Attribute("sysDesc").Value;
			var children = systemItemXML.Elements("child");
			foreach (var child in children)
				item.ChildrenIds.Add(new Guid(child.Attribute("id").Value));

			return item;
		}
	}
}
