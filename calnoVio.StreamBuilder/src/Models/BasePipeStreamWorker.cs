/*
 * Builds a stream input for one end of a scenario's pipe. It first picks a segment index in the
 * piping layout named by the scenario's PipeKey entry. A derived class then turns that index into
 * a DoStreamInObj through GetInputByIndex. The constructor stores the scenario name, upper-cases
 * the stream name, and writes the scenario name into the shared database at once.
 */
using System;
using calnoVio.ScObj;

namespace calnoVio.StreamBuilder.Models
{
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
			// Constructing a worker already changes the shared database, before GetInputObj is
			// called.
			db.SetVarEntryDesc("scenario.i.Name", scName, 0.0);
		}

		internal override DoStreamInObj GetInputObj()
		{
			int index;
			if (indexFromLastSegment)
			{
				index = LookupLastSegment();
			}
			else
			{
				index = LookupSegment();
			}
			// A negative index yields null, which BatchGenerateStream reports as an error for this
			// stream.
			if (index < 0)
			{
				return null;
			}
			return GetInputByIndex(index);
		}

		/// <summary>
		/// The first segment of type 1 wins straight away. Otherwise the first of type 2 is used,
		/// then the first of type 0, and other types are ignored. Example: types [0, 2, 2] give 1.
		/// A missing Piping entry throws, and zero segments give -1.
		/// </summary>
		protected int LookupSegment()
		{
			string piping = db.GetDesc(string.Format("{0}.scenario.{1}.i.Piping", scName, PipeKey), "");
			if (piping == "")
			{
				throw new ApplicationException("Cannot find piping layout for scenario " + scName + "!");
			}
			int segmentCount = db.GetInt(string.Format("{0}.pid.i.Nseg", piping), 0);
			if (segmentCount == 0)
			{
				return -1;
			}
			int firstType2 = -1;
			int firstType0 = -1;
			for (int i = 0; i < segmentCount; i++)
			{
				string segmentEntry = string.Format("{0}.pid.uop{1}", piping, i);
				db.GetDesc(segmentEntry, "");
				string key = segmentEntry + ".Type";
				int segmentType = db.GetInt(key, 0);
				if (segmentType == 1)
				{
					return i;
				}
				if (segmentType == 2)
				{
					if (firstType2 < 0)
					{
						firstType2 = i;
					}
				}
				else if (segmentType == 0 && firstType0 < 0)
				{
					firstType0 = i;
				}
			}
			if (firstType2 >= 0)
			{
				return firstType2;
			}
			if (firstType0 >= 0)
			{
				return firstType0;
			}
			return -1;
		}

		/// <summary>
		/// Returns Nseg-1 without looking at segment types. A missing Piping entry throws, and zero
		/// segments give -1.
		/// </summary>
		protected int LookupLastSegment()
		{
			string piping = db.GetDesc(string.Format("{0}.scenario.{1}.i.Piping", scName, PipeKey), "");
			if (piping == "")
			{
				throw new ApplicationException("Cannot find piping layout for scenario " + scName + "!");
			}
			int segmentCount = db.GetInt(string.Format("{0}.pid.i.Nseg", piping), 0);
			if (segmentCount != 0)
			{
				return segmentCount - 1;
			}
			return -1;
		}
	}
}
