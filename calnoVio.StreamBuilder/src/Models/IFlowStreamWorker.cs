/*
 * Builds ideal-nozzle streams for one scenario from the iflow keys, at inlet or exit conditions.
 * The constructor first reads the phase flags (liquid or subcooled, vapour, two-phase) into
 * fields, because the default stream name and GetInputObj's phase settings depend on them.
 * GetInputObj fills a DoStreamInObj and adjusts the vapour fraction and two-phase fields by phase
 * and by component count. CreateStream takes a separate path: it fills a DirectStreamObj, picks a
 * flash algorithm code from phase flags it reads again, and generates the stream through
 * DoStreamHelper. It cleans up the generated instance before returning the result.
 */
using System;
using calnoVio.DBObj;
using log4net;

namespace calnoVio.StreamBuilder.Models
{
    public class IFlowStreamWorker : BaseStreamWorker
    {
        /// <summary>
        /// These are the flash algorithm codes used by CreateStream. The first two are offsets to
        /// which vle_search.Val is added; the last two are used as they stand.
        /// </summary>
        private const double VLE_ISENB_PT = 4;
        private const double VLE_ISENB_VOFM = 12;
        private const double VLE_ALL_VAPOR = 200;
        private const double VLE_ALL_LIQUID = 201;

        private string scName;
        private bool isInlet;
        /// <summary>
        /// Phase flags are set once by Init from the scenario's stored outputs; isLiq is also true
        /// for a subcooled result.
        /// </summary>
        private Boolean isLiq = false;
        private Boolean isVap = false;
        private Boolean is2p = false;

        public IFlowStreamWorker(string scName, bool isInlet)
        {
            // Init must run before the name is chosen, because the suffix depends on the flags it
            // reads.
            this.Init(scName);

            string streamName;
            // Vapour takes priority over liquid. If neither flag is set, including the two-phase
            // case, the suffix is "-VL".
            if (isVap) streamName = scName + "-V";
            else if (isLiq) streamName = scName + "-L";
            else streamName = scName + "-VL";
            this.stream = streamName.ToUpper();

            this.isInlet = isInlet;
            db.SetVarEntryDesc("scenario.i.Name", scName);
        }

        /// <summary>
        /// Init runs here too even though the name is given, because GetInputObj still needs the
        /// flags.
        /// </summary>
        public IFlowStreamWorker(string scName, string streamName, bool isInlet)
        {
            this.Init(scName);
            this.stream = streamName.ToUpper();
            this.isInlet = isInlet;
            db.SetVarEntryDesc("scenario.i.Name", scName);
        }

        private void Init(string scName)
        {
            this.scName = scName;

            //calculate the stream option first
            this.isLiq = this.db.GetBool(String.Format("{0}.scenario.iflow.o.IsLiquid", scName), false) ||
                         this.db.GetBool(String.Format("{0}.scenario.iflow.o.IsSubcooled", scName), false);
            this.isVap = this.db.GetBool(String.Format("{0}.scenario.iflow.o.IsVapor", scName), false);
            this.is2p = this.db.GetBool(String.Format("{0}.scenario.iflow.o.IsTwophase", scName), false);
        }

        internal override DoStreamInObj GetInputObj()
        {
            var mixName = this.db.GetDesc(String.Format("{0}.scenario.i.Mixture", scName), "");
            var mixClass = this.db.GetInt(String.Format("{0}.scenario.i.Class", scName), 0);

            DoStreamInObj ret = new DoStreamInObj();
            base.SetEos(scName, ret);
            ret.StreamName = this.stream;
            ret.Mixture = mixName;
            ret.Class = mixClass;

            var mfrac = this.db.GetList(String.Format("{0}.scenario.iflow.i.mfrac", scName));
            base.SetFrac(ret, mixName, mfrac);

            var Ae = this.db.GetVal(String.Format("{0}.scenario.iflow.i.Area", scName), Double.NaN);
            var Cd = this.db.GetVal(String.Format("{0}.scenario.iflow.i.Cd", scName), Double.NaN);
            ret.Area = Cd * Ae;
            ret.Mdot = this.db.GetVal(String.Format("{0}.scenario.iflow.o.Mdot", scName), Double.NaN);

            ret.Eta = this.db.GetVal(String.Format("{0}.scenario.iflow.i.eta", scName), double.NaN);
            ret.Zeta = this.db.GetVal(String.Format("{0}.scenario.iflow.i.zeta", scName), double.NaN);
            ret.IsPc = 0;
            ret.Dt = 1800;
            ret.T = 0;
            // Liq and Vap start from the constructor-time flags; the two-phase inlet branches
            // below clear both.
            ret.Liq = this.isLiq ? 1 : 0;
            ret.Vap = this.isVap ? 1 : 0;
            ret.TP = 0; 
            ret.VF = 0;
            ret.BubP = 0;
            ret.BubT = 0;
            ret.DewP = 0;
            ret.DewT = 0;

            ret.Vof = this.db.GetVal(String.Format("{0}.scenario.iflow.o.vof", scName), double.NaN);
            // A fraction strictly between 0.9999 and 1 is rounded up to 1; smaller fractions are
            // kept as they are.
            if (ret.Vof > 0.9999 && ret.Vof < 1) ret.Vof = 1;
            // A two-phase result with a stored vapour fraction of exactly 0 gets TP set. A
            // fraction rounded up to 1 above leaves TP at 0.
            if (this.is2p && ret.Vof == 0) ret.TP = 1;

            if (isInlet)
            {
                ret.Temp = this.db.GetVal(String.Format("{0}.scenario.iflow.i.T", scName), Double.NaN);
                ret.Pres = this.db.GetVal(String.Format("{0}.scenario.iflow.i.P", scName), Double.NaN);
                ret.Desc = "Ideal Nozzle: Inlet conditions";

                // For a single-component two-phase inlet, the stored inlet value Xo replaces the
                // vapour fraction as read, with no clamping, and both single-phase flags are
                // cleared.
                if (this.is2p && ret.MassFrac.Count == 1)
                {
                    ret.Vof = this.db.GetVal(String.Format("{0}.scenario.iflow.i.Xo", scName), Double.NaN);
                    ret.Liq = 0;
                    ret.Vap = 0;
                    ret.VF = 0;
                    ret.TP = 1;
                }

                // For a multi-component two-phase inlet, the vapour fraction is forced to 0 and TP
                // is set instead.
                if (this.is2p && ret.MassFrac.Count > 1)
                {
                    ret.Vof = 0;
                    ret.Liq = 0;
                    ret.Vap = 0;
                    ret.VF = 0;
                    ret.TP = 1;
                }
            }
            else
            {
                ret.Temp = this.db.GetVal(String.Format("{0}.scenario.iflow.o.T", scName), Double.NaN);
                ret.Pres = this.db.GetVal(String.Format("{0}.scenario.iflow.o.P", scName), Double.NaN);
                ret.Desc = "Ideal Nozzle: Exit conditions";
            }

            return ret;
        }

