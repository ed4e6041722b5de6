/*
 * Saves diagram shapes to XML and rebuilds them from it. SerializeDesignerItems writes each
 * DesignerItem's ID, position, size, z-order, category, note, grouping and name-tag position as
 * attributes. It also writes the item's WPF content as a XAML string inside a "content" child.
 * DeserializeDesignerItem parses one such "shape" element into a new item and shifts its canvas
 * position by the given offset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Markup;
using calnoVio.ioDraw.Components;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace calnoVio.ScUI.MainWindows
{
    public static class DesignerItemHelper
    {
        /// <summary>
        /// Numeric attributes go through XAttribute's culture-independent formatting, and the
        /// reader parses them back with the invariant culture.
        /// </summary>
        public static XElement SerializeDesignerItems(IEnumerable<DesignerItem> designerItems)
        {


            XElement parentDesignerItemsXml = new XElement("shapes");
            foreach (DesignerItem designerItem1 in designerItems)
            {
                // XamlWriter.Save turns the item's content into XAML markup. That markup is stored
                // as escaped text of the "content" element, not as nested XML.
                string serializedItem = XamlWriter.Save(designerItem1.Content);
                // A null note is replaced on the item itself, not just in the output, because an
                // XAttribute cannot take a null value.
                if (designerItem1.EditNote == null) designerItem1.EditNote = "";
                XElement designerItemXml = new XElement("shape",
                                             new XAttribute("id", designerItem1.ID), new XAttribute("left", Canvas.GetLeft(designerItem1)), new XAttribute("top", Canvas.GetTop(designerItem1)), new XAttribute("w", designerItem1.Width), new XAttribute("h", designerItem1.Height),
                                             new XAttribute("z", Panel.GetZIndex(designerItem1)), new XAttribute("cat", designerItem1.Category), new XAttribute("display", designerItem1.DisplayName), new XAttribute("note", designerItem1.EditNote), new XAttribute("shownote", designerItem1.ShowNote),
                                             new XAttribute("grp", designerItem1.IsGroup), new XAttribute("pid", designerItem1.ParentID), new XAttribute("rel", designerItem1.NameTagRelPosition.ToString(CultureInfo.InvariantCulture)));
                designerItemXml.Add(new XElement("content", serializedItem));
                parentDesignerItemsXml.Add(designerItemXml);
            }
            return parentDesignerItemsXml;

        }

        /// <summary>
        /// All attributes except note and shownote are required. When those two are absent,
        /// EditNote defaults to "{note}" and ShowNote to true. The rel attribute holds "x,y" text
        /// in the invariant culture.
        /// </summary>
        public static DesignerItem DeserializeDesignerItem(XElement itemXML, double OffsetX, double OffsetY)
        {
            Guid id = new Guid(itemXML.Attribute("id").Value);
            DesignerItem item = new DesignerItem(id);

            item.Width = double.Parse(itemXML.Attribute("w").Value, CultureInfo.InvariantCulture);
            item.Height = double.Parse(itemXML.Attribute("h").Value, CultureInfo.InvariantCulture);
            item.ParentID = new Guid(itemXML.Attribute("pid").Value);
            item.IsGroup = bool.Parse(itemXML.Attribute("grp").Value);
            item.Category = itemXML.Attribute("cat").Value;
            item.DisplayName = itemXML.Attribute("display").Value;
            XAttribute xA = itemXML.Attribute("note");
            if (xA != null)
                item.EditNote = xA.Value;
            else
                item.EditNote = "{note}";
            XAttribute xA1 = itemXML.Attribute("shownote");
            if (xA1 != null)
                item.ShowNote = bool.Parse(xA1.Value);
            else
                item.ShowNote = true;
            item.NameTagRelPosition = new Point(Convert.ToDouble(itemXML.Attribute("rel").Value.Split(',')[0], CultureInfo.InvariantCulture), Convert.ToDouble(itemXML.Attribute("rel").Value.Split(',')[1], CultureInfo.InvariantCulture));
            Canvas.SetLeft(item, double.Parse(itemXML.Attribute("left").Value, CultureInfo.InvariantCulture) + OffsetX);
            Canvas.SetTop(item, double.Parse(itemXML.Attribute("top").Value, CultureInfo.InvariantCulture) + OffsetY);
            Panel.SetZIndex(item, int.Parse(itemXML.Attribute("z").Value));

            // The content text is parsed back into objects with XamlReader. Markup that XamlReader
            // cannot load makes the whole call throw.
            object xamlContent = XamlReader.Load(XmlReader.Create(new StringReader(itemXML.Element("content").Value)));
            item.Content = xamlContent;
            return item;
        }
    }
}
