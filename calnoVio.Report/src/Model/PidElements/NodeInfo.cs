/*
 * Holds up to four node references and their flow types as eight separate bound properties.
 * AfterRead folds these into three parallel four-slot arrays, where index 0 to 3 matches the
 * numeric suffix of the source properties. The arrays stay null until AfterRead has run.
 */
using calnoVio.DBObj;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Linq.Expressions;

namespace calnoVio.Report.Model.PidElements
{
	public class NodeInfo : ReadonlyObject
	{
		private const string modelUnitSystem = "";

		public NodeInfo(string name) : base(name, true)
		{
		}

		public string theUnitSystem()
		{
			return string.Empty;
		}

		[ScAttribute()]
		public DBPair NodeScRef0 { get; set; }

		[ScAttribute()]
		public DBPair NodeScRef1 { get; set; }

		[ScAttribute()]
		public DBPair NodeScRef2 { get; set; }

		[ScAttribute()]
		public DBPair NodeScRef3 { get; set; }

		[ScAttribute()]
		public string NodeFlowType0 { get; set; }

		[ScAttribute()]
		public string NodeFlowType1 { get; set; }

		[ScAttribute()]
		public string NodeFlowType2 { get; set; }

		[ScAttribute()]
		public string NodeFlowType3 { get; set; }

		public bool[] HasNodeScRefList { get; private set; }

		public string[] NodeScRefList { get; private set; }

		public string[] NodeFlowTypeList { get; private set; }

		public override string Key => "pseg";

		/// <summary>
		/// Must run after all eight properties are filled, because it reads every one of them, and
		/// a null in any of them throws. Each call replaces the three arrays with new ones.
		/// </summary>
		public override void AfterRead()
		{
			HasNodeScRefList = new bool[4];
			NodeScRefList = new string[4];
			NodeFlowTypeList = new string[4];

			// A slot counts as present only when Val is exactly 1.0, so 0.0 and 2.0 both give
			// false.
			HasNodeScRefList[0] = NodeScRef0.Val == 1.0;
			NodeScRefList[0] = NodeScRef0.Desc;
			// Trim removes surrounding padding, so " in " is stored as "in".
			NodeFlowTypeList[0] = NodeFlowType0.Trim();

			HasNodeScRefList[1] = NodeScRef1.Val == 1.0;
			NodeScRefList[1] = NodeScRef1.Desc;
			NodeFlowTypeList[1] = NodeFlowType1.Trim();

			HasNodeScRefList[2] = NodeScRef2.Val == 1.0;
			NodeScRefList[2] = NodeScRef2.Desc;
			NodeFlowTypeList[2] = NodeFlowType2.Trim();

			HasNodeScRefList[3] = NodeScRef3.Val == 1.0;
			NodeScRefList[3] = NodeScRef3.Desc;
			NodeFlowTypeList[3] = NodeFlowType3.Trim();
		}
	}
}
