/*
 * Reuses the gas pipe worker unchanged except for the "pipel" key and IsGas false. These switch it
 * to liquid flags, a vapour fraction of 0 and a Zeta of 1 at the inlet.
 */
using System;
using calnoVio.DBObj;
namespace calnoVio.StreamBuilder.Models
{
    public class PipelStreamWorker : PipegStreamWorker
    {
        public PipelStreamWorker(string scName, string streamName, Boolean isInlet)
            : base(scName, streamName, isInlet)
        { }

        protected override string PipeKey
        {
            get { return "pipel"; }
        }

        protected override Boolean IsGas { get { return false; } }
    }
}
