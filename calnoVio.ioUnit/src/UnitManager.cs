/*
 * Builds one shared catalogue of unit types and their units by reading an XML resource embedded in
 * the assembly of Unit, the first time Instance is read. Each temperature type also gets a
 * parallel delta-temperature type, kept in a separate dictionary that GetUnitType also searches
 * but GetUnitTypes and GetCurrentUnits leave out. After the temperature type's selected unit
 * changes, UpdateCurrentUnitIndexForDelta must be called to copy that selection to the delta type.
 * UnitSystem is static, so it survives ClearInstance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Reflection;

namespace calnoVio.ioUnit
{
    public class UnitManager
    {
		private static string _unitSystem = "";

		private static UnitManager instance;
		private Dictionary<int, UnitType> unitTypesDict;
		private Dictionary<int, UnitType> unitDeltaTypesDict;

		/// <summary>
		/// The resource name is the namespace of Unit followed by ".unit.xml"; if no such resource
		/// exists, the null stream makes XmlReader.Create throw, and LoadData rethrows it as an
		/// ApplicationException.
		/// </summary>
		private UnitManager()
		{
			unitTypesDict = new Dictionary<int, UnitType>();
			unitDeltaTypesDict = new Dictionary<int, UnitType>();
			Type type = typeof(Unit);
			string resourceName = string.Format("{0}.unit.xml", type.Namespace);
			using (Stream stream = type.Assembly.GetManifestResourceStream(resourceName))
			{
				LoadData(stream);
			}
		}

		public static UnitManager Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new UnitManager();
				}
				return instance;
			}
		}

		public string UnitSystem
		{
			get { return _unitSystem; }
			set { _unitSystem = value; }
		}

		/// <summary>
		/// The next read of Instance reloads the resource, so current-unit selections held in the
		/// old UnitType objects are lost.
		/// </summary>
		public static void ClearInstance()
		{
			instance = null;
		}

		/// <summary>
		/// Regular types are checked before delta types, so a key present in both returns the
		/// regular one.
		/// </summary>
		public UnitType GetUnitType(int index)
		{
			UnitType type = null;
			if (unitTypesDict.TryGetValue(index, out type))
			{
				return type;
			}
			if (unitDeltaTypesDict.TryGetValue(index, out type))
			{
				return type;
			}
			throw new ApplicationException("Unknown UnitType, TypeIndex: " + index.ToString());
		}

        /// <summary>
        /// get all unit types except delta
        /// </summary>
        /// <returns></returns>
        public IEnumerable<UnitType> GetUnitTypes()
		{
			// This indexes by 0 to Count-1, so types come out in index order, and the keys must
			// run without gaps from 0 or a KeyNotFoundException is thrown.
			for (int i = 0; i < unitTypesDict.Count; i++)
			{
				yield return unitTypesDict[i];
			}
		}

		/// <summary>
		/// Copies all four selection indexes from each TEMP type to each DELTA_T type, so
		/// differences show in the same unit as temperatures.
		/// </summary>
		public void UpdateCurrentUnitIndexForDelta()
		{
			foreach (UnitType type in GetUnitTypes())
			{
				if (type.TypeIndex == UnitConverter.TEMP)
				{
					foreach (UnitType deltaType in unitDeltaTypesDict.Values)
					{
						if (deltaType.TypeIndex == UnitConverter.DELTA_T)
						{
							deltaType.CurrentUnitIndex = type.CurrentUnitIndex;
							deltaType.flow_CurrentUnitIndex = type.flow_CurrentUnitIndex;
							deltaType.hazards_CurrentUnitIndex = type.hazards_CurrentUnitIndex;
							deltaType.props_CurrentUnitIndex = type.props_CurrentUnitIndex;
						}
					}
				}
			}
		}

		public List<Unit> GetCurrentUnits()
		{
			List<Unit> list = new List<Unit>();
			foreach (UnitType type in GetUnitTypes())
			{
				list.Add(type.CurrentUnit);
			}
			return list;
		}

		/// <summary>
		/// The file is read as a flat sequence in which each "unit" element belongs to the most
		/// recent "type" element; a unit before any type throws on the null unitType.
		/// </summary>
		private void LoadData(Stream stream)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.ConformanceLevel = ConformanceLevel.Document;
			settings.IgnoreWhitespace = true;
			settings.IgnoreComments = true;
			UnitType unitType = null;
			UnitType deltaUnitType = null;
			XmlReader reader = null;
			try
			{
				reader = XmlReader.Create(stream, settings);
				while (reader.Read())
				{
					if (XmlNodeType.Element == reader.NodeType)
					{
						if (reader.Name == "type")
						{
							unitType = new UnitType();
							unitType.TypeName = reader.GetAttribute("name");
							unitType.TypeIndex = int.Parse(reader.GetAttribute("value"));
							unitType.SiIndex = int.Parse(reader.GetAttribute("si"));
							unitType.MetricIndex = int.Parse(reader.GetAttribute("metric"));
							unitType.EngIndex = int.Parse(reader.GetAttribute("eng"));
							string content = reader.GetAttribute("others");
							if (!string.IsNullOrEmpty(content))
							{
								string[] ids = content.Split(new char[] { ',' });
								unitType.OtherIndexes = new int[ids.Length];
								for (int i = 0; i < ids.Length; i++)
								{
									unitType.OtherIndexes[i] = int.Parse(ids[i]);
								}
								if (unitType.TypeIndex == UnitConverter.AREA && unitType.OtherIndexes.Length >= 2)
								{
									// For AREA, the first two entries are replaced by fixed
									// indexes whatever the file lists.
									unitType.OtherIndexes[0] = 7;
									unitType.OtherIndexes[1] = 20;
								}
							}
							unitType.ScEntryName = reader.GetAttribute("scEntry");
							// A repeated type value makes Add throw, which ends loading.
							unitTypesDict.Add(unitType.TypeIndex, unitType);

							if (unitType.TypeIndex == UnitConverter.TEMP)
							{
								deltaUnitType = new UnitType();
								deltaUnitType.TypeName = unitType.TypeName;
								deltaUnitType.TypeIndex = UnitConverter.DELTA_T;
								deltaUnitType.SiIndex = unitType.SiIndex;
								deltaUnitType.MetricIndex = unitType.MetricIndex;
								deltaUnitType.EngIndex = unitType.EngIndex;
								// The same array is shared, so a change made through either type
								// appears in both.
								deltaUnitType.OtherIndexes = unitType.OtherIndexes;
								unitDeltaTypesDict.Add(deltaUnitType.TypeIndex, deltaUnitType);
							}
						}
						else if (reader.Name == "unit")
						{
							string display = reader.GetAttribute("display");
							// Underscores stand for spaces, so "a_b" becomes "a b"; a missing
							// display attribute throws here.
							if (display.Count(c => c == '_') > 0)
								display = display.Replace('_', ' ');
							Unit unit = new Unit(unitType,
													int.Parse(reader.GetAttribute("value")),
													reader.GetAttribute("desc"),
													display);
							unitType.SetUnit(unit);

							if (unitType.TypeIndex == UnitConverter.TEMP)
							{
								Unit deltaUnit = new Unit(deltaUnitType,
														int.Parse(reader.GetAttribute("value")),
														reader.GetAttribute("desc"),
														reader.GetAttribute("display"));
								deltaUnitType.SetUnit(deltaUnit);
							}
						}
					}
				}
				return;
			}
			catch (Exception ex)
			{
				// Only the message is kept, because the original exception is not passed on as the
				// inner exception.
				throw new ApplicationException("Error from UnitManager.LoadData: " + ex.Message);
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
    }
}
