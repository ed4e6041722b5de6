using System;
using calnoVio.ScObj;

namespace calnoVio.StreamBuilder.Models
{
	/// <summary>
	/// Takes a stream's inputs from one segment of a scenario's piping layout.
	/// </summary>
	public abstract class BasePipeStreamWorker : BaseStreamWorker
	{
		protected string scName;

		protected bool isInlet;

		protected bool indexFromLastSegment;

		protected abstract string PipeKey { get; }

		internal abstract DoStreamInObj GetInputByIndex(int iExport);

		public BasePipeStreamWorker(string scName, string streamName, bool isInlet, bool indexFromLastSegment = false)
		{
			this.scName = scName;
			base.stream = streamName.ToUpper();
			this.isInlet = isInlet;
			this.indexFromLastSegment = indexFromLastSegment;
			// Records the scenario name globally. Each new worker overwrites it.
			db.SetVarEntryDesc("scenario.i.Name", scName, 0.0);
		}

		internal override DoStreamInObj GetInputObj()
		{
			int num;
			if (indexFromLastSegment)
			{
				num = LookupLastSegment();
			}
			else
			{
				num = LookupSegment();
			}
			if (num < 0)
			{
				return null;
			}
			return GetInputByIndex(num);
		}

		/// <summary>
		/// Prefers the first type 1 segment, then the first type 2, then the first type 0. Returns
		/// -1 if there are no segments or no match.
		/// </summary>
		protected int LookupSegment()
		{
			// An empty piping reference throws rather than returning -1.
			string text = db.GetDesc(string.Format("{0}.scenario.{1}.i.Piping", scName, PipeKey), "");
			if (text == "")
			{
				throw new ApplicationException("Cannot find piping layout for scenario " + scName + "!");
			}
			int num = db.GetInt(string.Format("{0}.pid.i.Nseg", text), 0);
			if (num == 0)
			{
				return -1;
			}
			int num2 = -1;
			int result = -1;
			for (int i = 0; i < num; i++)
			{
				string text2 = string.Format("{0}.pid.uop{1}", text, i);
				db.GetDesc(text2, "");
				string key = text2 + ".Type";
				int segmentType = db.GetInt(key, 0);
				if (segmentType == 1)
				{
					return i;
				}
				if (segmentType == 2)
				{
					if (num2 < 0)
					{
						num2 = i;
					}
				}
				else if (segmentType == 0 && result < 0)
				{
					result = i;
				}
			}
			if (num2 >= 0)
			{
				return num2;
			}
			if (result >= 0)
			{
				return result;
			}
			return -1;
		}

		/// <summary>
		/// Returns the index of the last segment, or -1 when the layout has none.
		/// </summary>
		protected int LookupLastSegment()
		{
			string text = db.GetDesc(string.Format("{0}.scenario.{1}.i.Piping", scName, PipeKey), "");
			if (text == "")
			{
				throw new ApplicationException("Cannot find piping layout for scenario " + scName + "!");
			}
			int num = db.GetInt(string.Format("{0}.pid.i.Nseg", text), 0);
			if (num != 0)
			{
				return num - 1;
			}
			return -1;
		}
	}
}
