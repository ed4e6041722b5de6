/*
 * Keeps the scenario base form's size and separator position between sessions by reading and
 * writing an scBaseForm element with w, h and div attributes.
 */
using System.Xml.Linq;
using System.Drawing;

namespace WinFormReport.Helpers
{
    public static class UIState
    {
        public static System.Drawing.Size ScenarioBaseForm_Size;
        public static int ScenarioBaseForm_Separator_Position;
        public static void Load(XElement elm)
        {
            var frmScBase = elm.Element("scBaseForm");
            // Without the element, the current values are kept. When the element exists, all three
            // attributes must be present integers or parsing throws.
            if (frmScBase == null) return;

            var w = int.Parse(frmScBase.Attribute("w").Value);
            var h = int.Parse(frmScBase.Attribute("h").Value);
            ScenarioBaseForm_Size = new Size(w, h);

            ScenarioBaseForm_Separator_Position = int.Parse(frmScBase.Attribute("div").Value);

        }

        public static void Save(XElement parent)
        {
            var frmScBase = new XElement("scBaseForm", new XAttribute("w", ScenarioBaseForm_Size.Width),
                new XAttribute("h", ScenarioBaseForm_Size.Height), new XAttribute("div", ScenarioBaseForm_Separator_Position));
            // Each call adds another scBaseForm element, and Load reads only the first one.
            parent.Add(frmScBase);
        }
    }
}