        public Boolean CreateStream()
        {
            var mixName = this.db.GetDesc(String.Format("{0}.scenario.i.Mixture", scName), "");
            var mixClass = this.db.GetInt(String.Format("{0}.scenario.i.Class", scName), 0);

            DirectStreamObj ret = new DirectStreamObj();
            ret.SetEos(db, scName);
            ret.stream = this.stream;
            ret.mixture = mixName;

            var Ae = this.db.GetVal(String.Format("{0}.scenario.iflow.i.Area", scName), Double.NaN);
            var Cd = this.db.GetVal(String.Format("{0}.scenario.iflow.i.Cd", scName), Double.NaN);
            ret.Area = Cd * Ae;
            ret.mdot = this.db.GetVal(String.Format("{0}.scenario.iflow.o.Mdot", scName), Double.NaN);

            var mfrac = this.db.GetList(String.Format("{0}.scenario.iflow.i.mfrac", scName));
            ret.SetFrac(mixName, mfrac);
            ret.eta = this.db.GetVal(String.Format("{0}.scenario.iflow.i.eta", scName), double.NaN);
            ret.zeta = this.db.GetVal(String.Format("{0}.scenario.iflow.i.zeta", scName), double.NaN);

            var isSubcooled = this.db.GetBool(String.Format("{0}.scenario.iflow.o.IsSubcooled", scName), false);
            var is2p = this.db.GetBool(String.Format("{0}.scenario.iflow.o.IsTwophase", scName), false);
            var isLiq = this.db.GetBool(String.Format("{0}.scenario.iflow.o.IsLiquid", scName), false);
            var isVap = this.db.GetBool(String.Format("{0}.scenario.iflow.o.IsVapor", scName), false);

            ret.vof = this.db.GetVal(String.Format("{0}.scenario.iflow.o.vof", scName), double.NaN);

            //Paramter that chooses the vle algorithm to use in the flash. 
            ret.stream_vle_option = 4d + ret.vle_search.Val; 

            // These checks run in order and each later match overwrites the code. A fraction
            // strictly between 0 and 1 picks 12 + search, then vapour picks 200, then liquid picks
            // 201, so liquid wins if both flags are set. For example, vof 0.5 with the vapour flag
            // set ends at 200.
            if (ret.vof > 0 && ret.vof < 1)
                ret.stream_vle_option = VLE_ISENB_VOFM + ret.vle_search.Val;
            if (isVap)
                ret.stream_vle_option = VLE_ALL_VAPOR;
            if (isLiq)
                ret.stream_vle_option = VLE_ALL_LIQUID;

            if (isInlet)
            {
                ret.Temp = this.db.GetVal(String.Format("{0}.scenario.iflow.i.T", scName), Double.NaN);
                ret.Pres = this.db.GetVal(String.Format("{0}.scenario.iflow.i.P", scName), Double.NaN);
                ret.desc = "Ideal Nozzle: Inlet conditions";

                if (is2p && ret.massfrac.Count == 1)
                {
                    // Xo is clamped into 0..1 before use: 1.2 becomes 1 and -0.1 becomes 0. The
                    // code is then reset to 12 + search, even if 200 or 201 was chosen above.
                    var vof = this.db.GetVal(String.Format("{0}.scenario.iflow.i.Xo", scName), Double.NaN);
                    if (vof > 1) vof = 1;
                    if (vof < 0) vof = 0;
                    ret.vof = vof;
                    ret.stream_vle_option = VLE_ISENB_VOFM + ret.vle_search.Val;
                }

                // A multi-component two-phase inlet uses code 4 + search, overriding any earlier
                // choice.
                if (is2p && ret.massfrac.Count > 1)
                    ret.stream_vle_option = VLE_ISENB_PT + ret.vle_search.Val;
            }
            else
            {
                ret.Temp = this.db.GetVal(String.Format("{0}.scenario.iflow.o.T", scName), Double.NaN);
                ret.Pres = this.db.GetVal(String.Format("{0}.scenario.iflow.o.P", scName), Double.NaN);
                ret.desc = "Ideal Nozzle: Exit conditions";
            }

            // The out parameter gives the instance name that CleanInstance needs next.
            var generated = DoStreamHelper.GenerateStream(ret, out string instanceName);
            // The instance is cleaned up before returning, whatever generated holds.
            DoStreamHelper.CleanInstance(instanceName);
            return generated;
        }
    }
}
