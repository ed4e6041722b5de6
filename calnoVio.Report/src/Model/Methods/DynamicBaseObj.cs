/*
 * Supplies a report calculation whose results are time series (time, temperature, pressure and
 * per-piping flow) read from a result database, and fills a WPF flow-document section with them.
 * Up to four piping slots are resolved lazily from scenario entries. The piping count, the
 * max-flow index, the first-flow indices, the vapor qualities and the required area are each
 * computed once on first read and cached in fields that no code here resets. The flow-based caches
 * call the abstract GetFlow, so the subclass's flow data and TimeList must be ready before any of
 * them is first read. WireSection either relabels a single-piping layout or clones a first-flow
 * row template once for each piping slot that has flow, filling its placeholders from this object
 * and an optional capacity object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using calnoVio.ScObj.Attributes;
using calnoVio.ioUnit;
using calnoVio.Report.Tools;
using calnoVio.ScObj;
using calnoVio.Report.Reports;
using System.Windows.Documents;
using calnoVio.Report.Common;
using System.Windows.Markup;
using calnoVio.DBObj;
using System.IO;
using log4net;

namespace calnoVio.Report.Model.Methods
{
    /// <summary>
    /// Base for calculations with per-time-step flow on up to four piping slots; subclasses provide
    /// GetFlow, GetVaporQuality, GetFlowCount and AddFlowRateToDict, and this class derives
    /// indices, maxima and report rows from them.
    /// </summary>
    public abstract class DynamicBaseObj : CalcObject
    {

        /// <summary>
        /// Layout used by SetP and RequiredArea; it comes from the first constructor's argument or
        /// from slot 0 of PipingArray, and may be null.
        /// </summary>
        protected Piping piping;
        /// <summary>
        /// Index this class only reads: it is the starting point of MaxFlowIndex2 and is compared
        /// with maxIndex in WireSection to pick the max-flow labels.
        /// </summary>
        protected int maxPIndex;

        /// <summary>
        /// Time-step index read by FirstTime, FirstOutT and FirstOutP.
        /// </summary>
        protected int firstIndex;
        /// <summary>
        /// Chooses the WireSection path: true builds the flow tables here, false hands the section
        /// to the base class.
        /// </summary>
        protected bool hasFlow;
        /// <summary>
        /// Written by SetMaxFlowIndex: the step with the largest positive top-slot flow, or -1 when
        /// none is positive.
        /// </summary>
        protected int maxFlowIndex;

        /// <summary>
        /// With one piping or none, false removes the max-flow row group from the report, and true
        /// keeps it and relabels it.
        /// </summary>
        protected bool showMax;
        /// <summary>
        /// Time-step index read by Time, OutT and OutP.
        /// </summary>
        protected int maxIndex;
        protected int firstFlowListArrayIndex;

	    protected int firstFlowBotListArrayIndex = 3;
        /// <summary>
        /// -1 marks "not yet counted"; PipingCount replaces it with 0 to 4 on first read.
        /// </summary>
        private int pipingCount = -1;

        /// <summary>
        /// -2 marks "not yet computed", because -1 is a real result of MaxFlowIndex2 meaning no
        /// index was found.
        /// </summary>
        private int maxFlowIndex2 = -2;
        /// <summary>
        /// NaN marks "not yet summed"; MaxTotalFlow2 replaces it on first read.
        /// </summary>
        private double maxTotalFlow2 = double.NaN;
        private List<double> tempList;
        private List<double> pressList;
        /// <summary>
        /// Optional second calculation whose lists, first-flow indices, pressure loss and back
        /// pressure fill the "Cap" placeholders in WireSection.
        /// </summary>
        private DynamicBaseObj capasityObject;
        /// <summary>
        /// Four fixed slots, null where no piping is configured; built once by PipingArray.
        /// </summary>
        private Piping[] pipingArray;
	    /// <summary>
	    /// Per-slot vapor quality at MaxFlowIndex2, NaN for empty slots; built once by
	    /// VaporQualityList2.
	    /// </summary>
	    private double[] vaporQualityList2;
	    /// <summary>
	    /// Per-slot first step with positive flow, -1 when there is none; built once by
	    /// FirstFlowIndices.
	    /// </summary>
	    private int[] firstFlowIndices;
        /// <summary>
        /// Cache for RequiredArea; it stays null until a read of RequiredArea succeeds.
        /// </summary>
        protected Quantity requiredArea;
        /// <summary>
        /// Constructor with name and a piping object
        /// </summary>
        /// <param name="name">name of the calc</param>
        /// <param name="piping">the piping layout of the calc</param>
        public DynamicBaseObj(string name, Piping piping)
            : base(name, false)
        {
            // Set before Read so that anything Read triggers already sees the given layout.
            this.piping = piping;
            Read();
        }

        /// <summary>
        /// Constructor with name
        /// </summary>
        /// <param name="name">name of the calc</param>
        public DynamicBaseObj(string name)
            : base(name, false)
        {
            // Reading PipingArray here queries db before Read runs, so db has to be usable at this
            // point; the field is null if slot 0 has no piping.
            this.piping = PipingArray[0];
            Read();
        }

        /// <summary>
        /// Get/Set the capasity
        /// </summary>
        public DynamicBaseObj CapasityObject
        {
            get
            {
                return this.capasityObject;
            }
            set
            {
                this.capasityObject = value;
            }
        }

        /// <summary>
        /// List of times where scenario is evaluated
        /// </summary>
        [ScAttribute("Time",true, true)]
        public List<double> TimeList { get; set; }

        /// <summary>
        /// List of temperatures 
        /// </summary>
        [ScAttribute("Temp", true, true)]
        public List<double> TempList
        {
            get
            {
                return tempList;
            }

            set
            {
                tempList = value;
            }
        }

        /// <summary>
        /// List of pressures
        /// </summary>
        [ScAttribute("Pres", true, true)]
        public List<double> PressList
        {
            get
            {
                return pressList;
            }

            set
            {
                pressList = value;
            }
        }

        /// <summary>
        /// True if firefinder analysis was run and outlet size exceeds PV.
        /// </summary>
        [ScAttribute("FindA", false, true)]
        public bool ShouldFindArea { get; set; }

        /// <summary>
        /// Called after the data was read.
        /// </summary>
        public override void AfterRead()
        {
        }

        /// <summary>
        /// Used by RequiredArea to log a missing piping layout before it throws.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(DynamicBaseObj));
        /// <summary>
        /// This function gets the flow at the index, i
        /// </summary>
        /// <param name="pipe">-1 is the total, 0 is the top</param>
        /// <param name="i"></param>
        /// <returns></returns>
        public abstract double GetFlow(int pipe, int i);

        /// <summary>
        /// This function gets the average vapor quality at the index, i
        /// </summary>
        /// <param name="pipe"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        public abstract double GetVaporQuality(int pipe, int i);



        /// <summary>
        /// Get the total flow at i'th index
        /// </summary>
        /// <param name="i">the time index</param>
        /// <returns>the sum of the flows of all pipings</returns>
        public double GetTotalFlow(int i)
        {
            // Sums GetFlow over the occupied slots only; with no piping at all the total is 0.
            // Example: slots 0 and 3 with flows 1.5 and 0.5 give 2.0.
            double e = 0;
            for (int k = 0; k < 4; k++)
            {
                if (this.PipingArray[k] != null)
                {
                    e += this.GetFlow(k, i);
                }
            }
            return e;
        }

        /// <summary>
        /// Get the inlet pressure loss for the given piping, pipe.
        /// </summary>
        /// <param name="pipe">Pipe index, 0 is top, 1 is bottom</param>
        /// <param name="i">the time index</param>
        /// <returns></returns>
        public double GetInletPLoss(int pipe, int i)
        {
            // Indexing past slot 3 throws here, as no range check comes before it; an empty slot
            // gives NaN, unlike a failed lookup, which gives 0.0.
            Piping piping = this.PipingArray[pipe];

            if (piping == null)
            {
                return double.NaN;
            }

            int num = 0;
            // Picks the variant digit for the result key: 2 when the piping has an inlet rupture
            // disk, else 1; any exception while checking also falls back to 1.
            try
            {
                if (piping.InletRD != null)
                {
                    num = 2;
                }
                else
                {
                    num = 1;
                }
            }
            catch (Exception)
            {
                num = 1;
            }

            string text;
            // Slot 0 has no slot number in the key, and other slots use their 1-based number.
            // Example: Name "S1", Key "K", pipe 1 with InletRD gives "S1.K.o.2.dp2rd_ir".
            if (pipe == 0)
            {
                text = string.Format("{0}.{1}.o.dp{2}rd_ir", this.Name, this.Key, num);
            }
            else
            {
                text = string.Format("{0}.{1}.o.{2}.dp{3}rd_ir", new object[]
				{
					this.Name, 
					this.Key, 
					pipe + 1, 
					num
				});
            }

            double result = 0.0;
            // Any failure, whether the list is absent or i is out of its range, is reported as 0.0
            // rather than thrown.
            try
            {
                result = this.db.GetList(text)[i];
            }
            catch (Exception)
            {
                result = 0.0;
            }
            return result;
        }

        /// <summary>
        /// Get the back pressure for the given piping, pipe.
        /// </summary>
        /// <param name="pipe">Pipe index, 0 is top, 1 is bottom</param>
        /// <param name="i">the time index</param>
        /// <returns></returns>
        public double GetBackP(int pipe, int i)
        {
            Piping piping = this.PipingArray[pipe];

            if (piping == null)
            {
                return double.NaN;
            }

            // Same digit rule as GetInletPLoss, but without its exception fallback.
            int num = (piping.InletRD == null) ? 1 : 2;

            string text;

            // Key pattern mirrors GetInletPLoss with "bp" and no "_ir" suffix. Example: Name "S1",
            // Key "K", pipe 0 without InletRD gives "S1.K.o.bp1rd".
            if (pipe == 0)
            {
                text = string.Format("{0}.{1}.o.bp{2}rd", this.Name, this.Key, num);
            }
            else
            {
                text = string.Format("{0}.{1}.o.{2}.bp{3}rd", new object[] { this.Name, this.Key, pipe + 1, num });
            }

            double result = 0.0;
            // A missing list or an out-of-range index yields 0.0.
            try
            {
                result = this.db.GetList(text)[i];
            }
            catch (Exception)
            {
                result = 0.0;
            }
            return result;
        }
       
	    /// <summary>
        /// Get the number of pipings.
        /// </summary>
        public int PipingCount
        {
            get
            {
                // Counted once from PipingArray and cached; later changes to the slots are not
                // reflected.
                if (this.pipingCount < 0)
                {
                    this.pipingCount = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        if (this.PipingArray[i] != null)
                        {
                            this.pipingCount++;
                        }
                    }
                }
                
                return this.pipingCount;
            }
        }

        /// <summary>
        /// Get the piping array.
        /// </summary>
        public Piping[] PipingArray
        {
            get
            {
                // Built once: each slot's scenario entry description names a Piping object that
                // ProjectHelper resolves.
                if (this.pipingArray == null)
                {
                    this.pipingArray = new Piping[4];

                    string key;

                    for (int i = 0; i < 4; i++)
                    {
                        this.pipingArray[i] = null;
                        // Slot keys are "{Name}.scenario.i.Piping" for slot 0 and then Piping2,
                        // Piping3 and Piping4. Example: Name "S1", i = 2 gives
                        // "S1.scenario.i.Piping3".
                        key = string.Format("{0}.scenario.i.Piping", this.Name);
                        if (i > 0)
                        {
                            key += (i + 1).ToString();
                        }
                        string desc;
                        // A slot stays empty when the entry is absent, reads "NO PIPE", is blank
                        // or starts with "_", or when ProjectHelper finds no Piping by that name.
                        if (db.TryGetVarEntryDesc(key, out desc) && desc != "NO PIPE" && desc.Trim() != "" && !desc.StartsWith("_"))
                        {
                            var piping = ProjectHelper.Get<Piping>(desc);
                            if (piping != null)
                            {
                                this.pipingArray[i] = piping;
                            }
                        }
                    }
            }

                return this.pipingArray;
            }
        }
      
        /// <summary>
        /// Get the MaxFlowIndex2. If it returns -1, the index was not found.
        /// </summary>
        public int MaxFlowIndex2
        {
            get
            {
                // Computed once. When the total flow at maxPIndex is positive, the result is
                // maxPIndex or the next step if that step's total is strictly larger. Example:
                // totals 2.0 at step 4 and 2.5 at step 5, with count 10 and maxPIndex 4, give 5.
                if (this.maxFlowIndex2 == -2)
                {
                    int count = this.GetFlowCount();
                    this.maxFlowIndex2 = -1;

                    double maxFlow = this.GetTotalFlow(this.maxPIndex);
                    if (maxFlow > 0)
                    {
                        // The bound check keeps maxPIndex + 1 inside the flow count; at the last
                        // step maxPIndex is used as is.
                        if (maxPIndex < (count - 1) && this.GetTotalFlow(maxPIndex + 1) > maxFlow)
                        {
                            this.maxFlowIndex2 = maxPIndex + 1;
                        }
                        else
                        {
                            this.maxFlowIndex2 = maxPIndex;
                        }
                    }
                    else
                    {
                        // search for the index with the largest total flow
                        double max = double.MinValue;
                        int index = -1;

                        // Fallback scan over all steps; ties keep the earliest step. With a count
                        // of zero, or when no total compares greater (all NaN), index stays -1.
                        for (int i = 0; i < count; i++)
                        {
                            double curFlow = this.GetTotalFlow(i);
                            if (curFlow > max)
                            {
                                max = curFlow;
                                index = i;
                            }
                        }

                        if (index >= 0)
                        {
                            this.maxFlowIndex2 = index;
                        }
                    }
                }

                return this.maxFlowIndex2;
            }
        }

        /// <summary>
        /// Get the total flow at max flow, index1.
        /// </summary>
        public double MaxTotalFlow2
        {
            get
            {
                // Computed once as the sum of the occupied slots' flow at MaxFlowIndex2. When that
                // index is -1, the -1 goes to GetFlow unchanged.
                if (double.IsNaN(this.maxTotalFlow2))
                {
                    this.maxTotalFlow2 = 0.0;
                    for (int i = 0; i < 4; i++)
                    {
                        if (this.PipingArray[i] != null)
                        {
                            this.maxTotalFlow2 += this.GetFlow(i, this.MaxFlowIndex2);
                        }
                    }
                }
                
                return this.maxTotalFlow2;
            }
        }
        
        /// <summary>
        /// Get the VaporQualityList2. If not found, or if the piping does not exist, NaN is set for that pipe.
        /// </summary>
        /// <returns>The VaporQualityList2</returns>
        public double[] VaporQualityList2
        {
            get
            {
                if (this.vaporQualityList2 == null)
                {
                    // Four entries are always returned, in slot order, so callers can index by
                    // slot without checking PipingCount.
                    vaporQualityList2 = new double[4];
                    for (int pipingIndex = 0; pipingIndex < 4; pipingIndex++)
                    {
                        if (PipingArray[pipingIndex] != null)
                        {
                            vaporQualityList2[pipingIndex] = this.GetVaporQuality(pipingIndex, this.MaxFlowIndex2);
                        }
                        else
                        {
                            vaporQualityList2[pipingIndex] = double.NaN;
                        }
                    }
                }

                return this.vaporQualityList2;
            }
        }

        /// <summary>
        /// Get the FirstFlowIndices. If not found, or if the piping does not exist, a -1 is returned.
        /// </summary>
        public int[] FirstFlowIndices
        {
            get
            {
                // Computed once; if TimeList is still null on first read, every slot stays -1 for
                // the object's lifetime, so this has to be read after TimeList is filled.
                if (this.firstFlowIndices == null)
                {
                    this.firstFlowIndices = new int[4];
                    
                    for (int i = 0; i < 4; i++)
                    {
                        this.firstFlowIndices[i] = -1;
                    }
                    
                    if (this.TimeList != null)
                    {
                        int count = this.TimeList.Count;
                        for (int i = 0; i < 4; i++)
                        {
                            if (this.PipingArray[i] == null)
                            {
                                this.firstFlowIndices[i] = -1;
                            }
                            else
                            {
                                // j is declared outside the loop so that, after the scan, j ==
                                // count shows that no step had positive flow.
                                int j = 0;
                                for (; j < count; j++)
                                {
                                    // search for the first flow     
                                    if (this.GetFlow(i, j) > 0)
                                    {
                                        this.firstFlowIndices[i] = j;
                                        break;
                                    }
                                }
                                
                                // Reached only when the loop ran out without a break; this keeps
                                // the -1 marker set earlier.
                                if (j == count)
                                {
                                    // this is set to -1 if there is no flow
                                    this.firstFlowIndices[i] = -1;
                                }
                            }
                        }
                    }
                }

                return this.firstFlowIndices;
            }
        }

        /// <summary>
        /// Get the number of flow entries.
        /// </summary>
        protected abstract int GetFlowCount();

        /// <summary>
        /// Find the index of the maximum flow of the top piping
        /// </summary>
        protected void SetMaxFlowIndex()
        {
            // Scans only slot 0 and needs a flow strictly above 0.0 to count; ties keep the
            // earliest step. Example: flows [0, 3, 5, 5] give 2. When TimeList is null,
            // maxFlowIndex is left untouched.
            int num = 0;
            if (this.TimeList != null)
            {
                num = this.TimeList.Count;
                int num2 = 0;
                this.maxFlowIndex = -1;
                double num3 = 0.0;
                while (num2 < num)
                {
                    double flow = this.GetFlow(0, num2);
                    if (flow > num3)
                    {
                        this.maxFlowIndex = num2;
                        num3 = flow;
                    }
                    num2++;
                }
            }
        }

        /// <summary>
        /// Get/Set Temperature at which the GetPres was calculated.
        /// </summary>
        [ScQuantityAttribute("To", false, UnitType = UnitConverter.TEMP)]
        public Quantity Temp
        {
            get
            {
                return this.temp;
            }
            set
            {
                this.temp = value;
            }
        }

        /// <summary>
        /// Get/Set Inlet PB 
        /// </summary>
        [ScQuantityAttribute("Po", false, UnitType = UnitConverter.PRES)]
        public Quantity Pressure { get; set; }

        /// <summary>
        /// Get/Set top Flow Back P
        /// </summary>
        [ScQuantityAttribute("Pa", false, UnitType = UnitConverter.PRES)]
        public Quantity TopFlowBackP 
        {
            get
            {
                return this.topFlowBackP;
            }
            set
            {
                this.topFlowBackP = value;
            }
        }
        private Quantity temp;
        private Quantity bottomFlowBackP;
        private Quantity topFlowBackP;

        /// <summary>
        /// Get/Set bottom Flow Back p 
        /// </summary>
        [ScQuantityAttribute("Pabot", false, UnitType = UnitConverter.PRES)]
        public Quantity BottomFlowBackP
        {
            get
            {
                return this.bottomFlowBackP;
            }
            set
            {
                this.bottomFlowBackP = value;
            }
        }

        /// <summary>
        ///True if firefinder evaluated alternate flowrates (more than just screening rates).
        ///Firefinder must have been run for this property to be set.
        /// </summary>
        [ScBoolAttribute("Ifire", false,TrueString="YES", FalseString="NO")]
         public bool ConsiderFire {get;set;}
 

        /// <summary>
        /// Get/Set Set Pressure.
        /// </summary>
        [ScFormat(ScObj.Attributes.NanMethod.NA)]
        public Quantity SetP
        {
            get
            {
                // Uses the single layout in the piping field, not PipingArray; a PRV set pressure
                // takes priority over an inlet rupture disk's burst pressure.
                if (piping == null)
                {
                    return new Quantity(UnitConverter.PRES, double.NaN);

                }
                if (piping.PRV != null)
                {
                    return piping.PRV.SetP;
                }
                else if (piping.InletRD != null)
                {
                    return piping.InletRD.BurstP;
                }
                // Neither device is present, so NaN is returned, which the NanMethod.NA format
                // shows as not available.
                return new Quantity(UnitConverter.PRES, double.NaN);
            }
        }


        /// <summary>
        /// Get the time of the calc.
        /// </summary>
        [ScFormat("0.###", ScObj.Attributes.NanMethod.NA)]
        public double Time
        {
            get
            {
                // A null TimeList gives 0.0, but an out-of-range maxIndex still throws here.
                if (this.TimeList != null)
                {
                    return this.TimeList[this.maxIndex];
                }
                return 0.0;
            }
        }

        /// <summary>
        /// Get the time of the calc.
        /// </summary>
        [ScFormat("0.###", ScObj.Attributes.NanMethod.NA)]
        public double FirstTime
        {
            get
            {
                // Same rule as Time, using firstIndex.
                if (this.TimeList != null)
                {
                    return this.TimeList[this.firstIndex];
                }
                return 0.0;
            }
        }

        /// <summary>
        /// Get the temperature of the calc.
        /// </summary>
        [ScFormat(ScObj.Attributes.NanMethod.NA)]
        public double OutT
        {
            get
            {
                
                // Any exception, such as a null list or an out-of-range maxIndex, is turned into
                // -1.
                try
                {
                    return this.TempList[this.maxIndex];
                }
                catch (Exception e)
                {
                    string res = e.Message;
                    return -1;
                }
            }
        }

        /// <summary>
        /// Get the temperature of the calc.
        /// </summary>
        [ScFormat(ScObj.Attributes.NanMethod.NA)]
        public double FirstOutT
        {
            get
            {
                // Same -1 fallback as OutT, using firstIndex.
                try
                {
                    return this.TempList[this.firstIndex];
                }
                catch (Exception e)
                {
                    string res = e.Message;
                    return -1;
                }
            }
        }

        /// <summary>
        /// Gets the max P for all pipings.
        /// </summary>
        [ScFormat(ScObj.Attributes.NanMethod.NA)]
        public double MaxP
        {
            get
            {
                // double.MinValue is the "nothing seen" marker: a null or empty list leaves it in
                // place and yields NaN; otherwise the largest value goes through
                // UnitTool.ToPressureFromMPA.
                double result=double.MinValue;
                if (PressList != null)
                {

                    foreach (double pressure in PressList)
                    {
                        if (pressure > result)
                        {
                            result = pressure;
                        }
                    }
                }

                if (result == double.MinValue)
                {
                    return double.NaN;
                }
                return UnitTool.ToPressureFromMPA(result);
            }
        }

        /// <summary>
        /// Gets the max T for all pipings.
        /// </summary>
        [ScFormat(ScObj.Attributes.NanMethod.NA)]
        public double MaxT
        {
            get
            {
                // Same marker rule as MaxP, but the largest temperature is returned without any
                // unit conversion.
                double result = double.MinValue;

                if (TempList != null)
                {
                    foreach (double temperature in TempList)
                    {
                        if (temperature > result)
                        {
                            result = temperature;
                        }
                    }
                }

                if (result == double.MinValue)
                {
                    return double.NaN;
                }
                return result;
            }
        }


        /// <summary>
        /// Get the pressure at which all other properties were calculated.
        /// </summary>
        [ScFormat(ScObj.Attributes.NanMethod.NA)]
        public double OutP
        {
            get
            {
                // A null list gives 0.0; otherwise the value at maxIndex goes through
                // UnitTool.ToPressureFromMPA, and an out-of-range index throws.
                double result = 0.0;
                if (this.PressList != null)
                {
                    result = UnitTool.ToPressureFromMPA(this.PressList[this.maxIndex]);
                }

                return result;
            }
        }

        /// <summary>
        /// Get the pressure at which all other properties were calculated.
        /// </summary>
        [ScFormat(ScObj.Attributes.NanMethod.NA)]
        public double FirstOutP
        {
            get
            {
                // Returns the list value at firstIndex as stored, with no conversion, and -1 on
                // any exception.
                try
                {
                    return this.PressList[this.firstIndex];
                }
                catch (Exception e)
                {
                    string res = e.Message;
                    return -1;
                }
            }
        }

        

      

		/// <summary>
        /// Get the Required area.
        /// </summary>
        [ScAreaFormat]
        public override Quantity RequiredArea
        {
            get
            {
				// Cached once computed; the missing-piping error below is logged and thrown again
				// on every read, because nothing is cached in that case.
				if (this.requiredArea == null)

                {
					double num;
					if (this.piping == null)
					{
						string text = string.Format("The scenario {0} with the model key {1} has no related piping layout!", this.Name, this.Key);
						log.Error(text);
						throw new ApplicationException(text);
					}
                    // With ShouldFindArea, the device flow area is scaled by a multiplier read
                    // from the "{Name}.{Key}.o.amult" result; otherwise the multiplier is 1.0.
                    if (this.ShouldFindArea)
                    {
                        string key = string.Format("{0}.{1}.o.amult", this.Name, this.Key);
                        List<IEntryData> result;
                        Tuple<double, string> data;
                        // Long data is tried first, and its first element must be VarData. An
                        // empty long-data list, or no long data at all, falls back to the plain
                        // variable entry. If neither exists, data stays null and the multiplier is
                        // 1.0.
                        if (this.db.TryGetLongData(key, out result))
                        {
                            if (result.Count < 1)
                            {
                                VarEntry varEntry;
                                if (this.db.TryGetVarEntry(key, out varEntry))
                                {
                                    data = new Tuple<double, string>(varEntry.Val, varEntry.Desc);
                                }
                                else
                                {
                                    data = null;
                                }
                            }
                            else
                            {
                                VarData varData = result[0] as VarData;
                                if (varData == null)
                                {
                                    throw new ApplicationException(string.Format("Cannot get correct data from {0}!", key));
                                }
                                data = new Tuple<double, string>(varData.Val, varData.Desc);
                            }
                        }
                        else
                        {
                            VarEntry varEntry;
                            if (this.db.TryGetVarEntry(key, out varEntry))
                            {
                                data = new Tuple<double, string>(varEntry.Val, varEntry.Desc);
                            }
                            else
                            {
                                data = null;
                            }
                        }

                        if (data != null)
                        {
                            string multErr = data.Item2;
                            
                            // find the "+/-" portion of the Value and remove it.
                            int terr = multErr.IndexOf("+/-");
                            // The description must contain "+/-" after at least one character; a
                            // position of 0 is rejected just like a missing marker.
                            if (terr <= 0)
                            {
                                throw new ApplicationException(string.Format("Cannot find '+/-' in the entry {0}!", key));
                            }
                            double err;
                            // grab the error here
                            if (!double.TryParse(multErr.Substring(terr+3).Trim(), out err))
                            {
                                throw new ApplicationException(string.Format("Cannot find number in the entry {0}!", key));
                            }
                            // Multiplier is the stored value plus the parsed margin. Example: Val
                            // 1.2 with description "1.2 +/- 0.05" gives 1.25. The number is parsed
                            // with the current culture's rules.
                            num = data.Item1 + err;
                        }
                        else
                        {
                            num = 1.0;
                        }
                    }
                    else
                    {
                        num = 1.0;
                    }
					// A PRV flow area takes priority over an inlet rupture disk's; with neither,
					// the result is a NaN area.
					if (this.piping.PRV != null)
					{
						this.requiredArea = this.piping.PRV.FlowArea * num;
					}
					else if (this.piping.InletRD != null)
					{
						this.requiredArea = this.piping.InletRD.FlowArea * num;
					}
					else
					{
                        this.requiredArea = new Quantity(UnitConverter.AREA, double.NaN);
					}
				}
				return this.requiredArea;
			}
        }
        
        /// <summary>
        /// Wire the section
        /// </summary>
        /// <param name="section">the report section to fill</param>
        public override void WireSection(Section section)
        {
            // Without flow the base class wires the section. With flow, the named elements
            // "trg_max_flow", "trg_first_flow" and "trg_first_flow_name" are looked up before any
            // branch, so the section must contain all of them.
            if (hasFlow)
            {
                TableRowGroup trg = (TableRowGroup)section.FindName("trg_max_flow");
                TableRow firstFlowRow = (TableRow)((TableRowGroup)section.FindName("trg_first_flow")).FindName("trg_first_flow_name");

                // Single-piping layout, or one with no piping: the max-flow row group is either
                // removed or relabelled, and no per-slot rows are built.
                if (PipingCount <= 1)
                {
                    if (!this.showMax)
                    {
                        // The max-flow group is assumed to be in the section's first block, which
                        // has to be a Table.
                        Table t = (Table)section.Blocks.FirstBlock;
                        t.RowGroups.Remove(trg);
                    }
                    else
                    {
                        var paragraph = (Paragraph)trg.Rows[0].Cells[0].Blocks.FirstBlock;
                        var firstFlowParagraph = (Paragraph)firstFlowRow.Cells[0].Blocks.FirstBlock;
                        var run = (Run)paragraph.Inlines.FirstInline;
                        var firstFlowRun = (Run)firstFlowParagraph.Inlines.FirstInline;
                        // Switch labeling text so users notice the most important calc compared to others
                        if (this.maxIndex == this.maxPIndex)
                        {
                            for (int i = 0; i < 4; i++)
                            {
                                if (PipingArray[i] != null && this.FirstFlowIndices[i] != -1)
                                {
                                    if (i == 3)
                                    {
                                        run.Text = "Bottom: Flow at Maximum Pressure Data";
                                        firstFlowRun.Text = "Bottom: First Flow";
                                    }
                                    else
                                    {
                                        run.Text = "Flow at Maximum Pressure Data";
                                    }
                                }
                            }
                        }
                        else
                        {
                            run.Text = "Top: Maximum Flow Data";
                        }
                    }
                }
                else
                {
                    // Multi-piping layout: the first table is wired to this object, and the block
                    // right after it has to be the first-flow table, whose first row group is the
                    // template.
                    Table t = (Table)section.Blocks.FirstBlock;
                    t.WireObject(this);
                    Table fFlowT = (Table)t.NextBlock;

                    TableRowGroup origFFlowRow = fFlowT.RowGroups[0];

                    // The template is serialized to XAML before it is removed, so that each slot
                    // can parse its own independent copy; one WPF element cannot sit in two places
                    // in the tree.
                    string firstFlowString = XamlWriter.Save(origFFlowRow);

                    fFlowT.RowGroups.Remove(origFFlowRow);

                    for (int i = 0; i < 4; i++)
                    {
                        if (PipingArray[i] != null)
                        {

                            // Indices come from this object's FirstFlowIndices; a slot with no
                            // positive flow gets no row.
                            int firstFlowIndex = this.FirstFlowIndices[i];

                            if (firstFlowIndex != -1)
                            {
                                // new local dup of firstFlowRow
                                var row = XamlReader.Parse(firstFlowString) as TableRowGroup;
                                row.WireUnit();

                                Dictionary<string, string> dict = new Dictionary<string, string>();
                                // Each placeholder sits in its own try, so a missing list or
                                // out-of-range index leaves just that key out of the dictionary
                                // instead of aborting the row.
                                try
                                {
                                    dict.Add("@FirstTime", UnitTool.ToTime(this.TimeList[firstFlowIndex]).ToString("0.###"));
                                }
                                catch (Exception e1)
                                {
                                    string res = e1.Message;
                                }

                                try
                                {
                                    dict.Add("@FirstOutT", UnitTool.ToTemp(this.TempList[firstFlowIndex]).ToString("#,0.00"));
                                }
                                catch (Exception e1)
                                {
                                    string res = e1.Message;
                                }

                                try
                                {
                                    // The stored pressure is multiplied by 100000 before
                                    // UnitTool.ToP; the other pressures here go through
                                    // ToPressureFromMPA instead.
                                    double pressure = this.PressList[firstFlowIndex] * 100000d;
                                    pressure = UnitTool.ToP(pressure);
                                    dict.Add("@FirstOutP", pressure.ToString());
                                }
                                catch (Exception ee)
                                {
                                    string res = ee.Message;
                                }

                                // Capacity columns read the capacity object's lists at this
                                // object's first-flow index, while the pressure drop and back
                                // pressure use the capacity object's own first-flow index for the
                                // slot.
                                if (this.CapasityObject != null)
                                {
                                    try
                                    {
                                        dict.Add("@FirstTimeCap", UnitTool.ToTime(this.CapasityObject.TimeList[firstFlowIndex]).ToString("0.###"));
                                    }
                                    catch (Exception e1)
                                    {
                                        string res = e1.Message;
                                    }

                                    try
                                    {
                                        dict.Add("@FirstOutTCap", UnitTool.ToTemp(this.CapasityObject.TempList[firstFlowIndex]).ToString("#,0.00"));
                                    }
                                    catch (Exception e1)
                                    {
                                        string res = e1.Message;
                                    }

                                    try
                                    {
                                        dict.Add("@FirstOutPCap", UnitTool.ToPressureFromMPA(this.CapasityObject.PressList[firstFlowIndex]).ToString("#,0.00"));
                                    }
                                    catch (Exception e1)
                                    {
                                        string res = e1.Message;
                                    }
                                    int index = this.CapasityObject.FirstFlowIndices[i];
                                    // If the capacity object has no flow on this slot, index is
                                    // -1, and GetInletPLoss and GetBackP then return 0.0 because
                                    // the list lookup fails, or NaN when the slot is empty there.
                                    double inletPLoss = this.CapasityObject.GetInletPLoss(i, index);
                                    double backP = this.CapasityObject.GetBackP(i, index);
                                    dict.Add("@PDrop", inletPLoss.ToString("0.000"));
                                    dict.Add("@BackP", backP.ToString("0.000"));
                                }
                                else
                                {
                                    // Without a capacity object the five placeholders are set to
                                    // empty strings, so the template shows blanks rather than
                                    // unfilled tokens.
                                    dict.Add("@FirstTimeCap", "");
                                    dict.Add("@FirstOutTCap", "");
                                    dict.Add("@FirstOutPCap", "");
                                    dict.Add("@PDrop", "");
                                    dict.Add("@BackP", "");
                                }
                                // add flow rate
                                this.AddFlowRateToDict(i, dict);

                                row.WireDict(dict);

                                // Row titles name the slot's relief device; slot 3 is labelled
                                // "Bottom" and every other slot "Top".
                                if (this.PipingArray[i].ReliefDevice != null)
                                {
                                    if (i == 3)
                                    {
                                        row.SetRowGroupText(string.Format("Bottom: First Flow Data From {0}", PipingArray[i].ReliefDevice.Name));
                                    }
                                    else
                                    {
                                        row.SetRowGroupText(string.Format("Top: First Flow Data From {0}", PipingArray[i].ReliefDevice.Name));
                                    }
                                }
                                else
                                {
                                    row.SetRowGroupText(string.Format("Relief Device does not exist"));
                                }

                                // Inserting at Count - 1 keeps the table's last remaining row
                                // group at the end, with the new groups ahead of it in slot order.
                                // This needs at least one row group left after the template is
                                // removed.
                                fFlowT.RowGroups.Insert(fFlowT.RowGroups.Count - 1, row);
                            }
                        }
                    }
                }
            }
            else
            {
                base.WireSection(section);
            }
        }

        /// <summary>
        /// Called once for each first-flow row WireSection builds, with the slot index and the
        /// dictionary that already holds the time, temperature, pressure and capacity placeholders.
        /// </summary>
        public abstract void AddFlowRateToDict(int pipe, Dictionary<string, string> dict);

    }

}
