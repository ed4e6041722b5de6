/*
 * Hosts a spreadsheet control and registers two custom worksheet functions on its document for
 * formulas to call.
 */
using DevExpress.Spreadsheet;
using DevExpress.XtraSpreadsheet;
using calnoVio.PHAGlobal.Abstraction;
using System;
using System.CodeDom;
using System.Windows.Forms;

namespace PHAReportGenerator
{
    public partial class frmControls : Form
    {
        public frmControls()
        {
            // Creates EditorBook, which the registration below dereferences, so it must run first.
            InitializeComponent();
            Numbering ReNumber = new Numbering();
            // Skips adding when that name is already registered, so constructing the form again
            // adds no duplicate.
            if (!EditorBook.Document.GlobalCustomFunctions.Contains(ReNumber.Name))
                    EditorBook.Document.GlobalCustomFunctions.Add(ReNumber);

            RiskLevel CalcRisk = new RiskLevel();
            if (!EditorBook.Document.GlobalCustomFunctions.Contains(CalcRisk.Name))
                EditorBook.Document.GlobalCustomFunctions.Add(CalcRisk);
        }

        private void frmControls_Load(object sender, EventArgs e)
        {
        }
    }
}
