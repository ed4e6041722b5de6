/*
 * Represents a piping segment with a single size throughout. Only inlet-side values are bound, and
 * each outlet-side getter returns its inlet counterpart, so inlet and outlet data always read
 * equal. Fitting values are fetched from db on first access, under a key built from Name, and then
 * cached. NodeInfo is likewise created on first access for the same name.
 */
using calnoVio.ioUnit;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;

namespace calnoVio.Report.Model.PidElements
{
	public class Segment : ReadonlyObject, IPipingElement
	{
		private const string modelUnitSystem = "flow";
		/// <summary>
		/// Null means the fitting values are not yet loaded, and NumberOfFittings fills this field.
		/// </summary>
		private List<double> fittings = null;
		private NodeInfo nodeInfo;

		public Segment(string name) : base(name, true)
		{
		}

		public string theUnitSystem()
		{
			return modelUnitSystem;
		}

		public string Type
		{
			get
			{
				return "Piping Segment";
			}
		}

		public override string Key => "pseg";

		#region Input

		[ScQuantity(UnitType = UnitConverter.LENGTH, Format = "0.##")]
		public Quantity Length { get; set; }

		[ScVal(Format = "0.##")]
		public double Angle { get; set; }

		[ScQuantity("eps", UnitType = UnitConverter.LENGTH, Format = "0.#########")]
		public Quantity Roughness { get; set; }

		public List<double> NumberOfFittings
		{
			get
			{
				// The values are loaded once. If GetList returns null, the field stays null and
				// the next access queries again.
				if (fittings == null)
				{
					// For a segment named P1 the key is P1.pseg.i.UserK.
					string UserK = string.Format("{0}.pseg.i.{1}", Name, "UserK");
					fittings = db.GetList(UserK);
				}

				return fittings;
			}
		}
		#endregion

		#region Output

		/// <summary>
		/// Bound to the same flowa key as Areai, so both properties hold the same value.
		/// </summary>
		[ScVal("flowa")]
		public double MinFlowArea { get; set; }

		[ScAttribute()]
		public int Edit { get; set; }

		[ScAttribute("Nps", false, true)]
		public string Npsi { get; set; }

		[ScAttribute("Schd", false, true)]
		public string Schdi { get; set; }

		public string Npso
		{
			get
			{
				// The outlet size is the inlet size, since a segment has one size throughout.
				return Npsi;
			}
		}

		public string Schdo
		{
			get
			{
				return Schdi;
			}
		}

		[ScUnitAttribute("Id", Unit = UnitName.Len)]
		public double IDi { get; set; }


		[ScUnitAttribute("Od", Unit = UnitName.Len)]
		public double ODi { get; set; }

		[ScUnitAttribute("flowa", Unit = UnitName.Area)]
		public double Areai { get; set; }

		[ScUnitAttribute("delta", Unit = UnitName.Len)]
		public double WallThicknessi { get; set; }

		[ScAttribute()]
		public bool IsNode { get; set; }

		public double IDo
		{
			get
			{
				return IDi;
			}
		}

		public double ODo
		{
			get
			{
				return ODi;
			}
		}

		public double Areao
		{
			get
			{
				return Areai;
			}
		}

		public double WallThicknesso
		{
			get
			{
				return WallThicknessi;
			}
		}

		public NodeInfo NodeInfo
		{
			get
			{
				if (nodeInfo == null)
				{
					// This getter only constructs the object with this segment's name. It neither
					// fills its properties nor calls AfterRead, so its arrays stay null here.
					nodeInfo = new NodeInfo(Name);
				}

				return nodeInfo;
			}
		}

		/// <summary>
		/// The explicit interface member returns the Name from ReadonlyObject.
		/// </summary>
		string IPipingElement.Name
		{
			get
			{
				return Name;
			}
		}
		#endregion
	}
}
