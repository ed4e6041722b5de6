/*
 * Keeps report pages in one list ordered by device name and page type, and GetPages yields them in
 * that order. AddPage sorts by device name first and page type second, and AddPageByType the other
 * way round. Each scans for the first entry the new page must come before and inserts it there, so
 * pages with equal keys stay in insertion order. The list is only fully sorted by one rule if an
 * instance uses just one of the two add methods.
 */
using System;
using System.Collections.Generic;

namespace calnoVio.Report.Tools
{
    class PageManager
    {
        public void AddPage(string deviceName, int pageType, PageWrapper page)
        {
            Tuple<string, int, PageWrapper> triple = Tuple.Create(deviceName, pageType, page);
            int insert_index = -1;
            for (int i = 0; i < list.Count; i++)
            {
                var t = list[i];
                // String.CompareTo orders by the current culture. Equal names fall through to the
                // page-type test, and a larger name keeps the scan going.
                int compare_devicename_result = deviceName.CompareTo(t.Item1);
                if (compare_devicename_result < 0)
                {
                    insert_index = i;
                    break;
                }
                else if (compare_devicename_result == 0)
                {
                    int compare_type_result = pageType - t.Item2;
                    if (compare_type_result < 0)
                    {
                        insert_index = i;
                        break;
                    }
                }
            }
            // -1 means no existing entry sorts after the new page, e.g. adding ("B", 1) to [("A",
            // 2)] appends it at the end.
            if (insert_index == -1)
            {
                list.Add(triple);
            }
            else
            {
                list.Insert(insert_index, triple);
            }
        }

        public void AddPageByType(string deviceName, int pageType, PageWrapper page)
        {
            Tuple<string, int, PageWrapper> triple = Tuple.Create(deviceName, pageType, page);
            int insert_index = -1;
            for (int i = 0; i < list.Count; i++)
            {
                var t = list[i];
                // Here the type decides first, and the device name only breaks ties between equal
                // types.
                int compare_type_result = pageType - t.Item2;
                if (compare_type_result < 0)
                {
                    insert_index = i;
                    break;
                }
                else if (compare_type_result == 0)
                {
                    int compare_devicename_result = deviceName.CompareTo(t.Item1);
                    if (compare_devicename_result < 0)
                    {
                        insert_index = i;
                        break;
                    }
                }
            }
            if (insert_index == -1)
            {
                list.Add(triple);
            }
            else
            {
                list.Insert(insert_index, triple);
            }
        }

        public IEnumerable<PageWrapper> GetPages()
        {
            foreach (var p in list)
            {
                yield return p.Item3;
            }
        }

        private List<Tuple<string, int, PageWrapper>> list = new List<Tuple<string, int, PageWrapper>>();
    }
}
