/*
 * Builds single-phase pipe stream input for one pipe segment: gas here, and liquid in the
 * PipelStreamWorker subclass. PipeKey and IsGas are the only members that subclass changes.
 * PipeKey picks the stored keys, and IsGas picks the description, phase flags, vapour fraction and
 * inlet Zeta. GetInputByIndex reads the segment's inlet and outlet records and uses the side
 * chosen by isInlet. It turns that side's per-component flows into total mass flow and mass
 * fractions using the mixture's molecular weights.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.DBObj;

namespace calnoVio.StreamBuilder.Models
{
    public class PipegStreamWorker : BasePipeStreamWorker
    {
        public PipegStreamWorker(string scName, string streamName, Boolean isInlet)
            : base(scName, streamName, isInlet, false)
        { }

        protected override string PipeKey
        {
            get { return "pipeg"; }
        }

        /// <summary>
        /// The liquid subclass overrides this to false; every gas-or-liquid choice below reads it.
        /// </summary>
        protected virtual Boolean IsGas { get { return true; } }

        internal override DoStreamInObj GetInputByIndex(int iExport)
        {
            //inlet
            var segIn = this.db.GetLongData(String.Format("{0}.scenario.{1}.o.in.{2}", scName, this.PipeKey, iExport));
            // Only the inlet record is checked for null; the message names the scenario, model key
            // and segment.
            if (segIn == null) throw new ApplicationException(String.Format(
                "Null value encountered\nScenario = {0}\nModel = {1}\nSegment = {2}", scName, this.PipeKey, iExport));
            Double Tin = (segIn[0] as VarData).Val;
            Double Pin = (segIn[1] as VarData).Val;
            Double[] m_in = (segIn[2] as ArrayData).Data;

            //outlet
            var segOut = this.db.GetLongData(String.Format("{0}.scenario.{1}.o.out.{2}", scName, this.PipeKey, iExport));
            // The outlet layout differs from the inlet: 0 temperature, 1 pressure, 2 a scalar, 3
            // component flows, 4 area.
            Double Tout = (segOut[0] as VarData).Val;
            Double Pout = (segOut[1] as VarData).Val;
            Double Vout = (segOut[2] as VarData).Val;
            Double[] m_out = (segOut[3] as ArrayData).Data;
            var area = (segOut[4] as VarData).Val;

            var mixtureName = this.db.GetDesc(String.Format("{0}.scenario.i.Mixture", scName), "");
            var streamClass = this.db.GetInt(String.Format("{0}.scenario.i.Class", scName), 0);

            var mlist = this.db.GetList(String.Format("{0}.chem.o.mw", mixtureName));
            if (mlist == null)
                throw new ApplicationException(String.Format("The mw list of mixture {0} is null!", mixtureName));

            DoStreamInObj ret = new DoStreamInObj();
            ret.Desc = (IsGas ? "Gas " : "Liquid") + (this.isInlet ? "Pipe Inlet Conditions" : "Pipe Exit Conditions");

            base.SetEos(scName, ret);
            ret.StreamName = this.stream;
            ret.Mixture = mixtureName;
            ret.Class = streamClass;
            ret.IsPc = 0;

            if (this.isInlet)
            {
                ret.Temp = Tin;
                ret.Pres = Pin;
                // At the inlet Zeta is 0 for gas and 1 for liquid; at the exit it is 1 for both.
                if (IsGas)
                    ret.Zeta = 0; //Should be zero
                else
                    ret.Zeta = 1;
            }
            else
            {
                ret.Temp = Tout;
                ret.Pres = Pout;
                ret.Zeta = 1;
            }

            ret.Area = area;
            ret.Eta = 0;
            ret.Dt = 1800;
            ret.Vof = IsGas ? 1d : 0d;
            ret.TP = 0;
            ret.VF = 0;
            ret.BubP = 0;
            ret.BubT = 0;
            ret.DewP = 0;
            ret.DewT = 0;

            if (IsGas)
            {
                ret.Liq = 0;
                ret.Vap = 1;
            }
            else
            {
                ret.Liq = 1;
                ret.Vap = 0;
            }

            Double mdot_pipeg = 0;
            List<Double> xf = new List<Double>();
            List<Double> mf = new List<Double>();
            Double m_total = 0;

            Double[] mgout;
            if (this.isInlet)
            {
                mgout = m_in;
            }
            else
            {
                mgout = m_out;
            }

            // The selected flow array must have one entry per molecular weight; otherwise the
            // exception asks for a rerun.
            if (mgout.Length != mlist.Count)
                throw new ApplicationException(String.Format("Pipes containing {0} model of scenario <{1}> has invalid stream component data! Rerun the model may solve the problem!", IsGas ? "vapor" : "liquid", scName));
            
            for (int j = 0; j < mlist.Count; j++)
            {
                // For example, flows [3, 1] with weights [2, 4] give mass flows 6 and 4, a total
                // of 10, and mass fractions 0.6 and 0.4.
                Double componentMassFlow = mgout[j] * mlist[j]; //component mass flow, kg/s

                mdot_pipeg += componentMassFlow;
                mf.Add(componentMassFlow);
                xf.Add(mgout[j]);

                m_total += mgout[j];
            }
            // A zero total flow makes every fraction 0/0 = NaN.
            for (int j = 0; j < mlist.Count; j++)
            {
                mf[j] /= mdot_pipeg;
                xf[j]/= m_total;
            }

            ret.Mdot = mdot_pipeg;
            ret.MassFrac = mf; 
            ret.T = 0;

            return ret;
        }
    }
}
