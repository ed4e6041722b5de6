/*
 * Pairs a scenario with one capacity scenario and derives that device's share of the flow and
 * area. ActualArea, RequiredRate and RequiredArea are each computed on first read and cached, so
 * CapSc.Ratio must already be set when they are read. CompareTo orders pairs by required area,
 * largest first, and sorts pairs lacking a scenario or a valid area last.
 */
using System;
using calnoVio.ScObj;
using calnoVio.ioUnit;

namespace calnoVio.Report.Model
{
    //情境與減壓情境結合
    public class ScenarioPair : IComparable<ScenarioPair>
    {
        private Quantity actualArea;
        private DivQuantity requiredRate;
        private Quantity requiredArea;
        const string modelUnitSystem = "flow";
        public ScenarioPair(Scenario sc, CapacityScenario capSc)
        {
            this.Sc = sc;
            this.CapSc = capSc;
        }

        /// <summary>
        /// Returns the constant modelUnitSystem, "flow".
        /// </summary>
        public string theUnitSystem()
        {
            return modelUnitSystem;
        }


        public Scenario Sc { get; private set; }
        public CapacityScenario CapSc { get; private set; }
        public Quantity ActualArea
        {
            get {
                if (actualArea == null)
                {
                    IReliefDevice dev = CapSc.ReliefDevice;
                    PRV prv = dev as PRV;
                    // Uses the PRV's design area only when the piping asks for the derated area.
                    // Any other device, or a PRV without that setting, uses FlowArea.
                    if (prv != null && CapSc.Piping != null && CapSc.Piping.UseDeratedArea)
                        actualArea =  prv.DesignArea;
                    else
                        actualArea = dev.FlowArea;
                }
                return actualArea; 
            }
        }
        public DivQuantity RequiredRate
        {
            get
            {
                if (requiredRate == null)
                {
                    // A pair without a scenario gets a NaN-valued rate instead of throwing.
                    if (Sc == null)
                        requiredRate = new DivQuantity(6, 10, double.NaN);
                    else
                        requiredRate = (Sc.RequiredFlowRate * CapSc.Ratio);
                }
                return requiredRate;

            }
        }

        public Quantity RequiredArea
        {
            get
            {
                if (requiredArea == null)
                {
                    if (Sc == null)
                        requiredArea = new Quantity(0, double.NaN);
                    else
                        requiredArea = Sc.RequiredArea * CapSc.Ratio;
                }
                return requiredArea;
               
            }
        }

        #region IComparable<ScenarioPair> 成員

        public int CompareTo(ScenarioPair other)
        {
			// Ordering rules: a missing scenario, a null area or a NotValid area sorts after a
			// present one. Otherwise a larger SiVal comes first.
			if (Sc == null)
                return other.Sc == null ? 0 : 1;
			if (other.Sc == null)
				return -1;
			if (RequiredArea == null)
                return other.RequiredArea == null ? 0 : 1;
			if (other.RequiredArea == null)
				return -1;
            if (RequiredArea.NotValid)
                return other.RequiredArea.NotValid ? 0 : 1;
            if (other.RequiredArea.NotValid)
                return -1;
            

            if (RequiredArea.SiVal == other.RequiredArea.SiVal)
                return 0;

            if (RequiredArea.SiVal > other.RequiredArea.SiVal)
                return -1;

            return 1;
        }

        #endregion
    }
}
