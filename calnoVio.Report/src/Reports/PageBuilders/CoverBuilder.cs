/*
 * Declares a builder whose one method takes a page wrapper list and leaves it unchanged.
 */
using calnoVio.Report.Common;
using System.Collections.Generic;

namespace calnoVio.Report.Reports.PageBuilders
{
    class CoverBuilder
    {
        public void BuildScBased(List<PageWrapper> pageWrapperList)
        {
        }
    }
}
