using System;
using System.Data;
using System.Linq;
using calnoVio.PHAGlobal.Classes;
using calnoVio.PHAGlobal.HelperClasses;
using DevExpress.Spreadsheet;

namespace calnoVio.PHAGlobal.Abstraction
{
    /// <summary>The sheet function NUMBER(ROW(), column, numbering column, parent reference).</summary>
    public class Numbering : ICustomFunction
    {
        public string Name => "NUMBER";
    }

    /// <summary>
    /// The sheet function RiskLevel(ROW(), column): the risk-matrix letter for the consequence two
    /// columns and the likelihood one column left of the risk column.
    /// </summary>
    public class RiskLevel : ICustomFunction
    {
        public string Name => "RiskLevel";

        /// <summary>Colours every risk column of every node sheet by the matrix letters.</summary>
        public static void SetConditionalFormatting()
        {
            IWorkbook book = GlobalClasses.CurrentStudy.book;
            foreach (StudyNode node in GlobalClasses.CurrentStudy.Nodes)
            {
                int sheet = SheetManagement.GetSheetNumberFromName(book, node.Name);
                foreach (NodeColumn column in node.Columns.Where(IsRiskColumn))
                    SheetManagement.AddConditionalFormatting(book, column.location - 1, book.Worksheets[sheet]);
            }
        }

        /// <summary>Writes the matrix letter into each risk cell of the node, or of all nodes when null.</summary>
        public static void UpdateRiskLevel(StudyNode node)
        {
            IWorkbook book = GlobalClasses.CurrentStudy.book;
            DataTable matrix = GlobalClasses.CurrentStudy.RiskMatrixData.Tables["Matrix"];
            foreach (StudyNode nd in GlobalClasses.CurrentStudy.Nodes.Where(n => node == null || n == node))
            {
                int sheet = SheetManagement.GetSheetNumberFromName(book, nd.Name);
                int lastRow = SheetManagement.GetLastUsedRowInSheet(book, sheet);
                foreach (NodeColumn column in nd.Columns.Where(IsRiskColumn))
                {
                    for (int row = 0; row < lastRow; row++)
                    {
                        string consequence = SheetManagement.GetCellTextFromSheet(book, sheet, row, column.location - 3);
                        string likelihood = SheetManagement.GetCellTextFromSheet(book, sheet, row, column.location - 2);
                        DataRow found = matrix.AsEnumerable().FirstOrDefault(r => r["likelyhood"].ToString() == likelihood);
                        if (found != null && matrix.Columns.Contains(consequence))
                            SheetManagement.SetCellTextInSheet(book, sheet, row, column.location - 1, found[consequence].ToString());
                    }
                }
            }
        }

        private static bool IsRiskColumn(NodeColumn column) =>
            column.Usage == StandardColumns.RiskLevel || column.Usage == StandardColumns.LOPARiskLevel;
    }
}
