/*
 * Reads and writes two files of fixed-size binary records and evaluates temperature-dependent
 * property correlations from them. CompoundBankManager maps record n to byte offset n*800 and
 * builds a Compound with 40 constant properties, 15 temperature-dependent entries and a 20-byte
 * user field. IndexBankManager does the same with 464-byte index records, whose bytes are shifted
 * back before parsing and shifted again after formatting. Both managers cache the records loaded
 * through CompoundAt or IndexAt, and their update methods write back only cached records. DBCoder
 * converts between the file byte order and numbers.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Linq;
using calnoVio.Base;

namespace calnoVio.Databanks
{
	[Serializable]
	public class Compound
	{
		#region 对应TDP表中条目的常量

		public const int Solid_Density = 0;
		public const int Liquid_Density = 1;
		public const int Liquid_Vapor_Pressure = 2;
		public const int Heat_of_Vaporization = 3;
		public const int Solid_Heat_Capacity = 4;
		public const int Liquid_Heat_Capacity = 5;
		public const int Solid_Vapor_Pressure = 6;
		public const int Second_Virial_Coefficient = 7;
		public const int Liquid_Viscosity = 8;
		public const int Vapor_Viscosity = 9;
		public const int Liquid_Thermal_Conductivity = 10;
		public const int Vapor_Thermal_Conductivity = 11;
		public const int Surface_Tension = 12;
		public const int Ideal_Gas_Heat_Capacity = 13;
		public const int Solid_Thermal_Conductivity = 14;

		/// <summary>
		/// Display names for the 15 tdp slots, filled once by the static constructor.
		/// </summary>
		public static List<string> TdpNames;

		#endregion

		#region 对应PCP表中条目的常量
		public const int Molecular_Weight = 0;
		public const int Critical_Temperature = 1;
		public const int Critical_Pressure = 2;
		public const int Critical_Volume = 3;
		public const int Critical_Compressibility_Factor = 4;
		public const int Melting_Point = 5;
		public const int Triple_Point_Temperature = 6;
		public const int Triple_Point_Pressure = 7;
		public const int Normal_Boiling_Point = 8;
		public const int Liquid_Molar_volume = 9;
		public const int Liquid_Molar_volume_temperature = 10;
		public const int Ideal_Heat_of_formation = 11;
		public const int Ideal_Gas_Gibbs_Free_Energy_of_Formation = 12;
		public const int Ideal_Gas_Absolute_Entropy = 13;
		public const int Heat_of_fusion_at_melting_point = 14;
		public const int Standard_Net_Heat_of_Combustion = 15;
		public const int Acentric_factor = 16;
		public const int Radius_of_gyration = 17;
		public const int Solubility_Parameter = 18;
		public const int Dipole_Moment = 19;
		public const int Van_der_Waals_volume_parameter = 20;
		public const int Van_der_Waals_area_parameter = 21;
		public const int Refractive_Index = 22;
		public const int Flash_point = 23;
		public const int Lower_Flammability_Limit = 24;
		public const int Upper_Flammability_Limit = 25;
		public const int Autoignition_temperature = 26;
		public const int Melhem_m_factor = 27;
		public const int Melhem_n_factor = 28;
		public const int Melhem_KR1 = 29;
		public const int Melhem_KR2 = 30;
		public const int Melhem_KR3 = 31;
		public const int Heat_of_sublimation = 32;
		public const int Heat_of_sublimation_reference_temperature = 33;
		public const int Minimum_Ignition_Energy = 34;
		public const int EOS_liquid_density_translation_constant_Delta = 35;
		public const int EOS_liquid_density_translation_constant_A = 36;
		public const int EOS_liquid_density_translation_constant_B = 37;
		public const int Component_Type = 38;
		public const int Use_Condensed_Phase_as_Reference_State = 39;

		/// <summary>
		/// Display names for the 40 pcp slots, filled once by the static constructor.
		/// </summary>
		public static List<string> PcpNames;
		#endregion

		/// <summary>
		/// Allocates the 40 pcp and 15 tdp slots that GetCompoundRecord fills. The tdp length is
		/// taken from Standard_Net_Heat_of_Combustion, whose value 15 equals the number of tdp
		/// entries in each record.
		/// </summary>
		public Compound()
		{
			pcp = new PProperty[40];
			for (int i = 0; i < 40; i++) pcp[i] = new PProperty();

			tdp = new TempProperty[Standard_Net_Heat_of_Combustion];
			for (int i = 0; i < Standard_Net_Heat_of_Combustion; i++) tdp[i] = new TempProperty();
		}

		static Compound()
		{
			TdpNames = new List<string>();
			TdpNames.Add("Solid Density");
			TdpNames.Add("Liquid Density");
			TdpNames.Add("Vapor Pressure");
			TdpNames.Add("Heat of Vaporization");
			TdpNames.Add("Solid Heat Capacity");
			TdpNames.Add("Liquid Heat Capacity");
			TdpNames.Add("Ideal Gas Heat Capacity");
			TdpNames.Add("Second Virial Coefficient");
			TdpNames.Add("Liquid Viscosity");
			TdpNames.Add("Vapor Viscosity");
			TdpNames.Add("Liquid Thermal Conductivity");
			TdpNames.Add("Vapor Thermal Conductivity");
			TdpNames.Add("Surface Tension");
			TdpNames.Add("Unused");
			TdpNames.Add("Unused");

			PcpNames = new List<string>();
			PcpNames.Add("Molecular Weight");
			PcpNames.Add("Critical Temperature");
			PcpNames.Add("Critical Pressure");
			PcpNames.Add("Critical Volume");
			PcpNames.Add("Critical Compressibility Factor");
			PcpNames.Add("Melting Point");
			PcpNames.Add("Triple Point Temperature");
			PcpNames.Add("Triple Point Pressure ");
			PcpNames.Add("Boiling Point at 1 atm");
			PcpNames.Add("Liquid Molar volume");
			PcpNames.Add("Liquid Molar volume temperature");
			PcpNames.Add("Ideal Gas Heat of formation at 25 C");
			PcpNames.Add("Ideal Gas Free Energy of Formation at 25 C");
			PcpNames.Add("Ideal Gas Absolute Entropy at 25 C");
			PcpNames.Add("Enthalpy of fusion at melting point");
			PcpNames.Add("Standard Net Heat of Combustion");
			PcpNames.Add("Acentric factor");
			PcpNames.Add("Radius of gyration");
			PcpNames.Add("Solubility Parameter");
			PcpNames.Add("Dipole Moment");
			PcpNames.Add("van der Waals volume");
			PcpNames.Add("van der Waals area");
			PcpNames.Add("Refractive Index");
			PcpNames.Add("Flash point");
			PcpNames.Add("Lower Flammability Limit (volume percent)");
			PcpNames.Add("Upper Flammability Limit (volume percent)");
			PcpNames.Add("Autoignition temperature");
			PcpNames.Add("EOS M Factor");
			PcpNames.Add("EOS N Factor");
			PcpNames.Add("EOS Mc Factor");
			PcpNames.Add("Equilibrium K2 Factor");
			PcpNames.Add("Equilibrium K3 Factor");
			PcpNames.Add("Enthalpy of sublimation");
			PcpNames.Add("Enthalpy of sublimation reference temperature");
			PcpNames.Add("Minimum Ignition Energy (MIE)");
			PcpNames.Add("EOS liquid density translation constant Delta");
			PcpNames.Add("EOS liquid density translation constant A");
			PcpNames.Add("EOS liquid density translation constant B");
			PcpNames.Add("Component Type");
			PcpNames.Add("Use Condensed Phase as Reference State");
		}

		private PProperty[] pcp;
		private TempProperty[] tdp;
		public int ID { get; set; }		
		public string User { get; set; }

		/// <summary>
		/// Returns the array itself, so callers change values in place, and UpdateCompound later
		/// writes those changes to the file.
		/// </summary>
		public PProperty[] Pcp
		{
			get
			{
				return pcp;
			}
		}

		public TempProperty[] Tdp
		{
			get
			{
				return tdp;
			}
		}

		/// <summary>
		/// Evaluates the correlation stored in tdp[property] at the given temperature. Constants
		/// 0..4 are A..E, and Accuracy acts as a sixth coefficient in equations 101, 201, 202, 205,
		/// 206 and 207. Equations with a reduced temperature divide by Pcp[1], the
		/// Critical_Temperature slot. An index outside 0..14 throws.
		/// </summary>
		public double TdpVal(int property, double temperature, bool ignoreMinMaxTemp = false)
		{
			TempProperty t = tdp[property];

			double A = t.Constants[0];
			double B = t.Constants[1];
			double C = t.Constants[2];
			double D = t.Constants[3];
			double E = t.Constants[4];

			double T = temperature;
			double v = 0;
			double DataAccuracy = t.Accuracy;

            // Unless ignoreMinMaxTemp is set, T is clamped into [MinTempLimit, MaxTempLimit]; e.g.
            // limits 200..600 and a temperature of 700 are evaluated at 600.
            if (!ignoreMinMaxTemp)
            {
                if (T > t.MaxTempLimit) T = t.MaxTempLimit;  // 超出工作温度范围，按照工作温度计算
                if (T < t.MinTempLimit) T = t.MinTempLimit;
            }
            

			double tr;// Reduced temperature

			// Per DD Sec 7.3.17.3

			switch (t.Equation)
			{
				case 100: // DD Sec 7.4.1, Eqn 100
					return A + B * T + C * Math.Pow(T, 2d) + D * Math.Pow(T, 3d) + E * Math.Pow(T, 4d);

				case 101: // DD Sec 7.4.1, Eqn 101
					return Math.Exp(A + B / T + C * Math.Log(T) + D * Math.Pow(T, E) + DataAccuracy * T);

				case 102: // DD Sec 7.4.1, Eqn 102
					v = A * Math.Pow(T, B) / (1 + C / T + D / Math.Pow(T, 2d));
					return v;

				case 103: // DD Sec 7.4.1, Eqn 103
					v = A + B * Math.Exp(-C / Math.Pow(T, D));
					return v;

				case 104: // DD Sec 7.4.1, Eqn 104
					v = A + B / T + C / Math.Pow(T, 3d) + D / Math.Pow(T, 8d) + E / Math.Pow(T, 9d);
					return v;

				case 105: // DD Sec 7.4.1, Eqn 105
					v = A / Math.Pow(B, 1 + Math.Pow(1 - T / C, D));
					return v;

				case 106: // DD Sec 7.4.1, Eqn 106
					// With Tc 500 and T 400, tr is 0.8 and the result is
					// A*0.2^(B+0.8C+0.64D+0.512E).
					tr = T / Pcp[1].Val;
					return A * Math.Pow(1 - tr, B + C * tr
					                            + D * Math.Pow(tr, 2d) + E * Math.Pow(tr, 3d));

				case 107: // DD Sec 7.4.1, Eqn 107
					v = A + B * Math.Pow(C / T / Math.Sinh(C / T), 2)
					    + D * Math.Pow(E / T / Math.Cosh(E / T), 2);
					return v;

				case 114: // Integral of Viscosity
					// Here tr is 1 - T/Tc rather than T/Tc, so T equal to Tc makes tr 0 and the
					// A^2/tr term infinite.
					tr = 1 - T / Pcp[1].Val;
					v = Math.Pow(A, 2) / tr +
					    B -
					    2 * A * C * tr -
					    A * D * Math.Pow(tr, 2)
					    - Math.Pow(C, 2) / 3 * Math.Pow(tr, 3)
					    - C * D / 2 * Math.Pow(tr, 4)
					    - Math.Pow(D, 2) / 5 * Math.Pow(tr, 5);
					return v;

				case 115:
					return Math.Exp(A + B / T + C * Math.Log(T) + D * Math.Pow(T, 2.0) + E / Math.Pow(T, 2));

				case 116:
					// Same 1 - T/Tc form as equation 114, with fractional powers of it.
					tr = 1 - T / Pcp[1].Val;
					v = A + B * Math.Pow(tr, 0.35) + C * Math.Pow(tr, 2.0 / 3.0)+
					    D * tr + E * Math.Pow(tr, 4.0 / 3.0);
					return v;

				case 200: // DD Sec 7.4.2, Eqn 200
					tr = T / Pcp[1].Val;
					v = D / A / Math.Pow(B, 1 + Math.Pow(1 - tr, C));
					return v;

				case 201: // DD Sec 7.4.2, Eqn 201
					v = A + B * T + C * Math.Pow(T, 2d) + D * Math.Pow(T, 3d) + E * Math.Pow(T, 4d)
					    + DataAccuracy * Math.Log(T);
					return v;

				case 202: // DD Sec 7.4.2, Eqn 202
					// Below MinTempLimit the formula is evaluated at the limit and then scaled by
					// temperature/T; e.g. a limit of 100 and a temperature of 50 give half the
					// value at 100. The scaling applies even when clamping already moved T to the
					// limit.
					if (temperature < Tdp[property].MinTempLimit)
					{
						T = Tdp[property].MinTempLimit;
					}

					v = A + B * T + C * Math.Pow(T, 2d) + D * Math.Pow(T, 3d) + E / Math.Pow(T, 2d)
					    + DataAccuracy * Math.Log(T);

					if (temperature < Tdp[property].MinTempLimit)
					{
						v = v * temperature / T;
					}

					return v;

				case 203: // DD Sec 7.4.2, Eqn 203
					tr = T / Pcp[1].Val;
					v = A / Math.Pow(B, Math.Pow(1 - tr, C));
					return v;

				case 204: // DD Sec 7.4.2, Eqn 204
					v = A + B * T + C * Math.Pow(T, 2d) + D * Math.Pow(T, E);
					return v;

				case 205: // DD Sec 7.4.2, Eqn 205
					v = A * T + B * Math.Pow(T, 2d) + C * Math.Pow(T, 3d) + D * Math.Log(T)
					    + E / T + DataAccuracy / Math.Pow(T, 2d);
					return v;

				case 206: // DD Sec 7.4.2, Eqn 206
					v = A * T + B * Math.Pow(T, 2d) + C * Math.Pow(T, 3d) + D * Math.Pow(T, 4d)
					    + E * Math.Pow(T, 5d) + DataAccuracy * Math.Pow(T, 6d);
					return v;

				case 207:
					v = A + B / T + C * Math.Log(T) + D * Math.Pow(T, E) + DataAccuracy * T;
					return 1 / v; // convert from 1/rho to rho

				case 208:
					v = A + B / T + C * Math.Log(T) + D * Math.Pow(T, 2) + E / Math.Pow(T, 2);
					return 1 / v; // convert from 1/rho to rho

				// Any other equation number returns 0, whatever the temperature.
				default:
					return 0;
			}
		}
	}
	[Serializable]
	public class CompoundBankManager
	{
		private string tppFull;

		public string TppFull
		{
			get
			{
				return tppFull;
			}
		}

		/// <summary>
		/// The path comes from LatestVersion().TppPath; the file is not opened until a record is
		/// requested.
		/// </summary>
		public CompoundBankManager():this(calnoVio.Base.Path.LatestVersion().TppPath)
		{
		}

		/// <summary>
		/// Compounds by record number; CompoundAt fills this, and UpdateCompound writes back only
		/// entries found here.
		/// </summary>
		internal Dictionary<int, Compound> CompoundDict = new Dictionary<int, Compound>();

		public CompoundBankManager(string tpp)
		{
			tppFull = tpp;
		}

		/// <summary>
		/// Returns the cached Compound for record i or reads it on first request; later calls
		/// return the same instance, so edits made through it persist until UpdateCompound writes
		/// them. A failed read throws before anything is cached.
		/// </summary>
		public Compound CompoundAt(int i)
		{
			Compound r;

			if (CompoundDict.TryGetValue(i, out r))
			{
				return r;
			}
            r = LoadCompound(i);
            r.ID = i;
            CompoundDict.Add(i, r);
			return r;
		}

		private Compound LoadCompound(int irec)
		{
			FileStream tpStream = null;
			// Each record is 800 bytes: 40 pcp entries of 6 bytes (240), 15 tdp entries of 36
			// bytes (540) and 20 bytes of user text, so record 3 starts at byte 2400.
			byte[] rawData = new byte[800];

			try
			{
                // The file is opened on each call and closed in the finally block;
                // FileShare.ReadWrite lets other handles keep it open for reading or writing in
                // the meantime.
                tpStream = new FileStream(tppFull, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                
                tpStream.Seek(irec * 800, SeekOrigin.Begin);
				tpStream.Read(rawData, 0, 800);
				return (GetCompoundRecord(rawData)); // return tdp, TempPropertyCollection
			}
			finally
			{
				if (tpStream != null)
				{
					tpStream.Close();
					tpStream = null;
				}
			}
		}

		/// <summary>
		/// Parses the fields in file order, with j as the running byte offset; each float and
		/// UInt16 goes through DBCoder's pair-swapped byte order.
		/// </summary>
		private Compound GetCompoundRecord(byte[] rec)
		{
			Compound r = new Compound();

			int i;
			int j = 0;

			for (i = 0; i < 40; i++)
			{
				r.Pcp[i].Val = DBCoder.DecodeFloat(rec, j);
				j += 4;
				r.Pcp[i].PropertyCode = DBCoder.DecodeUInt16(rec, j);
				j += 2;
			}

			for (i = 0; i < 15; i++)
			{
				r.Tdp[i].Equation = DBCoder.DecodeUInt16(rec, j);
				j += 2;
				r.Tdp[i].StatusCode = DBCoder.DecodeUInt16(rec, j);
				j += 2;
				r.Tdp[i].Accuracy = DBCoder.DecodeFloat(rec, j);
				j += 4;
				r.Tdp[i].MinTempLimit = DBCoder.DecodeFloat(rec, j);
				j += 4;
				r.Tdp[i].MaxTempLimit = DBCoder.DecodeFloat(rec, j);
				j += 4;
				for (int k = 0; k < 5; k++)
				{
					r.Tdp[i].Constants[k] = DBCoder.DecodeFloat(rec, j);
					j += 4;
				}
			}

			// After 780 bytes, j points at the user field; each byte becomes one char and zero
			// bytes stay in the string as '\0', so User always has 20 characters.
			char[] c = new char[20];

			for (i = 0; i < 20; i++)
			{
				c[i] = (char)rec[j + i];
			}

			r.User = new string(c);

			return r;
		}

		/// <summary>
		/// Writes the cached compound irec over the first 780 bytes of its record, in the layout
		/// GetCompoundRecord reads; the user field is left untouched and is changed only through
		/// UpdateUser. Values are narrowed to float and UInt16 before encoding. An irec that was
		/// never loaded through CompoundAt is ignored.
		/// </summary>
		public void UpdateCompound(int irec)
		{
			Compound c;

			if (!CompoundDict.TryGetValue(irec, out c))
			{
				return;
			}

			FileStream tpStream = new FileStream(tppFull, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);

			try
			{
				tpStream.Seek(irec * 800, SeekOrigin.Begin);

				byte[] bb;

				for (int i = 0; i < 40; i++)
				{
					bb = DBCoder.EncodeFloat((float)c.Pcp[i].Val);
					tpStream.Write(bb, 0, 4);
					bb = DBCoder.EncodeUInt16((UInt16)(c.Pcp[i].PropertyCode));
					tpStream.Write(bb, 0, 2);
				}

				for (int i = 0; i < 15; i++)
				{
					bb = DBCoder.EncodeUInt16((UInt16)(c.Tdp[i].Equation));
					tpStream.Write(bb, 0, 2);
					bb = DBCoder.EncodeUInt16((UInt16)(c.Tdp[i].StatusCode));
					tpStream.Write(bb, 0, 2);
					bb = DBCoder.EncodeFloat((float)c.Tdp[i].Accuracy);
					tpStream.Write(bb, 0, 4);
					bb = DBCoder.EncodeFloat((float)c.Tdp[i].MinTempLimit);
					tpStream.Write(bb, 0, 4);
					bb = DBCoder.EncodeFloat((float)c.Tdp[i].MaxTempLimit);
					tpStream.Write(bb, 0, 4);
					for (int j = 0; j < 5; j++)
					{
						bb = DBCoder.EncodeFloat((float)c.Tdp[i].Constants[j]);
						tpStream.Write(bb, 0, 4);
					}
				}
			}
			finally
			{
				if (tpStream != null)
				{
					tpStream.Close();
					tpStream = null;
				}
			}
		}

		/// <summary>
		/// Writes user as zero-padded ASCII into the 20 bytes at irec*800 + 780; a name of more
		/// than 19 characters is ignored without error, which keeps at least one zero byte at the
		/// end. The cached Compound's User is not updated. FileShare.None makes the open throw
		/// while another handle holds the file.
		/// </summary>
		public void UpdateUser(int irec, string user)
		{
			FileStream tpStream = null;
			byte[] rawData = new byte[20];

			try
			{
				if (user.Length > 19) return;

				for (int i = 0; i < 20; i++) rawData[i] = 0;

				Encoding asciiEncoding = Encoding.ASCII;
				asciiEncoding.GetBytes(user, 0, user.Length, rawData, 0);

				tpStream = new FileStream(tppFull, FileMode.Open, FileAccess.ReadWrite, FileShare.None);
				tpStream.Seek(irec * 800 + 780, SeekOrigin.Begin); // User的存储位置
				tpStream.Write(rawData, 0, 20);
			}
			finally
			{
				if (tpStream != null)
				{
					tpStream.Close();
					tpStream = null;
				}
			}
		}
	}
	[Serializable]
	public class IndexBankManager
	{
		/// <summary>
		/// Code page 1252 is created on first use and shared by all instances for decoding index
		/// text.
		/// </summary>
		private static Encoding theEncoding;
		internal static Encoding TheEncoding
		{
			get
			{
				if (theEncoding == null)
				{
					theEncoding = Encoding.GetEncoding(1252);
				}

				return theEncoding;
			}
		}

		private string idFull;
		/// <summary>
		/// Full list built once by IndexList; its entries are separate objects from the ones in
		/// IndexDict.
		/// </summary>
		private List<DatabankIndex> indexList;

		public string IdFull
		{
			get
			{
				return idFull;
			}
		}

		public IndexBankManager():this(calnoVio.Base.Path.LatestVersion().IdPath)
		{
		}

		/// <summary>
		/// Index records by record number; IndexAt fills this, and UpdateIndex writes back only
		/// entries found here.
		/// </summary>
		internal Dictionary<int, DatabankIndex> IndexDict = new Dictionary<int, DatabankIndex>();

		public IndexBankManager(string id)
		{
			idFull = id;
		}

		/// <summary>
		/// Returns the cached record, or reads record i on first request and caches it with its ID
		/// set.
		/// </summary>
		public DatabankIndex IndexAt(int i)
		{
			DatabankIndex r;

			if (IndexDict.TryGetValue(i, out r))
			{
				return r;
			}
            r = LoadIndex(i);
            r.ID = i;
            IndexDict.Add(i, r);
			return r;
		}

		/// <summary>
		/// Reads every record on first access and keeps the list, so later file changes,
		/// UpdateIndex included, do not appear in it.
		/// </summary>
		public List<DatabankIndex> IndexList
		{
			get
			{
				if (indexList == null)
				{
					indexList = LoadAllIndex().ToList<DatabankIndex>();
				}

				return indexList;
			}
		}

		/// <summary>
		/// Lazy iterator: the file opens when enumeration starts, and the finally block closes it
		/// when enumeration ends or the enumerator is disposed. Records are read in 464-byte steps
		/// and numbered from 0, so ID n matches offset n*464 in LoadIndex. rawData is reused, but
		/// each record is parsed into a new DatabankIndex before the next read.
		/// </summary>
		public IEnumerable<DatabankIndex> LoadAllIndex()
		{
			FileStream tpStream = null;
			byte[] rawData = new byte[464];

			try
			{
				tpStream = new FileStream(idFull, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
	            int i = 0;

				while (tpStream.Read(rawData, 0, 464) != 0)
				{
					DecodeIndexRecord(rawData);
					DatabankIndex index = GetIndexRecord(rawData);
					index.ID = i++;
					yield return index;
				}
			}
			finally
			{
				if (tpStream != null)
				{
					tpStream.Close();
					tpStream = null;
				}
			}
		}

		/// <summary>
		/// Reads one 464-byte record at irec*464, reverses the byte shifts, then parses it.
		/// </summary>
		private DatabankIndex LoadIndex(int irec)
		{
			FileStream tpStream = null;
			byte[] rawData = new byte[464];

			try
			{
                tpStream = new FileStream(idFull, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                
                tpStream.Seek(irec * 464, SeekOrigin.Begin);

				tpStream.Read(rawData, 0, 464);
				DecodeIndexRecord(rawData);
				return (GetIndexRecord(rawData));
			}
			finally
			{
				if (tpStream != null)
				{
					tpStream.Close();
					tpStream = null;
				}
			}
		}

		/// <summary>
		/// Rebuilds the 464-byte record from the cached index irec. Bytes 0..3 hold the flags,
		/// seven 40-byte text fields start at offset 4 and three 60-byte fields start at 284, all
		/// zero-padded. Longer text is cut to its field size. A null text field throws before
		/// anything is written, and an uncached irec is ignored.
		/// </summary>
		public void UpdateIndex(int irec)
		{
			DatabankIndex index;

			if (!IndexDict.TryGetValue(irec, out index))
			{
				return;
			}

			FileStream tpStream = new FileStream(idFull, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);

			try
			{
				byte[] rawData = new byte[464];

				for (int i = 0; i < 464; i++) rawData[i] = 0;

				Encoding.ASCII.GetBytes(index.Name, 0, Math.Min(index.Name.Length, 40), rawData, 4);
				Encoding.ASCII.GetBytes(index.Formula, 0, Math.Min(index.Formula.Length, 40), rawData, 44);
				Encoding.ASCII.GetBytes(index.Structure, 0, Math.Min(index.Structure.Length, 40), rawData, 84);
				Encoding.ASCII.GetBytes(index.Alias1, 0, Math.Min(index.Alias1.Length, 40), rawData, 124);
				Encoding.ASCII.GetBytes(index.Alias2, 0, Math.Min(index.Alias2.Length, 40), rawData, 164);
				Encoding.ASCII.GetBytes(index.Alias3, 0, Math.Min(index.Alias3.Length, 40), rawData, 204);
				Encoding.ASCII.GetBytes(index.Ref, 0, Math.Min(index.Ref.Length, 40), rawData, 244);
				Encoding.ASCII.GetBytes(index.Com1, 0, Math.Min(index.Com1.Length, 60), rawData, 284);
				Encoding.ASCII.GetBytes(index.Com2, 0, Math.Min(index.Com2.Length, 60), rawData, 344);
				Encoding.ASCII.GetBytes(index.Com3, 0, Math.Min(index.Com3.Length, 60), rawData, 404);
				
				if (index.Used) rawData[0] = 1;
				if (index.Tpp) rawData[1] = 1;
				if (index.Env) rawData[2] = 1;
				if (index.His) rawData[3] = 1;

				// Shifting comes after every field is placed, because it covers all 464 bytes,
				// padding included.
				EncodeIndexRecord(rawData);
				tpStream.Seek(irec * 464, SeekOrigin.Begin);
				tpStream.Write(rawData, 0, 464);
			}
			finally
			{
				if (tpStream != null)
				{
					tpStream.Close();
					tpStream = null;
				}
			}
		}

		/// <summary>
		/// Returns at most maxCount bytes from startIndex, stopping at the first zero byte; e.g.
		/// bytes 'H','2','O',0 with maxCount 40 give "H2O". A field with no zero byte yields all
		/// maxCount characters.
		/// </summary>
		private string GetStr(byte[] s, int startIndex, int maxCount)
		{
			int j = maxCount;

			for (int i = 0; i < maxCount; i++)
			{
				if (s[startIndex + i] == 0)
				{
					j = i;
					break;
				}
			}

			return TheEncoding.GetString(s, startIndex, j);
		}

		private DatabankIndex GetIndexRecord(byte[] s)
		{
			DatabankIndex i = new DatabankIndex();

			i.Name = GetStr(s, 4, 40);
			i.Formula = GetStr(s, 44, 40);
			i.Structure = GetStr(s, 84, 40);
			i.Alias1 = GetStr(s, 124, 40);
			i.Alias2 = GetStr(s, 164, 40);
			i.Alias3 = GetStr(s, 204, 40);
			i.Ref = GetStr(s, 244, 40);
			i.Com1 = GetStr(s, 284, 60);
			i.Com2 = GetStr(s, 344, 60);
			i.Com3 = GetStr(s, 404, 60);

			// Only a byte value of exactly 1 counts as true.
			i.Used = s[0] == 1;
			i.Tpp = s[1] == 1;
			i.Env = s[2] == 1;
			i.His = s[3] == 1;

			return i;
		}

		/// <summary>
		/// Subtracts a fixed amount from each byte, the amount depending on which of six byte
		/// ranges the byte falls in, wrapping past 0. EncodeIndexRecord adds the same amounts over
		/// the same ranges, so the two undo each other. The ranges and amounts must stay identical
		/// in both methods, or written records read back altered.
		/// </summary>
		private void DecodeIndexRecord(byte[] s)
		{
			int i;
			for (i = 0; i < 4; i++)
			{
				s[i] -= 10;
			}

			for (; i < 44; i++)
			{
				s[i] -= 17;
			}

			for (; i < 123; i++)
			{
				s[i] -= 5;
			}

			for (; i < 200; i++)
			{
				s[i] -= 128;
			}

			for (; i < 333; i++)
			{
				s[i] -= 110;
			}

			for (; i < 464; i++)
			{
				s[i] -= 77;
			}
		}

		/// <summary>
		/// Inverse of DecodeIndexRecord; applied to a formatted record just before UpdateIndex
		/// writes it.
		/// </summary>
		private void EncodeIndexRecord(byte[] s)
		{
			int i;
			for (i = 0; i < 4; i++)
			{
				s[i] += 10;
			}

			for (; i < 44; i++)
			{
				s[i] += 17;
			}

			for (; i < 123; i++)
			{
				s[i] += 5;
			}

			for (; i < 200; i++)
			{
				s[i] += 128;
			}

			for (; i < 333; i++)
			{
				s[i] += 110;
			}

			for (; i < 464; i++)
			{
				s[i] += 77;
			}
		}
	}
	[Serializable]
	public class DatabankIndex
	{
		public int ID { get; set; }
		public bool Used { get; set; }
		public bool Tpp { get; set; }
		public bool Env { get; set; }
		public bool His { get; set; }
		public string Name { get; set; }
		public string Formula { get; set; }
		public string Structure { get; set; }
		public string Alias1 { get; set; }
		public string Alias2 { get; set; }
		public string Alias3 { get; set; }
		public string Ref { get; set; }
        public string Com1 { get; set; }
        public string Com2 { get; set; }
        public string Com3 { get; set; }

        /// <summary>
        /// Inserts hyphens counting from the end of Ref: before the last digit and before the two
        /// digits ahead of it, e.g. "7732185" gives "7732-18-5". A two- or three-character Ref gets
        /// only the last hyphen, e.g. "123" gives "12-3", and shorter values are returned
        /// unchanged.
        /// </summary>
        public string CAS
        {
            get
            {
                if (Ref.Length > 3)
                {
                    return Ref.Substring(0, Ref.Length - 3) + "-" + Ref.Substring(Ref.Length - 3, 2) + "-" + Ref.Substring(Ref.Length - 1);
                }

                if (Ref.Length > 1)
                {
                    return Ref.Substring(0, Ref.Length - 1) + "-" + Ref.Substring(Ref.Length - 1);
                }

                return Ref;
            }
        }

	}
	/// <summary>
	/// Explicit layout overlays byte1 and byte2 on the two bytes of myData; on a little-endian host
	/// byte1 is the low byte.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	class UInt16Union
	{
		[FieldOffset(0)]
		internal byte byte1;
		[FieldOffset(1)]
		internal byte byte2;
		[FieldOffset(0)]
		internal UInt16 myData;
	}
	/// <summary>
	/// Converts numbers to and from file bytes by swapping each two-byte pair: file byte 0 goes to
	/// byte2, file byte 1 to byte1, and the same for each later pair. Each Encode method writes
	/// exactly the mapping its Decode reads, so a round trip returns the same bits. The startIndex
	/// overloads need startIndex plus the value size to lie within the array.
	/// </summary>
	static class DBCoder
	{
		internal static byte[] EncodeUInt16(UInt16 val)
		{
			UInt16Union u = new UInt16Union();
			u.myData = val;
			// On a little-endian host, 0x1234 becomes {0x12, 0x34}, so the high byte is stored
			// first.
			return new byte[]{u.byte2, u.byte1};
		}

		internal static UInt16 DecodeUInt16(byte[] data)
		{
			UInt16Union u = new UInt16Union();
			u.byte2 = data[0];
			u.byte1 = data[1];
			return u.myData;
		}

		internal static UInt16 DecodeUInt16(byte[] data, int startIndex)
		{
			UInt16Union u = new UInt16Union();
			u.byte2 = data[startIndex];
			u.byte1 = data[startIndex + 1];
			return u.myData;
		}

		internal static Int16 DecodeInt16(byte[] data)
		{
			Int16Union u = new Int16Union();
			u.byte2 = data[0];
			u.byte1 = data[1];
			return u.myData;
		}

		internal static Int16 DecodeInt16(byte[] data, int startIndex)
		{
			Int16Union u = new Int16Union();
			u.byte2 = data[startIndex];
			u.byte1 = data[startIndex + 1];
			return u.myData;
		}

		internal static Int32 DecodeInt32(byte[] data)
		{
			Int32Union u = new Int32Union();

			u.byte2 = data[0];
			u.byte1 = data[1];
			u.byte4 = data[2];
			u.byte3 = data[3];

			return u.myData;
		}

		internal static Int32 DecodeInt32(byte[] data, int startIndex)
		{
			Int32Union u = new Int32Union();

			u.byte2 = data[startIndex];
			u.byte1 = data[startIndex + 1];
			u.byte4 = data[startIndex + 2];
			u.byte3 = data[startIndex + 3];

			return u.myData;
		}

		internal static byte[] EncodeFloat(float val)
		{
			FloatUnion f = new FloatUnion();

			f.myData = val;

			// The pairs are swapped but keep their order: byte2, byte1, byte4, byte3.
			return new byte[]{f.byte2, f.byte1, f.byte4, f.byte3};
		}

		internal static float DecodeFloat(byte[] data)
		{
			FloatUnion f = new FloatUnion();

			f.byte2 = data[0];
			f.byte1 = data[1];
			f.byte4 = data[2];
			f.byte3 = data[3];

			return f.myData;
		}

		internal static float DecodeFloat(byte[] data, int startIndex)
		{
			FloatUnion f = new FloatUnion();

			f.byte2 = data[startIndex];
			f.byte1 = data[startIndex + 1];
			f.byte4 = data[startIndex + 2];
			f.byte3 = data[startIndex + 3];

			return f.myData;
		}

		internal static byte[] EncodeDouble(double val)
		{
			DoubleUnion f = new DoubleUnion();

			f.myData = val;

			// Same pattern over four pairs: each pair is swapped, and the pairs keep their order.
			return new byte[]{f.byte2, f.byte1, f.byte4, f.byte3, f.byte6, f.byte5, f.byte8, f.byte7};
		}

		internal static double DecodeDouble(byte[] data)
		{
			DoubleUnion f = new DoubleUnion();

			f.byte2 = data[0];
			f.byte1 = data[1];
			f.byte4 = data[2];
			f.byte3 = data[3];
			f.byte6 = data[4];
			f.byte5 = data[5];
			f.byte8 = data[6];
			f.byte7 = data[7];

			return f.myData;
		}

		internal static double DecodeDouble(byte[] data, int startIndex)
		{
			DoubleUnion f = new DoubleUnion();

			f.byte2 = data[startIndex];
			f.byte1 = data[startIndex + 1];
			f.byte4 = data[startIndex + 2];
			f.byte3 = data[startIndex + 3];
			f.byte6 = data[startIndex + 4];
			f.byte5 = data[startIndex + 5];
			f.byte8 = data[startIndex + 6];
			f.byte7 = data[startIndex + 7];
			
			return f.myData;
		}
	}
}
