using System.Drawing;
using System.Windows.Forms;
using calnoVio.ioUnit;

namespace WinFormReport.Forms
{
    /// <summary>
    /// Lists, read only, the unit of each quantity type in one of the standard unit systems.
    /// </summary>
    public class ViewUnitForm : Form
    {
        public ViewUnitForm(UnitSystem system)
        {
            Text = "Units - " + system;
            Size = new Size(420, 500);
            StartPosition = FormStartPosition.CenterParent;
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("Quantity", 200);
            list.Columns.Add("Unit", 180);
            foreach (Unit unit in UnitUtility.GetUnits(system))
            {
                list.Items.Add(new ListViewItem(new[] { unit.UnitType.TypeName, unit.UnitDisplay }));
            }
            Controls.Add(list);
        }
    }
}
