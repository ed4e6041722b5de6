/*
 * Describes one stream's input as properties tagged with ScAttribute. Write walks them by
 * reflection and lets each attribute write its value under an entry name built from the Index:
 * unindexed "strmprop." names when Index is negative, or "streambuilder." names with the index as
 * a suffix. SetDefaults writes three fixed values using the same scheme. StreamExists compares
 * these inputs against the results already stored under StreamName, which lets BatchGenerateStream
 * skip streams that need no new run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using calnoVio.DBObj;
using calnoVio.ScObj;
using calnoVio.ScObj.Attributes;

namespace calnoVio.StreamBuilder
{
	internal class DoStreamInObj : DoStreamBaseObj
	{
		/// <summary>
		/// Read from SuperHelper.Db once, when the object is constructed.
		/// </summary>
		private DBManager db;

		/// <summary>
		/// -1 selects the unindexed strmprop entries. BatchGenerateStream assigns 0 to count-1 to
		/// the streams it regenerates.
		/// </summary>
		internal int Index = -1;

		[ScAttribute("Name", false, true, DefaultVal = 1.0)]
		public string StreamName { get; set; }

		[ScAttribute("Desc", false, true)]
		public string Desc { get; set; }

		[ScAttribute("Chem", false, true)]
		public string Mixture { get; set; }

		[ScAttribute("mass", false, true, DefaultDesc = "Mass Fraction")]
		public List<double> MassFrac { get; set; }

		[ScAttribute("vof", false, true, DefaultDesc = "svof")]
		public double Vof { get; set; }

		[ScAttribute("mdot", false, true, DefaultDesc = "Required Relief Rate")]
		public double Mdot { get; set; }

		[ScAttribute("Temp", false, true, DefaultDesc = "Te")]
		public double Temp { get; set; }

		[ScAttribute("Pres", false, true, DefaultDesc = "Pe")]
		public double Pres { get; set; }

		[ScAttribute("BP", false, true, DefaultDesc = "sis_BubP")]
		public double BubP { get; set; }

		[ScAttribute("BT", false, true, DefaultDesc = "sis_BubT")]
		public double BubT { get; set; }

		[ScAttribute("DP", false, true, DefaultDesc = "sis_DewP")]
		public double DewP { get; set; }

		[ScAttribute("DT", false, true, DefaultDesc = "sis_DewT")]
		public double DewT { get; set; }

		[ScAttribute()]
		public double TP { get; set; }

		[ScAttribute()]
		public double VF { get; set; }

		[ScAttribute(DefaultDesc = "sis_VOF_MASS")]
		public double VFM { get; set; }

		[ScAttribute(DefaultDesc = "sis_Vapor")]
		public double Vap { get; set; }

		[ScAttribute(DefaultDesc = "sis_Liquid")]
		public double Liq { get; set; }

		[ScAttribute("eos_ldm", true, true)]
		public DBPair Ldm { get; set; }

		[ScAttribute("eos_ideal", true, true)]
		public DBPair Ideal { get; set; }

		[ScAttribute("vle_search", true, true)]
		public DBPair IFlash { get; set; }

		[ScAttribute("area", false, true, DefaultDesc = "sArea")]
		public double Area { get; set; }

		[ScAttribute("eta", false, true, DefaultDesc = "Slip ratio exponent")]
		public double Eta { get; set; }

		[ScAttribute("zeta", false, true, DefaultDesc = "Slip ratio multiplier")]
		public double Zeta { get; set; }

		[ScAttribute("isPc", false, true, DefaultDesc = "sPc")]
		public double IsPc { get; set; }

		[ScAttribute()]
		public double Class { get; set; }

		[ScAttribute("t", false, true, DefaultDesc = "st")]
		public double T { get; set; }

		[ScAttribute("dt", false, true, DefaultDesc = "sdt")]
		public double Dt { get; set; }

		/// <summary>
		/// These two flags have no ScAttribute, so Write never emits them. They only relax the
		/// temperature and pressure checks in StreamExists.
		/// </summary>
		public bool SkipTemp { get; set; }

		public bool SkipPressure { get; set; }

		internal DoStreamInObj()
		{
			db = SuperHelper.Db;
		}

		public void SetDefaults()
		{
			if (Index < 0)
			{
				db.SetVarEntryVal("strmprop.i.isListing", 0.0);
				db.SetVarEntryVal("strmprop.i.angle", 0.0);
				db.SetVarEntryVal("strmprop.i.elevation", 0.1);
			}
			else
			{
				db.SetVarEntryVal("streambuilder.i.isListing." + Index, 0.0);
				db.SetVarEntryVal("streambuilder.i.angle." + Index, 0.0);
				db.SetVarEntryVal("streambuilder.i.elevation." + Index, 0.1);
			}
		}

		internal void Write()
		{
			// Only public instance properties are scanned, and those without an ScAttribute are
			// skipped.
			PropertyInfo[] properties = GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
			foreach (PropertyInfo info in properties)
			{
				ScAttribute attrib = GetAttrib(info);
				if (!(attrib == null))
				{
					string partialEntryName = GetPartialEntryName(info, attrib);
					string entryName;
					if (Index < 0)
					{
						// Example: an input attribute with entry "mdot" writes to strmprop.i.mdot
						// when Index is -1, and to streambuilder.i.mdot.2 when Index is 2.
						entryName = string.Format("strmprop.{0}.{1}", attrib.IsOutput ? "o" : "i", partialEntryName);
					}
					else
					{
						entryName = string.Format("streambuilder.{0}.{1}.{2}", attrib.IsOutput ? "o" : "i", partialEntryName, Index);
					}
					attrib.Write(this, entryName, info);
				}
			}
		}

		/// <summary>
		/// A stream counts as existing only if its .STR marker is present and every compared value
		/// matches. The first mismatch returns false. Most values are read from the stream's
		/// ".strm.i." entries, but mass fractions and equation-of-state pairs come from ".strm.o.".
		/// </summary>
		public bool StreamExists()
		{
			if (!db.HasVarEntry(string.Format("{0}.STR", StreamName)))
			{
				return false;
			}
			string inputPrefix = string.Format("{0}.strm.i.", StreamName);
			string outputPrefix = string.Format("{0}.strm.o.", StreamName);
			// A missing Chem entry reads as "", so it matches only an empty Mixture.
			if (db.GetDesc(inputPrefix + "Chem", "") != Mixture)
			{
				return false;
			}
			// The temperature check is skipped when SkipTemp is set or when Desc starts with "Two
			// Phase Pipe".
			if (!SkipTemp && !Desc.StartsWith("Two Phase Pipe") && !SameVal(db.GetVal(inputPrefix + "temp", double.NaN), Temp))
			{
				return false;
			}
			// Pressure passes when SameVal holds or when it is within 10 in absolute terms.
			// Example: stored 100 against 105 passes, but against 115 it fails.
			if (!SkipPressure && !SameVal(db.GetVal(inputPrefix + "pres", double.NaN), Pres) && Math.Abs(db.GetVal(inputPrefix + "pres", double.NaN) - Pres) > 10.0)
			{
				return false;
			}
			if (!SameVal(db.GetVal(inputPrefix + "area", double.NaN), Area))
			{
				return false;
			}
			if (!SameVal(db.GetVal(inputPrefix + "mdot", double.NaN), Mdot))
			{
				return false;
			}
			// Mass fractions are compared element by element with the SameVal tolerance, and a
			// length mismatch fails.
			List<double> list = db.GetList(outputPrefix + "mass");
			if (list == null || list.Count != MassFrac.Count)
			{
				return false;
			}
			for (int i = 0; i < list.Count; i++)
			{
				if (!SameVal(list[i], MassFrac[i]))
				{
					return false;
				}
			}
			// From here on the checks use exact equality. A missing entry reads as NaN, which is
			// never equal to anything, so it always fails.
			if (db.GetVal(inputPrefix + "BP", double.NaN) != BubP)
			{
				return false;
			}
			if (db.GetVal(inputPrefix + "BT", double.NaN) != BubT)
			{
				return false;
			}
			if (db.GetVal(inputPrefix + "DP", double.NaN) != DewP)
			{
				return false;
			}
			if (db.GetVal(inputPrefix + "DT", double.NaN) != DewT)
			{
				return false;
			}
			if (db.GetVal(inputPrefix + "Liq", double.NaN) != Liq)
			{
				return false;
			}
			if (db.GetVal(inputPrefix + "Vap", double.NaN) != Vap)
			{
				return false;
			}
			if (db.GetVal(inputPrefix + "TP", double.NaN) != TP)
			{
				return false;
			}
			if (db.GetVal(inputPrefix + "VF", double.NaN) != VF)
			{
				return false;
			}
			// Both the Val and the Desc of each pair must match. IFlash is not compared.
			DBPair pair = db.GetPair(outputPrefix + "eos_ideal");
			if (pair.Val != Ideal.Val || pair.Desc != Ideal.Desc)
			{
				return false;
			}
			pair = db.GetPair(outputPrefix + "eos_ldm");
			if (pair.Val != Ldm.Val || pair.Desc != Ldm.Desc)
			{
				return false;
			}
			if (db.GetVal(inputPrefix + "eta", double.NaN) != Eta)
			{
				return false;
			}
			if (db.GetVal(inputPrefix + "zeta", double.NaN) != Zeta)
			{
				return false;
			}
			if (db.GetVal(inputPrefix + "isPc", double.NaN) != IsPc)
			{
				return false;
			}
			if (db.GetVal(inputPrefix + "t", double.NaN) != T)
			{
				return false;
			}
			if (db.GetVal(inputPrefix + "dt", double.NaN) != Dt)
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Values match when they differ by less than 1e-10 in absolute terms, or otherwise when
		/// they are within 1e-8 relative to d2. If d2 is zero, only the absolute test can pass.
		/// Example: 1000.000005 against 1000 differs by 5e-6, a relative 5e-9, so it matches. NaN
		/// never matches.
		/// </summary>
		private static bool SameVal(double d1, double d2)
		{
			double difference = Math.Abs(d1 - d2);
			if (difference < 1E-10)
			{
				return true;
			}
			if (d2 == 0.0)
			{
				return Math.Abs(d1) < 1E-10;
			}
			if (!(difference / Math.Abs(d2) <= 1E-08))
			{
				return false;
			}
			return true;
		}
	}
}
