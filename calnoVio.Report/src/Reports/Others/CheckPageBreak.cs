/*
 * Pages a flow document through PageWrapper to detect whether it spills past one page, and clears
 * the rows of a named row group in a section; both methods report the outcome as a bool instead of
 * throwing.
 */
using System;
using System.Windows.Documents;
using calnoVio.ScObj;
using calnoVio.Report.Tools;
using calnoVio.Report.Model;


namespace calnoVio.Report.Reports.Others
{
    class CheckPageBreak
    {
        public CheckPageBreak()
        { }

        public bool PgBrkCheck(FlowDocument flowDoc, string title, int secNum, int sysnum = -1)
        {
            bool result = false;
            IDocumentPaginatorSource source = flowDoc;
            PageWrapper objWrapPage = new PageWrapper(source.DocumentPaginator, title.ToString(), secNum, -1);           
            objWrapPage.SetPage();
            // DocumentPaginator paginates in the background, so ComputePageCount must run first or
            // PageCount may not yet hold the full count.
            objWrapPage.Paginator.ComputePageCount();

            if (objWrapPage.Paginator.PageCount > 1)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// Any exception raised while finding the group or clearing its rows is swallowed and
        /// reported as false.
        /// </summary>
        public bool RemoveTRG(Section sec, string strTRGName)
        {
            bool result = true;
            try
            {
                TableRowGroup trg = sec.GetElementByName<TableRowGroup>(strTRGName);
                trg.Rows.Clear();                
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }
    }
}
