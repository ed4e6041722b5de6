/*
 * Builds two-phase pipe stream input for one pipe segment of a scenario. GetInputByIndex reads the
 * stored inlet and outlet records for segment iExport and takes temperature and pressure from the
 * side chosen by isInlet. It rebuilds mass flow, mass fractions and vapour fraction from that
 * side's per-component liquid and vapour flows and the mixture's molecular weights. The record
 * layout is positional, so each read depends on the order in which the entries were stored. The
 * phase fields depend only on whether the mixture has one component or more.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.DBObj;
namespace calnoVio.StreamBuilder.Models
{
    public class Pipe2pStreamWorker : BasePipeStreamWorker
    {
        /// <summary>
        /// Passes all settings to BasePipeStreamWorker; the scName, stream and isInlet fields used
        /// below come from that base.
        /// </summary>
        public Pipe2pStreamWorker(string scName, string streamName, Boolean isInlet, Boolean indexFromLastSegment)
            : base(scName, streamName, isInlet, indexFromLastSegment)
        { }

        /// <summary>
        /// This constructor is for indexFromLastSegment = false only
        /// </summary>
        /// <param name="scName"></param>
        /// <param name="streamName"></param>
        /// <param name="isInlet"></param>
        public Pipe2pStreamWorker(string scName, string streamName, Boolean isInlet)
            : this(scName, streamName, isInlet, false)
        { }
        
        protected override string PipeKey
        {
            get { return "pipe2p"; }
        }

        internal override DoStreamInObj GetInputByIndex(int iExport)
        {
            //inlet
            var segIn = this.db.GetLongData(String.Format("{0}.scenario.pipe2p.o.in.{1}", scName, iExport));
            // The inlet record layout is: 0 temperature, 1 pressure, 2 liquid component flows, 3
            // vapour component flows. An entry of another type makes the as-cast null, and the
            // member access then throws a NullReferenceException.
            Double Tin = (segIn[0] as VarData).Val;
            Double Pin = (segIn[1] as VarData).Val;
            Double[] mliq_in = (segIn[2] as ArrayData).Data;
            Double[] mvap_in = (segIn[3] as ArrayData).Data;

            //outlet
            var segOut = this.db.GetLongData(String.Format("{0}.scenario.pipe2p.o.out.{1}", scName, iExport));
            Double Tout = (segOut[0] as VarData).Val;
            Double Pout = (segOut[1] as VarData).Val;
            Double[] mliq_out = (segOut[2] as ArrayData).Data;
            Double[] mvap_out = (segOut[3] as ArrayData).Data;
            // Outlet entries 4 and 5 follow the same first four; entry 4 becomes the stream area
            // below.
            var ret_dp = (segOut[4] as VarData).Val;
            var ret_dl = (segOut[5] as VarData).Val;

            var mixtureName = this.db.GetDesc(String.Format("{0}.scenario.i.Mixture", scName), "");
            var streamClass = this.db.GetInt(String.Format("{0}.scenario.i.Class", scName), 0);

            var mlist = this.db.GetList(String.Format("{0}.chem.o.mw", mixtureName));
            if (mlist == null)
                throw new ApplicationException(String.Format("The mw list of mixture {0} is null!", mixtureName));

            DoStreamInObj ret = new DoStreamInObj();
            ret.Desc = this.isInlet ? "Two Phase Pipe Inlet Conditions" : "Two Phase Pipe Exit Conditions";
            // SkipTemp is set when any one of the subcool, saturatedBT or saturatedVF options is
            // on.
            ret.SkipTemp     = this.db.GetBool(String.Format("{0}.scenario.pipe2p.i.subcool", scName), false) || 
                               this.db.GetBool(String.Format("{0}.scenario.pipe2p.i.saturatedBT", scName), false) ||
                               this.db.GetBool(String.Format("{0}.scenario.pipe2p.i.saturatedVF", scName), false);
            // SkipPressure needs the plain saturated option and no SkipTemp, so the two are never
            // both true.
            ret.SkipPressure = false == ret.SkipTemp && this.db.GetBool(String.Format("{0}.scenario.pipe2p.i.saturated", scName), false);

            base.SetEos(scName, ret);
            ret.StreamName = this.stream;
            ret.Mixture = mixtureName;
            ret.Class = streamClass;

            ret.Eta = this.db.GetVal(String.Format("{0}.scenario.pipe2p.i.eta", scName), Double.NaN);
            ret.Zeta = this.db.GetVal(String.Format("{0}.scenario.pipe2p.i.zeta", scName), Double.NaN);

            ret.IsPc = 1;
            if (this.isInlet)
            {
                ret.Temp = Tin;
                ret.Pres = Pin;
            }
            else
            {
                ret.Temp = Tout;
                ret.Pres = Pout;
            }

            // The area comes from outlet entry 4 for both inlet and exit streams.
            ret.Area = ret_dp;
            ret.Dt = 1800;
            ret.BubP = 0;
            ret.BubT = 0;
            ret.DewP = 0;
            ret.DewT = 0;
            ret.Liq = 0;
            ret.Vap = 0;

            if (mlist.Count == 1)  //single component, set to vapor
            {
                ret.TP = 0;
                ret.VF = 1;
            }
            else
            {
                ret.TP = 1;
                ret.VF = 0;
            }

            Double mdot = 0;
            Double voftot = 0;
            List<Double> xlist = new List<Double>();
            List<Double> ylist = new List<Double>();
            Double vlo_total = 0;
            Double[] lo_list, vo_list;
            if (this.isInlet)
            {
                lo_list = mliq_in;
                vo_list = mvap_in;
            }
            else
            {
                lo_list = mliq_out;
                vo_list = mvap_out;
            }

            // The selected liquid array must have one entry per molecular weight; otherwise the
            // exception asks for a rerun.
            if (lo_list.Length != mlist.Count)
                throw new ApplicationException(String.Format("Pipes containing two phase model of scenario <{0}> has invalid stream component data! Rerun the model may solve the problem!", scName));
            
            for (int j = 0; j < mlist.Count; j++)
            {
                // Each component's summed flow is multiplied by its molecular weight. For example,
                // weights [2, 10], liquid [1, 0] and vapour [1, 1] give mass flows 4 and 10, so
                // mdot is 14 and the mass fractions are 4/14 and 10/14.
                Double componentMassFlow = (lo_list[j] + vo_list[j]) * mlist[j]; //component mass flow
                mdot += componentMassFlow;

                ylist.Add(componentMassFlow);
                xlist.Add(lo_list[j] + vo_list[j]);

                // Only the vapour part is added here, so Vof below is the vapour share of the
                // total component flow.
                voftot += vo_list[j];

                vlo_total += lo_list[j] + vo_list[j];
            }
            // Both sums are used as divisors here, so a zero total flow gives 0/0 = NaN fractions
            // rather than an exception.
            for (int j = 0; j < mlist.Count; j++)
            {
                ylist[j] /= mdot;
                xlist[j] /= vlo_total;
            }

            ret.Mdot = mdot;
            ret.MassFrac = ylist;
            // The vapour fraction is the summed vapour flow over the summed total flow; the
            // example above gives 2 / 3.
            ret.Vof = voftot / vlo_total;

            ret.T = 0;

            return ret;
        }
    }
}
