/*
 * Groups the scenarios filed under one key into role lists: one required scenario, its supports,
 * the capacity, spare capacity and stability lists with their supports, and other scenarios. Each
 * accessor picks its items from these lists in a fixed priority order, and several of them, such
 * as ScName and MainVessel, return the first non-empty match. TotalAreaSi and
 * CapScToGenerateStream compute once and cache their result in private fields. Because of that
 * caching, SetCapRatio, RelateCapacityStability and RelateDynamicObj should run only after the
 * lists are fully populated. ModelIndex is a scratch record that SortModelList uses to sort
 * models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using calnoVio.ioUnit;
using calnoVio.Report.Model.Methods;
using calnoVio.ScObj;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// 這個項目主要是現行lpb與set的"項目清單","案件清單"，以及新分類出來的情境(Scenario)
    /// 分為
    /// 符合需求的情境
    /// 支援助情
    /// 減壓情境
    /// 穩定關鍵情境
    /// 其它
    /// 目的是要對這些進行分項處理
    /// </summary>
    public class ScenarioGroup : IComparable<ScenarioGroup>
    {
		public bool bShowReliefStreamData = false;
		public bool bHasFlow = false;
		// e.g., 21-OP-115-C001-1. Key is the full name.
		public string Key { get; private set; }
		/// <summary>
		/// Takes the text after the last dash, so "21-OP-115-C001-1" gives "1". A key with no dash
		/// makes LastIndexOf return -1, and Substring(0) then yields the whole key.
		/// </summary>
		public string KeyNumber
		{
			get
			{
				int i = Key.LastIndexOf("-");
				return Key.Substring(i + 1);
			}
		}
		//符合需求
		private Scenario requiredSc;
		//替代情境
		private List<Scenario> reqSupportList;
		//減壓情境
		private List<CapacityScenario> capList;
		//替代減壓情境
		private List<CapacityScenario> capSupportList;
		//穩定關鍵
		private List<CapacityScenario> stabilityList;
		//替代穩定關鍵
		private List<CapacityScenario> stabilitySupportList;
		//備用減壓
		private List<CapacityScenario> spareCapList;
		//其他情境
		private List<Scenario> otherScenarioList;
		//動態裝置
		private DynamicBaseObj dynamicCapacityObject;

		public ScenarioGroup(string key)
		{
			Key = key;
			ReqSupportList = new List<Scenario>();
			CapList = new List<CapacityScenario>();
			CapSupportList = new List<CapacityScenario>();
			StabilityList = new List<CapacityScenario>();
			StabilitySupportList = new List<CapacityScenario>();
			SpareCapList = new List<CapacityScenario>();
			OtherScenarioList = new List<Scenario>();
		}

		/// <summary>
		/// 符合需求情境
		/// </summary>
		public Scenario RequiredSc { get { return requiredSc; } set { requiredSc = value; } }
        /// <summary>
        /// 替代情境
        /// </summary>
        public List<Scenario> ReqSupportList { get { return reqSupportList; } private set { reqSupportList = value; } }
        /// <summary>
        /// 減壓
        /// </summary>
        public List<CapacityScenario> CapList { get { return capList; } private set { capList = value; } }
        /// <summary>
        /// 替代減壓
        /// </summary>
        public List<CapacityScenario> CapSupportList { get { return capSupportList; } private set { capSupportList = value; } }
        /// <summary>
        /// 穩定關鍵
        /// </summary>
        public List<CapacityScenario> StabilityList { get { return stabilityList; } private set { stabilityList = value; } }
        /// <summary>
        /// 替代穩定關鍵
        /// </summary>
        public List<CapacityScenario> StabilitySupportList { get { return stabilitySupportList; } private set { stabilitySupportList = value; } }
        /// <summary>
        /// 備用減壓
        /// </summary>
        public List<CapacityScenario> SpareCapList { get { return spareCapList; } private set { spareCapList = value; } }
        /// <summary>
        /// 其他
        /// </summary>
        public List<Scenario> OtherScenarioList { get { return otherScenarioList; } private set { otherScenarioList = value; } }

        public DynamicBaseObj DynamicCapacityObject { get { return dynamicCapacityObject; } set { dynamicCapacityObject = value; } }
        /// <summary>
        /// Checks the lists in a fixed priority and returns the name of the first scenario found. A
        /// group with no scenarios at all throws instead of returning null.
        /// </summary>
        public string ScName
        {
            get
            {
                if (RequiredSc != null)
                    return RequiredSc.Name;
                else if (ReqSupportList.Count > 0)
                    return ReqSupportList[0].Name;
                else if (CapList.Count > 0)
                    return CapList[0].Name;
                else if (CapSupportList.Count > 0)
                    return CapSupportList[0].Name;
                else if (StabilityList.Count > 0)
                    return StabilityList[0].Name;
                else if (StabilitySupportList.Count > 0)
                    return StabilitySupportList[0].Name;
                else if (SpareCapList.Count > 0) 
                    return SpareCapList[0].Name;
                else if (OtherScenarioList.Count > 0)
                    return OtherScenarioList[0].Name;
                else 
                    throw new ApplicationException("The scenario group has no scenarios! Key = " + this.Key);
            }
        }
		/// <summary>
		/// True only when every scenario in the required, capacity, spare, stability and other sets
		/// reports IsNotApp. The first applicable one returns false, and a group with none of these
		/// scenarios returns true.
		/// </summary>
		public bool IsNotApp
		{
			get
			{//符合需求情境
				foreach(var sc in GetRequiredScenarios())
				{
					if (!sc.IsNotApp)
						return false;
				}
				//減壓情境
				foreach(var capSc in CapList)
				{
					if (!capSc.IsNotApp)
						return false;
				}
				//備用減壓
				foreach (var capSc in SpareCapList)
				{
					if (!capSc.IsNotApp)
						return false;
				}
				//穩定關鍵
				foreach (var capSc in StabilityList)
				{
					if (!capSc.IsNotApp)
						return false;
				}
				//其他情境
				foreach (var sc in GetOtherScenarios())
				{
					if (!sc.IsNotApp)
						return false;
				}
				return true;
			}
		}
		/// <summary>
		/// Get the required scenario, the safeguard scenarios and the other scenarios. 取得所有的情境
		/// </summary>
		/// <returns></returns>
		public IEnumerable<Scenario> GetScenarios()
		{
			// RequiredSc comes first, and later loops skip items equal to it, so a scenario listed
			// in several roles is yielded once.
			if (RequiredSc != null)
				yield return RequiredSc;
			foreach (var sc in ReqSupportList)
			{
				if (sc != RequiredSc)
					yield return sc;
			}
			foreach (var sc in OtherScenarioList)
			{
				// Other scenarios also appearing in ReqSupportList were already yielded above, so
				// List.Contains filters them out.
				if (sc != RequiredSc && !ReqSupportList.Contains(sc))
					yield return sc;
			}
		}
		/// <summary>
		/// Get the required scenario and the safeguard scenarios.
		/// (符合需求情境)
		/// </summary>
		/// <returns></returns>
		public IEnumerable<Scenario> GetRequiredScenarios()
		{
			if (RequiredSc != null)
				yield return RequiredSc;
			//其他符合需求情境
			foreach (var sc in ReqSupportList)
			{
				if (sc != RequiredSc)
					yield return sc;
			}
		}
		/// <summary>
		/// Get the scenarios of GroupList except required and safeguard scenarios. 
		/// (其他)
		/// </summary>
		/// <returns></returns>
		public IEnumerable<Scenario> GetOtherScenarios()
		{
			foreach (var sc in OtherScenarioList)
			{
				if (sc != RequiredSc && !ReqSupportList.Contains(sc))
					yield return sc;
			}
		}
		/// <summary>
		/// 用名稱找情境
		/// </summary>
		/// <param name="scName"></param>
		/// <param name="sc"></param>
		/// <returns></returns>
		public bool TryGetScenario(string scName, out Scenario sc)
		{
			// Lookup is by exact, case-sensitive name over GetScenarios only, so capacity
			// scenarios are never found here.
			foreach (var s in GetScenarios())
			{
				if (s.Name == scName)
				{
					sc = s;
					return true;
				}
			}
			sc = null;
			return false;
		}
		/// <summary>
		/// 取得情境與模型的配對
		/// </summary>
		/// <returns></returns>
		public IEnumerable<Tuple<Scenario, ScModel>> GetScenarioAndModels()
		{
			// Three rules pick the models: non-support models from the required scenario, support
			// models that are not header objects from the support list, and support or Consequence
			// models that are not header objects from the other list. Unlike GetScenarios, this
			// method does not dedupe the other list against the required lists.
			if (RequiredSc != null)
			{
				foreach (var model in RequiredSc.ModelList)
				{
					if (!model.IsSupport)
						yield return new Tuple<Scenario, ScModel>(RequiredSc, model);
				}
			}


			foreach (var sc in ReqSupportList)
			{
				foreach (var model in sc.ModelList)
				{
					if (model.IsSupport && !(model.CalcObj is HeaderObjBase))
						yield return new Tuple<Scenario, ScModel>(sc, model);
				}
			}
            foreach (var sc in OtherScenarioList)
            {
                foreach (var model in sc.ModelList)
                {
                    if (model.IsSupport || model.ModelProperty.HasFlag(ModelPropertyEnum.Consequence))
                        if (!(model.CalcObj is HeaderObjBase))
                            yield return new Tuple<Scenario, ScModel>(sc, model);
                }
            }



		}

		public IEnumerable<Tuple<Scenario, ScModel>> GetRequiredScenarioAndModels()
		{
			if (RequiredSc != null)
			{
				foreach (var model in RequiredSc.ModelList)
				{
					if (!model.IsSupport)
						yield return new Tuple<Scenario, ScModel>(RequiredSc, model);
				}
			}


			foreach (var sc in ReqSupportList)
			{
				foreach (var model in sc.ModelList)
				{
					if (model.IsSupport && !(model.CalcObj is HeaderObjBase))
						yield return new Tuple<Scenario, ScModel>(sc, model);
				}
			}
		}
		public IEnumerable<Tuple<Scenario, ScModel>> GetOtherScenarioAndModels()
		{
			// OrderBy on a bool puts false before true, so real values sort ahead of "DEFAULT" or
			// empty ones. For example, Site "A" gives false and "DEFAULT" gives true, so "A" comes
			// first. The next ThenBy then orders the real values alphabetically. The same pair of
			// keys repeats for each field, and Name breaks the final ties.
			foreach (var sc in OtherScenarioList.OrderBy(x => x.Site=="DEFAULT" || x.Site=="").ThenBy(x => x.Site)
												.ThenBy(x => x.SpillSurface=="DEFAULT" || x.SpillSurface=="").ThenBy(x => x.SpillSurface)
												.ThenBy(x => x.Toxic=="DEFAULT" || x.Toxic=="").ThenBy(x => x.Toxic)
												.ThenBy(x => x.Thermal=="DEFAULT" || x.Thermal=="").ThenBy(x => x.Thermal)
												.ThenBy(x => x.Overpressure=="DEFAULT" || x.Overpressure=="").ThenBy(x => x.Overpressure)
												.ThenBy(x => x.Noise=="DEFAULT" || x.Noise=="").ThenBy(x => x.Noise)
												.ThenBy(x => x.Name))
			{
				List<ScModel> modelList = SortModelList(sc.ModelList);
				foreach (var model in modelList)
				{
					if (model.IsSupport || model.ModelProperty.HasFlag(ModelPropertyEnum.Consequence)) 
						if (!(model.CalcObj is HeaderObjBase))
							yield return new Tuple<Scenario, ScModel>(sc, model);
				}
			}

		}
		/// <summary>
		/// Orders models by their position in the GetLevel table. Each pass l moves every model at
		/// level l, in its original order, into the result, so equal levels keep their relative
		/// order. For example, "pipel" has level 15 and "jetd" has level 24, so pipel comes first.
		/// </summary>
		public List<ScModel> SortModelList(List<ScModel> modelList)
		{
			List<ModelIndex> modelIndexList = new List<ModelIndex>();
			List<ScModel> sortModelList = new List<ScModel>();
			ModelIndex modelIndex = null;
			foreach (var model in modelList)
			{
				modelIndex = new ModelIndex();
				modelIndex.iLevel = GetLevel(model.ModelKey);
				modelIndex.scModel = model;
				modelIndexList.Add(modelIndex);
			}
			for (int l = 0; l < GetLevel("fgas"); l++)
			{
				for (int i = 0; i < modelIndexList.Count(); i++)
				{
					//如果 查到的項目 與 l 值 符合, 就放到排序好的 list 再從原本的 list 刪除
					if (modelIndexList[i].iLevel == l)
					{
						sortModelList.Add(modelIndexList[i].scModel);
						// Removing shifts later items down one slot, so i-- makes the next
						// iteration re-read the same index.
						modelIndexList.Remove(modelIndexList[i]);
						i--;
					}
				}
				// Stops early once every model has been placed, so later levels are not scanned
				// for nothing.
				if (modelIndexList.Count == 0)
					break;
			}
			return sortModelList;
		}
		/// <summary>
		/// 找出是第幾個模型,藉以得知排序
		/// </summary>
		/// <param name="modelKey"></param>
		/// <returns></returns>
		public int GetLevel(string modelKey)
		{
			// A model's level is its index in this array. For example, "userflow" is 0 and "pipel"
			// is 15.
			string[] ModeArray = { "userflow", "iflow", "liqthrel", "apilrv", "lpool", "m2p", "two_pexp", "qsz2pfl", "mugf", "gexp", "ubhl", "apigrv", "qszfirev", "apisteam", "vapthrel", "pipel", "pipe2p", "pipeg", "headerl", "header2p", "headerg", "indoor", "ihgas", "chgas", "jetd", "2pjet", "plumer", "igp", "fdur", "wcurt", "pb1", "fball", "hcfp", "gfjet", "2pfjet", "vcfire", "uvce", "shock", "multi", "strehlow", "tkop", "tkop2p", "missile", "confined", "dust", "fgas", "lflow" };
            int i = 0;
			for (; i < ModeArray.Length; i++)
			{
				// string.Compare is case-sensitive, so "PipeL" matches nothing and gets -1. A null
				// key also compares unequal to every entry.
				if (string.Compare(modelKey, ModeArray[i]) == 0)
				{
					break ;
				}
			}

			if(i == ModeArray.Length)
				i = -1;

			return i;
		}
		/// <summary>
		/// 取得管線模型
		/// </summary>
		/// <returns></returns>
		public IEnumerable<Tuple<Scenario, ScModel>> GetScenarioAndHeaderModels()
		{
			// Mirrors the support-list rule of GetScenarioAndModels, but keeps only header-object
			// models, which that method excludes.
			foreach (var sc in ReqSupportList)
			{
				foreach (var model in sc.ModelList)
				{
					if (model.IsSupport && model.CalcObj is HeaderObjBase)
						yield return new Tuple<Scenario, ScModel>(sc, model);
				}
			}
		}
		/// <summary>
		/// 找出符合的模型
		/// </summary>
		/// <returns></returns>
		public IEnumerable<Tuple<Scenario, ScModel>> GetScenarioAndVesselModels()
		{
			foreach (var sc in ReqSupportList)
			{
				foreach (var model in sc.ModelList)
				{
					// Keeps support models whose calculation object is one of the three dynamic
					// vessel types.
					if (model.IsSupport && model.CalcObj is Dynamic2pObj)
						yield return new Tuple<Scenario, ScModel>(sc, model);
					else if (model.IsSupport && model.CalcObj is DynamicVapObj)
						yield return new Tuple<Scenario, ScModel>(sc, model);
					else if (model.IsSupport && model.CalcObj is DynamicLiqObj)
						yield return new Tuple<Scenario, ScModel>(sc, model);
				}
			}
		}
		//取得所有的減壓情境
		public IEnumerable<CapacityScenario> GetCapScenarios()
		{
			// Yields capacity, spare, capacity-support, then stability scenarios.
			// StabilitySupportList is not part of this sequence.
			foreach (var capSc in CapList)
			{
				yield return capSc;
			}
			foreach (var capSc in SpareCapList)
			{
				yield return capSc;
			}
			foreach (var capSc in CapSupportList)
			{
				yield return capSc;
			}
			foreach (var capSc in StabilityList)
			{
				yield return capSc;
			}
		}
		/// <summary>
		/// 第一個情境,依優先次序去第一個存在的情境
		/// </summary>
		public Scenario MainSc
		{
			get
			{
				// Only the required, support and other lists are considered here. Capacity
				// scenarios are reached through MainVessel instead.
				if (RequiredSc != null)
					return RequiredSc;
				else if (ReqSupportList.Count > 0)
					return ReqSupportList[0];
				else if (OtherScenarioList.Count > 0)
					return OtherScenarioList[0];
				else 
					return null;
			}
		}
		/// <summary>
		/// 取容器,依優先次序去第一個存在的情境
		/// </summary>
		public Vessel MainVessel
		{
			get
			{
				// Tries the main scenario's vessel first, then falls back to the first
				// capacity-side scenario in the order cap, spare, cap-support, stability.
				if (MainSc != null)
					return MainSc.Vessel;
				else if (CapList.Count > 0)
					return CapList[0].Vessel;
				else if (SpareCapList.Count > 0)
					return SpareCapList[0].Vessel;
				else if (CapSupportList.Count > 0)
					return CapSupportList[0].Vessel;
				else if (StabilityList.Count > 0)
					return StabilityList[0].Vessel;
				else
					return null;
			}
		}
		/// <summary>
		/// 取總面積
		/// </summary>
		private double totalAreaSi = -1;
		/// <summary>
		/// The value is computed once and cached, so scenarios added to CapList afterwards are not
		/// counted. When CapList is empty, the spare-list block below supplies the total.
		/// </summary>
		public double TotalAreaSi
		{
			get
			{
                //防止重覆計算
				if (totalAreaSi < 0)
				{
					totalAreaSi = 0;
					//加上所有的面積
					foreach (var capSc in CapList)
					{
						totalAreaSi += capSc.ActualArea.SiVal;
					}
				}
				// This check runs on every read, not just the first, so while CapList is empty and
				// the total is still 0 it re-sums SpareCapList. For example, spare areas 0.01 and
				// 0.03 give 0.04.
				if (totalAreaSi == 0 && CapList.Count == 0)
				{
					totalAreaSi = 0;
					foreach (var capSc in SpareCapList)
					{
						totalAreaSi += capSc.ActualArea.SiVal;
					}
				}
				return totalAreaSi;
			}
		}
        /// <summary>
        /// 是否含有這個情境的名稱
        /// </summary>
        /// <param name="scName"></param>
        /// <returns></returns>
        public bool Contains(string scName)
        {
            foreach (var sc in GetScenarios())
            {
                if (sc.Name == scName)
                    return true;
            }
            foreach (var capSc in GetCapScenarios())
            {
                if (capSc.Name == scName)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// 是否含有這個情境的名稱
        /// </summary>
        /// <param name="scName"></param>
        /// <returns></returns>
        public bool StabilityContains(string scName)
		{
			foreach (var capSc in StabilityList)
			{
				if (capSc.Name == scName)
					return true;
			}
			return false;
		}
		/// <summary>
		/// 是否含有這個情境的名稱
		/// </summary>
		/// <param name="scName"></param>
		/// <returns></returns>
		public bool StabilitySupportContains(string scName)
		{
			foreach (var capSc in StabilitySupportList)
			{
				if (capSc.Name == scName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Null means the search has not run yet, so a result of "none found" (false) is cached too
		/// and is not searched again.
		/// </summary>
		bool? shouldGenerateStreamSection = null;
		CapacityScenario capScToGenerateStream = null;

        /// <summary>
        /// 判斷減壓情境或穩定關鍵情境是否需要使用特定方法計算
        /// </summary>
		public CapacityScenario CapScToGenerateStream
		{
			get
			{
				if (!shouldGenerateStreamSection.HasValue)
				{
					// Scans the capacity and spare lists with the Required flag. If neither list
					// matches, the support, stability and stability-support lists are tried in
					// turn, each with its own flag, and the first hit in a list wins.
					foreach (var capSc in CapList)
					{
						if (capSc.CapObj.ShouldGetStreamSection(ModelPropertyEnum.Required))
						{
							capScToGenerateStream = capSc;
							shouldGenerateStreamSection = true;
							break;
						}
					}
					//備用減壓
					foreach (var capSc in SpareCapList)
					{
						if (capSc.CapObj.ShouldGetStreamSection( ModelPropertyEnum.Required))
						{
							capScToGenerateStream = capSc;
							shouldGenerateStreamSection = true;
							break;
						}
					}
					if (!shouldGenerateStreamSection.HasValue)
					{
						foreach (var capSc in CapSupportList)
						{
							if (capSc.CapObj.ShouldGetStreamSection( ModelPropertyEnum.Support))
							{
								capScToGenerateStream = capSc;
                                shouldGenerateStreamSection = true;
								break;
							}
						}
					}
					if (!shouldGenerateStreamSection.HasValue)
					{
						foreach (var capSc in StabilityList)
						{
							if (capSc.CapObj.ShouldGetStreamSection( ModelPropertyEnum.Stability))
							{
								capScToGenerateStream = capSc;
								shouldGenerateStreamSection = true;
								break;
							}
						}
					}
					if (!shouldGenerateStreamSection.HasValue)
					{
						foreach (var capSc in StabilitySupportList)
						{
							if (capSc.CapObj.ShouldGetStreamSection( ModelPropertyEnum.Support| ModelPropertyEnum.Stability))
							{
								capScToGenerateStream = capSc;
								shouldGenerateStreamSection = true;
								break;
							}
						}
					}
					if (!shouldGenerateStreamSection.HasValue)
						shouldGenerateStreamSection = false;
				}
				// Null when no list matched. Because the result is cached, scenarios added after
				// the first read are not considered.
				return capScToGenerateStream;
			}
		}
		/// <summary>
		/// 依需求面積排序
		/// </summary>
		public void Sort()
		{
			// Sorts with CompareByRequiredArea, so the support scenario with the largest required
			// area comes first.
			ReqSupportList.Sort(CompareByRequiredArea);
		}
		/// <summary>
		/// 依名稱排序
		/// </summary>
		public void SortCapacity()
		{
			CapList.Sort((c1, c2) => c1.Name.CompareTo(c2.Name));
			SpareCapList.Sort((c1, c2) => c1.Name.CompareTo(c2.Name));
		}
		/// <summary>
		/// 設定減壓情境的面積比率值
		/// </summary>
		public void SetCapRatio()
		{
			// Each ratio is the scenario's share of TotalAreaSi. For example, areas 1 and 3 with a
			// total of 4 give 0.25 and 0.75. When CapList is non-empty, the total sums only
			// CapList, so spare ratios are also taken against that total. ScenarioPair multiplies
			// by these ratios, so this method must run before pairs read their required values.
			foreach (var capSc in CapList)
			{
				if (capSc.ReliefDevice != null)
					capSc.Ratio = capSc.ActualArea.SiVal / TotalAreaSi;
			}
			foreach (var capSc in SpareCapList)
			{
				if (capSc.ReliefDevice != null)
					capSc.Ratio = capSc.ActualArea.SiVal / TotalAreaSi;
			}
		}
		/// <summary>
		/// Sorts in descending order, because the arguments to CompareTo are swapped. For example,
		/// 0.05 sorts ahead of 0.02. Scenarios with a null RequiredArea sort last.
		/// </summary>
		private int CompareByRequiredArea(Scenario sc1, Scenario sc2)
		{
			if (sc1.RequiredArea == null)
			{
				if (sc2.RequiredArea == null)
					return 0;
				else
					return 1;
			}
			if (sc2.RequiredArea == null)
			{
				return -1;
			}

			return sc2.RequiredArea.SiVal.CompareTo(sc1.RequiredArea.SiVal);
		}
		/// <summary>
		/// 取兩個裝置共用的連結
		/// </summary>
		public void RelateCapacityStability()
		{
			// Links each capacity or spare scenario to the first stability scenario whose relief
			// device has the same name. Scenarios without a device are left unlinked.
			foreach (var capSc in CapList)
			{
				if (capSc.ReliefDevice != null)
				{
					foreach (var stabSc in StabilityList)
					{
						if (stabSc.ReliefDevice != null && stabSc.ReliefDevice.Name == capSc.ReliefDevice.Name)
						{
							capSc.StabilityScenario = stabSc;
							break;
						}
					}
				}
			}

			foreach (var capSc in SpareCapList)
			{
				if (capSc.ReliefDevice != null)
				{
					foreach (var stabSc in StabilityList)
					{
						if (stabSc.ReliefDevice != null && stabSc.ReliefDevice.Name == capSc.ReliefDevice.Name)
						{
							capSc.StabilityScenario = stabSc;
							break;
						}
					}
				}
			}
		}

		public void RelateDynamicObj()
		{
			if(DynamicCapacityObject != null)
			{
				// The required scenario's dynamic object takes priority. If it has none, only the
				// first dynamic object in the support list receives the capacity object.
				if(RequiredSc != null && RequiredSc.CalcObj != null && RequiredSc.CalcObj is DynamicBaseObj)
				{
					(RequiredSc.CalcObj as DynamicBaseObj).CapasityObject = DynamicCapacityObject;
				}
				else
				{
					foreach (var sc in ReqSupportList)
					{
						if (sc.CalcObj != null && sc.CalcObj is DynamicBaseObj)
						{
							(sc.CalcObj as DynamicBaseObj).CapasityObject = DynamicCapacityObject;
							break;
						}
					}
				}
			}
		}

		public override string ToString()
		{
			return Key;
		}

		#region IComparable<ScenarioGroup> Members

		/// <summary>
		/// KeyNumber is compared as text, not as a number, so "10" sorts before "2". Equal suffixes
		/// fall back to comparing the full key.
		/// </summary>
		public int CompareTo(ScenarioGroup other)
		{
			int result = KeyNumber.CompareTo(other.KeyNumber);
			if (result != 0)
				return result;
			return Key.CompareTo(other.Key);
		}

		#endregion
	}
	/// <summary>
	/// Pairs a model with its GetLevel index for the bucket passes in SortModelList.
	/// </summary>
	public class ModelIndex
	{
		public int iLevel;
		public ScModel scModel;
	}
}
