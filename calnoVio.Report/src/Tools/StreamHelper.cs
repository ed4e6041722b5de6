using calnoVio.Report.Model;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using calnoVio.StreamBuilder;
using calnoVio.StreamBuilder.Models;
using System;
using System.Collections.Generic;
using System.Windows.Documents;

namespace calnoVio.Report.Tools
{
    public static class StreamHelper
    {
        /// <summary>
        /// There are maybe multiple segments in downstream of the capacity controller.
        /// For the 2P controller, the LastSegment will be the next segment downstream.
        /// In this method, we create a pseudo stream of this last segment.
        /// This method can only be called for valid 2P controller.
        /// </summary>
        public static CapacityStream CreatePipe2pLastSegmentStream(string capScName)
        {
            string newStreamName = string.Format("{0}-2P-LAST", capScName);
            Pipe2pStreamWorker worker = new Pipe2pStreamWorker(capScName, newStreamName, false, true);
            string error = null;

            string ret;
            try
            {
                ret = DoStreamHelper.BatchGenerateStream(new List<BaseStreamWorker>() { worker }, true, out error);
                if (ret != null)
                {
                    throw new ApplicationException(ret);
                }

                return new CapacityStream(newStreamName, "2p");
            }
            finally
            {
                // The cleanup runs in finally, so it happens whether generation succeeds or
                // throws. It is called only when the batch call set error.
                if (error != null)
                {
                    DoStreamHelper.CleanInstance(error);
                }
            }
        }
    }
}
