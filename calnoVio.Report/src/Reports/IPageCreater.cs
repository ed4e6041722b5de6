/*
 * Internal contract for types that build a report as a PageWrapper.
 */
namespace calnoVio.Report.Reports
{
    interface IPageCreater
    {
        PageWrapper CreateReport();
    }
}
