/*
 * Holds the entries of one binary database file in memory, split into eight dictionaries keyed by
 * entry name, and offers lookup, filtering, renaming, removal, merging and dumping over them.
 * Loading goes through DBReader, which checks a header and then hands each entry to this object
 * through ReadEntry until the stream length is reached. Saving goes the other way: DBWriter writes
 * a header, then WriteEntry is called on the entries. Most bulk operations take an int mask of
 * Coll_ flags to pick dictionaries, plus a regular expression or string predicate on names to pick
 * entries. XML and external files are kept as Lzw-compressed byte buffers in UnknownEntry objects,
 * and the name held in m_fileName is shared by the parameterless Reload, ReadFile and SaveFile
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;
using System.IO;
using System.Xml.Linq;
using log4net;
using calnoVio.DBObj.Zips;

namespace calnoVio.DBObj
{
	/// <summary>
	/// Deriving from MarshalByRefObject means a caller in another application domain works through
	/// a proxy to this one instance rather than a copy; the dictionaries are public fields, so
	/// callers can also change them directly.
	/// </summary>
	[Serializable]
	public class DBManager : MarshalByRefObject
	{
		/// <summary>
		/// Logger behind LogEx; every message sent through it, including lookups that miss, is
		/// logged at Warn level.
		/// </summary>
		private static readonly ILog log = log4net.LogManager.GetLogger(typeof(DBManager));
		/// <summary>
		/// Selectors for the name-matching mode taken by the ...ByMethod calls; any value other
		/// than these three makes those calls throw an ApplicationException.
		/// </summary>
		public const int Method_StartsWith = 0;
		public const int Method_EndsWith = 1;
		public const int Method_Contains = 2;

		/// <summary>
		/// Bit flags for the coll masks; they can be OR-ed together, and each bulk method tests a
		/// flag with (coll &amp; flag) &gt; 0, so a mask of 0 selects nothing.
		/// </summary>
		public const int Coll_Var = 0x01;
		public const int Coll_Array = 0x02;
		public const int Coll_Long = 0x04;
		public const int Coll_DosFile = 0x10;
		public const int Coll_Unknown = 0x08;
		/// <summary>
		/// Combines all five flags: 0x01 | 0x02 | 0x04 | 0x08 | 0x10 = 0x1F, i.e. 31. Even this
		/// mask never reaches ByteImageDB or CoreImageDB, and only MergeInner also treats
		/// CompressedDB as part of Coll_Unknown.
		/// </summary>
		public static int Coll_All = Coll_Var | Coll_Array | Coll_DosFile | Coll_Long | Coll_Unknown;

		private string m_fileName;					// file name for loading and reloading
		/// <summary>
		/// When set, both SaveFileAs overloads return without writing anything; reading and
		/// in-memory edits are not affected.
		/// </summary>
		private bool m_readOnly;

		/// <summary>
		/// Creates or truncates the file at path and writes a header followed by each entry, from
		/// the collections chosen by coll, whose dictionary key matches pattern as a regular
		/// expression.
		/// </summary>
		public void DumpByRegex(string path, string pattern, int coll)
		{
			FileStream fs = null;
			BinaryWriter bw = null;
			try
			{
				fs = new FileStream(path, FileMode.Create, FileAccess.Write);
				bw = new BinaryWriter(fs);
				// The header goes first because ReadFile checks it and only then starts walking
				// entry positions.
				DBWriter dbWriter = new DBWriter(bw); dbWriter.WriteFileHeader();

				// Regex.IsMatch finds the pattern anywhere in the key unless it is anchored, so
				// "Temp" matches both "Temp1" and "a.Temp", while "^Temp" matches only the first.
				Predicate<string> pre = (str => Regex.IsMatch(str, pattern));
				DumpInner(dbWriter, pre, coll);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				// BinaryWriter.Close flushes and also closes fs; the separate fs.Close covers the
				// case where the writer was never created.
				if (bw != null)
					bw.Close();
				if (fs != null)
					fs.Close();
			}
		}

		/// <summary>
		/// Same as DumpByRegex, but keys are matched with EndsWith, StartsWith or Contains against
		/// pattern, as chosen by method; the single-argument StartsWith and EndsWith compare using
		/// the current culture, while Contains compares ordinally.
		/// </summary>
		public void DumpByMethod(string path, string pattern, int method, int coll)
		{
			FileStream fs = null;
			BinaryWriter bw = null;
			try
			{
				fs = new FileStream(path, FileMode.Create, FileAccess.Write);
				bw = new BinaryWriter(fs);
				DBWriter dbWriter = new DBWriter(bw); dbWriter.WriteFileHeader();
				Predicate<string> pre = null;
				// The method is checked only after the file has been created and its header
				// written, so an unknown method leaves a header-only file at path before the
				// exception propagates.
				if (method == Method_EndsWith)
					pre = (str => str.EndsWith(pattern));
				else if (method == Method_StartsWith)
					pre = (str => str.StartsWith(pattern));
				else if (method == Method_Contains)
					pre = (str => str.Contains(pattern));
				else
					throw new ApplicationException("From DumpByMethod: Unknown method!");
				DumpInner(dbWriter, pre, coll);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (bw != null)
					bw.Close();
				if (fs != null)
					fs.Close();
			}
		}

		/// <summary>
		/// Unlike the name-based dumps, this walks GetAll(), which covers all eight dictionaries
		/// including ByteImageDB, CoreImageDB and CompressedDB, and writes the entries whose Tag
		/// equals tag.
		/// </summary>
		public void DumpByTag(string path, int tag)
		{
			FileStream fs = null;
			BinaryWriter bw = null;
			try
			{
				fs = new FileStream(path, FileMode.Create, FileAccess.Write);
				bw = new BinaryWriter(fs);
				DBWriter dbWriter = new DBWriter(bw); dbWriter.WriteFileHeader();

				foreach (var entry in GetAll())
				{
					if (entry.Tag == tag)
						entry.WriteEntry(dbWriter);
				}// for it
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (bw != null)
					bw.Close();
				if (fs != null)
					fs.Close();
			}
		}

		/// <summary>
		/// Shared body of the name-based dumps. For each dictionary selected by coll, in the order
		/// Var, Array, Long, DosFile, Unknown, it writes the entries whose key satisfies pre;
		/// CompressedDB, ByteImageDB and CoreImageDB cannot be reached from here.
		/// </summary>
		private void DumpInner(DBWriter dbWriter, Predicate<string> pre, int coll)
		{
			if ((coll & Coll_Var) > 0)
			{
				foreach (var pair in MemoryDB)
				{
					if (pre(pair.Key))
						pair.Value.WriteEntry(dbWriter);
				}
			}
			if ((coll & Coll_Array) > 0)
			{
				foreach (var pair in ArrayDB)
				{
					if (pre(pair.Key))
						pair.Value.WriteEntry(dbWriter);
				}
			}
			if ((coll & Coll_Long) > 0)
			{
				foreach (var pair in LongDB)
				{
					if (pre(pair.Key))
						pair.Value.WriteEntry(dbWriter);
				}
			}
			if ((coll & Coll_DosFile) > 0)
			{
				foreach (var pair in DosFileDB)
				{
					if (pre(pair.Key))
						pair.Value.WriteEntry(dbWriter);
				}
			}
			if ((coll & Coll_Unknown) > 0)
			{
				foreach (var pair in UnknownDB)
				{
					if (pre(pair.Key))
						pair.Value.WriteEntry(dbWriter);
				}
			}
		}// DumpInner()

		public void MergeVarEntries(string fileFull, Predicate<string> pred)
		{
			if (!File.Exists(fileFull))
				throw new ApplicationException(string.Format("File {0} does not exist!", fileFull));

			FileStream fs = null;
			BinaryReader br = null;
			DBReaderBase reader = null;
			try
			{
				fs = new FileStream(fileFull, FileMode.Open, FileAccess.Read, FileShare.Read);
				br = new BinaryReader(fs);

				reader = new DBReaderBase(br);
				
				if (!reader.ReadFileHeader())
					throw new ApplicationException("From DBManager.MergeVarEntries: File header is not valid!");
				
				while (true)
				{
					int entryNameLen = reader.ReadInt32();
					int size = reader.ReadInt32();
					reader.Advance(4); // skip "type"
					reader.ReadInt32(); // read "linkupType"
					int dataLen = reader.ReadInt32(); // read data length

					String name = reader.ReadString(entryNameLen);
					if (pred(name))
					{
						br.ReadBytes(dataLen);
					}
					else
					{
						reader.Advance(size + dataLen);
					}
				}// while true
			}
            finally
            {
				if (br != null)
					br.Close();
				if (fs != null)
					fs.Close();
			}
		}// MergeVarEntries()

		/// <summary>
		/// Loads path into a separate DBManager, whose constructor reads the whole file and throws
		/// if it is missing. It then copies the entries whose names match pattern in the chosen
		/// collections into this object; nothing is saved to disk.
		/// </summary>
		public void MergeByRegex(string path, string pattern, int coll)
		{
			DBManager inDB = new DBManager(path);
			Predicate<string> pre = (str => Regex.IsMatch(str, pattern));
			MergeInner(inDB, pre, coll);
		}// MergeByRegex()

		/// <summary>
		/// Copies everything from the file at path using an always-true predicate and Coll_All,
		/// which through the Unknown flag also brings CompressedDB along; the source's ByteImageDB
		/// and CoreImageDB are not copied.
		/// </summary>
		public void MergeAll(string path)
		{
			LogEx(string.Format("\n\n--------------------------------> MergeAll from '{0}'", path));
			DBManager inDB = new DBManager(path);
			Predicate<string> pre = (str => true);
			MergeInner(inDB, pre, Coll_All);
		}// MergeAll()

		/// <summary>
		/// Var entries go through SetVarEntry, so an existing target entry keeps its object and
		/// only receives the source Val and Desc, while a new name stores the source object itself.
		/// For the other collections the indexer adds the source entry object under the same key or
		/// replaces the target's. Target entries whose names are absent from the source are left
		/// untouched.
		/// </summary>
		private void MergeInner(DBManager inDB, Predicate<string> pre, int coll)
		{
			if ((coll & Coll_Var) > 0)
			{
				foreach (var pair in inDB.MemoryDB)
				{
					if (pre(pair.Key))
					{
						// Keys with this prefix are never merged, whatever pre says, so the target
						// keeps its own values for them.
						if (pair.Key.StartsWith("scenario.i.Name")) continue; // sometimes the name is different

						SetVarEntry(pair.Key, pair.Value);
					}
				}
			}// if var

			if ((coll & Coll_Array) > 0)
			{
				foreach (var pair in inDB.ArrayDB)
				{
					if (pre(pair.Key))
					{
						ArrayDB[pair.Key] = pair.Value;
					}
				}
			}// if array

			if ((coll & Coll_Long) > 0)
			{
				foreach (var pair in inDB.LongDB)
				{
					if (pre(pair.Key))
					{
						LongDB[pair.Key] = pair.Value;
					}
				}
			}// if long

			if ((coll & Coll_DosFile) > 0)
			{
				foreach (var pair in inDB.DosFileDB)
				{
					if (pre(pair.Key))
					{
						DosFileDB[pair.Key] = pair.Value;
					}
				}
			}// if dos file

			if ((coll & Coll_Unknown) > 0)
			{
				foreach (var pair in inDB.UnknownDB)
				{
					if (pre(pair.Key))
					{
						UnknownDB[pair.Key] = pair.Value;
					}
				}
				// CompressedDB travels with the Unknown flag here, so a mask without Coll_Unknown
				// leaves compressed entries unmerged.
				foreach (var pair in inDB.CompressedDB)
				{
					if (pre(pair.Key))
					{
						CompressedDB[pair.Key] = pair.Value;
					}
				}
			}// if unknown
		}// MergeInner()

		// return a list of keys to match a regular expression
		public List<string> ioReportGetByRegEx(string pattern, int coll)
		{
			// Keys are collected in the order Var, Array, Long, Unknown, DosFile, so a name
			// present in two collections appears twice. An empty list means no match, not an
			// error.
			List<string> retList = new List<string>();
			// RegexOptions.Compiled makes construction slower in exchange for faster matching
			// across the many keys tested below.
			Regex re = new Regex(pattern, RegexOptions.Compiled);

			if ((coll & Coll_Var) > 0)
			{
				foreach (var key in MemoryDB.Keys)
				{
					if (re.IsMatch(key))
						retList.Add(key);
				}
			}
			if ((coll & Coll_Array) > 0)
			{
				foreach (var key in ArrayDB.Keys)
				{
					if (re.IsMatch(key))
						retList.Add(key);
				}
			}
			if ((coll & Coll_Long) > 0)
			{
				foreach (var key in LongDB.Keys)
				{
					if (re.IsMatch(key))
						retList.Add(key);
				}
			}
			if ((coll & Coll_Unknown) > 0)
			{
				foreach (var key in UnknownDB.Keys)
				{
					if (re.IsMatch(key))
						retList.Add(key);
				}
			}
			if ((coll & Coll_DosFile) > 0)
			{
				foreach (var key in DosFileDB.Keys)
				{
					if (re.IsMatch(key))
						retList.Add(key);
				}
			}
			return retList;
		}// ioReportGetByRegEx()


		// return a list of keys to match a method such like .StartsWith(); throw if method is unknown
		public List<string> ioReportGetByMethod(string pattern, int method, int coll)
		{
			// Same filtering as ioReportGetByRegEx, with a string predicate instead; an unknown
			// method throws before any collection is scanned.
			List<string> retList = new List<string>();

			Predicate<string> pre = null;
			if (method == Method_EndsWith)
				pre = (str => str.EndsWith(pattern));
			else if (method == Method_StartsWith)
				pre = (str => str.StartsWith(pattern));
			else if (method == Method_Contains)
				pre = (str => str.Contains(pattern));

			else throw new ApplicationException("From RemoveVarPattern: Unknown method!");

			if ((coll & Coll_Var) > 0)
			{
				foreach (var key in MemoryDB.Keys)
				{
					if (pre(key)) retList.Add(key);
				}
			}
			if ((coll & Coll_Array) > 0)
			{
				foreach (var key in ArrayDB.Keys)
				{
					if (pre(key)) retList.Add(key);
				}
			}
			if ((coll & Coll_Long) > 0)
			{
				foreach (var key in LongDB.Keys)
				{
					if (pre(key)) retList.Add(key);
				}
			}
			if ((coll & Coll_Unknown) > 0)
			{
				foreach (var key in UnknownDB.Keys)
				{
					if (pre(key)) retList.Add(key);
				}
			}
			if ((coll & Coll_DosFile) > 0)
			{
				foreach (var key in DosFileDB.Keys)
				{
					if (pre(key)) retList.Add(key);
				}
			}
			return retList;
		}// ioReportGetByMethod()

		/// <summary>
		/// Lazily yields the entries of the five Coll_ collections in Var, Array, Long, DosFile,
		/// Unknown order, the same set as GetAll(Coll_All). Adding or removing entries while a
		/// caller is still enumerating makes the dictionary enumerator throw
		/// InvalidOperationException.
		/// </summary>
		public IEnumerable<BaseEntry> ioReportGetAll()
		{
			foreach (var entry in MemoryDB.Values) yield return entry;
			foreach (var entry in ArrayDB.Values) yield return entry;
			foreach (var entry in LongDB.Values) yield return entry;
			foreach (var entry in DosFileDB.Values) yield return entry;
			foreach (var entry in UnknownDB.Values) yield return entry;
		}

		// return a list of keys to match a regular expression
		public List<string> GetByRegEx(string pattern, int coll)
		{
			// Unlike ioReportGetByRegEx, this tests and returns each entry's own EntryName rather
			// than the dictionary key. The two can differ, for example when SetVarEntry stores a
			// passed entry under another key.
			List<string> retList = new List<string>();
			Regex re = new Regex(pattern, RegexOptions.Compiled);

			foreach (var entry in GetAll(coll))
			{
				var entryName = entry.EntryName;
				if (re.IsMatch(entryName))
				{
					retList.Add(entryName);
				}
			}
			return retList;
		}// GetByRegEx()

		// return a list of keys to match a method such like .StartsWith(); throw if method is unknown
		public List<string> GetByMethod(string pattern, int method, int coll)
		{
			// An unknown method throws before GetAll is enumerated.
			List<string> retList = new List<string>();
			Predicate<string> pre = null;
			if (method == Method_EndsWith)
				pre = (str => str.EndsWith(pattern));
			else if (method == Method_StartsWith)
				pre = (str => str.StartsWith(pattern));
			else if (method == Method_Contains)
				pre = (str => str.Contains(pattern));
			else throw new ApplicationException("From RemoveVarPattern: Unknown method!");

			foreach (var entry in GetAll(coll))
			{
				var entryName = entry.EntryName;
				if (pre(entryName))
				{
					retList.Add(entryName);
				}
			}
			return retList;
		}


		/// <summary>
		/// Applies action to each entry in the coll-selected collections whose EntryName satisfies
		/// pre. GetAll is a lazy iterator over the live dictionaries, so action may change an
		/// entry's contents but must not add, remove or reassign entries in those collections, or
		/// the enumeration throws.
		/// </summary>
		public void Run(Predicate<string> pre, Action<BaseEntry> action, int coll)
		{
			foreach (var entry in GetAll(coll))
			{
				var entryName = entry.EntryName;
				if (pre(entryName))
					action(entry);
			}
		}// Run()

		// works only for Var entries for now
		public List<string> GetObjList(string key)
		{
			// Returns the prefixes of Var keys that end with key and whose entry Desc equals that
			// prefix. With key ".Name", an entry "pump1.Name" whose Desc is "pump1" yields
			// "pump1"; the same entry with Desc "P-1" is skipped.
			List<string> retList = new List<string>();
			int keyLen = key.Length;

			foreach (var pair in MemoryDB)
			{
				var longKey = pair.Key;
				if (longKey.EndsWith(key))
				{
					// EndsWith has just matched, so dropping keyLen characters leaves the part
					// before key, e.g. "pump1.Name" minus 5 characters gives "pump1".
					var prefix = longKey.Substring(0, longKey.Length - keyLen);

					string desc = pair.Value.Desc;
					if (prefix == desc)
						retList.Add(prefix);
				}
			}
			return retList;
		}// GetObjList()
		#region remove some entries
		// return number of entries removed
		public int RemoveByRegEx(string pattern, int coll)
		{
			var nameList = new List<string>();
			Regex re = new Regex(pattern, RegexOptions.Compiled);
			int retCount = 0;

			// Matching keys are gathered first and deleted afterwards, because removing from a
			// Dictionary while enumerating its Keys throws InvalidOperationException. The returned
			// count sums matches over all selected collections, so a name removed from two
			// collections counts twice.
			if ((coll & Coll_Var) > 0)
			{
				List<string> removeList = new List<string>();
				foreach (var key in MemoryDB.Keys)
				{
					if (re.IsMatch(key))
					{
						removeList.Add(key);
						retCount++;
					}
				}
				foreach (var key in removeList)
				{
					MemoryDB.Remove(key);
				}
			}

			if ((coll & Coll_Array) > 0)
			{
				List<string> removeList = new List<string>();
				foreach (var key in ArrayDB.Keys)
				{
					if (re.IsMatch(key))
					{
						removeList.Add(key);
						retCount++;
					}
				}
				foreach (var key in removeList)
				{
					ArrayDB.Remove(key);
				}
			}

			if ((coll & Coll_Long) > 0)
			{
				List<string> removeList = new List<string>();
				foreach (var key in LongDB.Keys)
				{
					if (re.IsMatch(key))
					{
						removeList.Add(key);
						retCount++;
					}
				}
				foreach (var key in removeList)
				{
					LongDB.Remove(key);
				}
			}

			if ((coll & Coll_Unknown) > 0)
			{
				List<string> removeList = new List<string>();
				foreach (var key in UnknownDB.Keys)
				{
					if (re.IsMatch(key))
					{
						removeList.Add(key);
						retCount++;
					}
				}
				foreach (var key in removeList)
				{
					UnknownDB.Remove(key);
				}
			}

			if ((coll & Coll_DosFile) > 0)
			{
				List<string> removeList = new List<string>();
				foreach (var key in DosFileDB.Keys)
				{
					if (re.IsMatch(key))
					{
						removeList.Add(key);
						retCount++;
					}
				}
				foreach (var key in removeList)
				{
					DosFileDB.Remove(key);
				}
			}
			return retCount;
		}// RemoveByRegEx()

		/// <summary>
		/// Same as RemoveByRegEx, but with a string predicate; an unknown method throws before
		/// anything is removed. Neither method touches CompressedDB, ByteImageDB or CoreImageDB.
		/// </summary>
		public int RemoveByMethod(string pattern, int method, int coll)
		{
			Predicate<string> pre = null;
			if (method == Method_EndsWith)
				pre = (str => str.EndsWith(pattern));
			else if (method == Method_StartsWith)
				pre = (str => str.StartsWith(pattern));
			else if (method == Method_Contains)
				pre = (str => str.Contains(pattern));
			else throw new ApplicationException("From RemoveVarPattern: Unknown method!");

			int retCount = 0;

			if ((coll & Coll_Var) > 0)
			{
				List<string> removeList = new List<string>();
				foreach (var key in MemoryDB.Keys)
				{
					if (pre(key))
					{
						removeList.Add(key);
						retCount++;
					}
				}
				foreach (var key in removeList)
				{
					MemoryDB.Remove(key);
				}
			}

			if ((coll & Coll_Array) > 0)
			{
				List<string> removeList = new List<string>();
				foreach (var key in ArrayDB.Keys)
				{
					if (pre(key))
					{
						removeList.Add(key);
						retCount++;
					}
				}
				foreach (var key in removeList)
				{
					ArrayDB.Remove(key);
				}
			}

			if ((coll & Coll_Long) > 0)
			{
				List<string> removeList = new List<string>();
				foreach (var key in LongDB.Keys)
				{
					if (pre(key))
					{
						removeList.Add(key);
						retCount++;
					}
				}
				foreach (var key in removeList)
				{
					LongDB.Remove(key);
				}
			}

			if ((coll & Coll_Unknown) > 0)
			{
				List<string> removeList = new List<string>();
				foreach (var key in UnknownDB.Keys)
				{
					if (pre(key))
					{
						removeList.Add(key);
						retCount++;
					}
				}
				foreach (var key in removeList)
				{
					UnknownDB.Remove(key);
				}
			}
			if ((coll & Coll_DosFile) > 0)
			{
				List<string> removeList = new List<string>();
				foreach (var key in DosFileDB.Keys)
				{
					if (pre(key))
					{
						removeList.Add(key);
						retCount++;
					}
				}
				foreach (var key in removeList)
				{
					DosFileDB.Remove(key);
				}
			}

			return retCount;
		}// RemoveByMethod()
		#endregion

		#region renaming

		// return number of entries changed name
		public int RenameByMethod(string pattern, string newPattern, int method, int coll)
		{
			// Builds a matching predicate and a function that swaps pattern for newPattern at the
			// matched spot. With pattern "old" and newPattern "new", EndsWith turns "x.old" into
			// "x.new" and StartsWith turns "old.x" into "new.x". Contains replaces only the first
			// occurrence, turning "a.old.old" into "a.new.old".
			int len = pattern.Length;
			Predicate<string> pre = null;
			Func<string, string> renameFun = null;

			if (method == Method_EndsWith)
			{
				pre = (str => str.EndsWith(pattern));
				renameFun = (str => str.Substring(0, str.Length - len) + newPattern);
			}
			else if (method == Method_StartsWith)
			{
				pre = (str => str.StartsWith(pattern));
				renameFun = (str => newPattern + str.Substring(len));
			}
			else if (method == Method_Contains)
			{
				pre = (str => str.Contains(pattern));
				renameFun = (str => { int idx = str.IndexOf(pattern); return str.Substring(0, idx) + newPattern + str.Substring(idx + len); });
			}
			else throw new ApplicationException("From RemoveVarPattern: Unknown method!");

			int retCount = 0;

			// Names are collected before any change, for the same enumeration reason as in the
			// remove methods. Each entry is then taken out under its old key, given both names
			// through RenameInline and added back under the new key. If the new key already
			// exists, Dictionary.Add throws after the entry has been taken out, and renames done
			// earlier in the call stay in place.
			if ((coll & Coll_Var) > 0)
			{
				List<string> nameList = new List<string>();
				foreach (var key in MemoryDB.Keys)
				{
					if (pre(key))
					{
						nameList.Add(key);
						retCount++;
					}
				}
				foreach (var key in nameList)
				{
					VarEntry value;
					if (!MemoryDB.TryGetValue(key, out value))
						throw new ApplicationException("Cannot find entry " + key);
					MemoryDB.Remove(key);

					var newName = renameFun(key);

					value.RenameInline(key, newName);
					MemoryDB.Add(newName, value);
				}
			}// if var

			if ((coll & Coll_Array) > 0)
			{
				List<string> nameList = new List<string>();
				foreach (var key in ArrayDB.Keys)
				{
					if (pre(key))
					{
						nameList.Add(key);
						retCount++;
					}
				}
				foreach (var key in nameList)
				{
					ArrayEntry value;
					if (!ArrayDB.TryGetValue(key, out value))
						throw new ApplicationException("Cannot find entry " + key);
					ArrayDB.Remove(key);

					var newName = renameFun(key);

					value.RenameInline(key, newName);
					ArrayDB.Add(newName, value);
				}
			}// if array

			if ((coll & Coll_Long) > 0)
			{
				List<string> nameList = new List<string>();
				foreach (var key in LongDB.Keys)
				{
					if (pre(key))
					{
						nameList.Add(key);
						retCount++;
					}
				}
				foreach (var key in nameList)
				{
					LongEntry value;
					if (!LongDB.TryGetValue(key, out value))
						throw new ApplicationException("Cannot find entry " + key);
					LongDB.Remove(key);

					var newName = renameFun(key);

					value.RenameInline(key, newName);
					LongDB.Add(newName, value);
				}
			}// if long

			if ((coll & Coll_Unknown) > 0)
			{
				List<string> nameList = new List<string>();
				foreach (var key in UnknownDB.Keys)
				{
					if (pre(key))
					{
						nameList.Add(key);
						retCount++;
					}
				}
				foreach (var key in nameList)
				{
					UnknownEntry value;
					if (!UnknownDB.TryGetValue(key, out value))
						throw new ApplicationException("Cannot find entry " + key);
					UnknownDB.Remove(key);

					var newName = renameFun(key);

					value.RenameInline(key, newName);
					UnknownDB.Add(newName, value);
				}
			}// if unknown

			if ((coll & Coll_DosFile) > 0)
			{
				List<string> nameList = new List<string>();
				foreach (var key in DosFileDB.Keys)
				{
					if (pre(key))
					{
						nameList.Add(key);
						retCount++;
					}
				}
				foreach (var key in nameList)
				{
					DosFileEntry value;
					if (!DosFileDB.TryGetValue(key, out value))
						throw new ApplicationException("Cannot find entry " + key);
					DosFileDB.Remove(key);

					var newName = renameFun(key);

					value.RenameInline(key, newName);
					DosFileDB.Add(newName, value);
				}
			}// if dos file

			return retCount;
		}// RenameByMethod()
		#endregion

		/// <summary>
		/// Sends all of this class's diagnostics to the shared log at Warn level.
		/// </summary>
		private static void LogEx(string p_Title)
		{
			log.Warn(p_Title);
		}

		/// <summary>
		/// The capacities given to these constructors only preallocate space; the dictionaries grow
		/// as needed.
		/// </summary>
		public Dictionary<string, VarEntry> MemoryDB = new Dictionary<string, VarEntry>(2 * 1024);
		public Dictionary<string, ArrayEntry> ArrayDB = new Dictionary<string, ArrayEntry>(512);	// 512 entries by default
		public Dictionary<string, LongEntry> LongDB = new Dictionary<string, LongEntry>(512);		// 512 by default
		public Dictionary<string, DosFileEntry> DosFileDB = new Dictionary<string, DosFileEntry>();
		/// <summary>
		/// ByteImageDB and CoreImageDB are searched by Get and Remove, emptied by ClearDB, listed
		/// by GetAll() and so written by SaveFileAs, but no Coll_ flag reaches them.
		/// </summary>
		public Dictionary<string, UnknownEntry> ByteImageDB = new Dictionary<string, UnknownEntry>();
		public Dictionary<string, UnknownEntry> CoreImageDB = new Dictionary<string, UnknownEntry>();
		/// <summary>
		/// CompressedDB is filled by SetVisio and SetCompressedEntry; of the mask-based methods,
		/// only MergeInner reaches it, through Coll_Unknown.
		/// </summary>
		public Dictionary<string, UnknownEntry> CompressedDB = new Dictionary<string, UnknownEntry>();
		/// <summary>
		/// UnknownDB receives the entries made by SetXml and SetUnknownEntry and any UnknownEntry
		/// passed to Set or Add; GetVisio and HasUnknownEntry search it alongside CompressedDB.
		/// </summary>
		public Dictionary<string, UnknownEntry> UnknownDB = new Dictionary<string, UnknownEntry>();

		/// <summary>
		/// Setting FileName only redirects later parameterless ReadFile, Reload and SaveFile calls;
		/// nothing is read or written.
		/// </summary>
		public string FileName { get { return m_fileName; } set { m_fileName = value; } }
		public bool ReadOnly { get { return m_readOnly; } set { m_readOnly = value; } }

		/// <summary>
		/// Copied from the DBReader after a full ReadFile; ioReportReadFile leaves it unchanged.
		/// </summary>
		public int ErrorCode { get; private set; }

		/// <summary>
		/// Reads the file at once, so a missing file or a rejected header makes the constructor
		/// throw.
		/// </summary>
		public DBManager(string fileName)
		{
			m_fileName = fileName;
			ReadFile();
		}

		/// <summary>
		/// With shouldReadFile false the object starts empty and only remembers the name; CreateNew
		/// uses this.
		/// </summary>
		public DBManager(string fileName, bool shouldReadFile)
		{
			m_fileName = fileName;
			if (shouldReadFile)
				ReadFile();
		}

		/// <summary>
		/// Reads with progress reporting, so reportProgressAction must not be null. If
		/// shouldCancelFunc returns true, ReadFile returns -1, which is discarded here, and the
		/// object keeps whatever entries were read before the cancel.
		/// </summary>
		public DBManager(string fileName, Action<double> reportProgressAction, Func<bool> shouldCancelFunc = null)
		{
			m_fileName = fileName;
			ReadFile(fileName, reportProgressAction, shouldCancelFunc);
		}

		/// <summary>
		/// Empties all eight collections before reading, so nothing from the previous file
		/// survives; m_fileName has changed even if the read then throws.
		/// </summary>
		public void Reload(string fileName)
		{
			ClearDB();
			m_fileName = fileName;
			ReadFile();
		}

		/// <summary>
		/// Counts entries by reading the current file into this object. It does not clear the
		/// collections first and does not update ErrorCode.
		/// </summary>
		public int ioReportReadFile()
		{
			if (!File.Exists(m_fileName))
				throw new ApplicationException(string.Format("File {0} does not exist!", m_fileName));

			using (var fs = new FileStream(m_fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				long len = fs.Length;

				using (var br = new BinaryReader(fs))
				{
					var reader = new DBReader(br);
					String version;
					reader.ReadFileHeader(out version);

					// Reading starts after the 4 + 30 = 34 header bytes and adds the byte count
					// each ReadEntry returns, stopping at the stream length. For example, a
					// 1034-byte file whose single entry returns 1000 ends with count 1.
					long position = 4 + 30;
					int count = 0;
					while (position < len)
					{
						position += reader.ReadEntry(this);
						count++;
					}
					return count;
				}
			}
		}// ioReportReadFile()

		/// <summary>
		/// Writes a header, then the Var, Array, Long, DosFile, Unknown and Compressed entries, to
		/// path, replacing any file there. It ignores ReadOnly, keeps FileName and writes neither
		/// ByteImageDB nor CoreImageDB.
		/// </summary>
		public void ioReportSaveFileAs(string path)
		{
			FileStream fs = null;
			BinaryWriter bw = null;

			try
			{
				fs = new FileStream(path, FileMode.Create, FileAccess.Write);
				bw = new BinaryWriter(fs);
				DBWriter dbWriter = new DBWriter(bw);

				dbWriter.WriteFileHeader();

				foreach (var entry in MemoryDB.Values) entry.WriteEntry(dbWriter);
				foreach (var entry in ArrayDB.Values) entry.WriteEntry(dbWriter);
				foreach (var entry in LongDB.Values) entry.WriteEntry(dbWriter);
				foreach (var entry in DosFileDB.Values) entry.WriteEntry(dbWriter);
				foreach (var entry in UnknownDB.Values) entry.WriteEntry(dbWriter);
				foreach (var entry in CompressedDB.Values) entry.WriteEntry(dbWriter);
			}
			catch (Exception e)
			{
				throw e;
			}
			finally
			{
				if (bw != null)
					bw.Close();
				if (fs != null)
					fs.Close();
			}
		}// ioReportSaveFileAs()

		/// <summary>
		/// Sets Val on the VarData at index inside a Long entry. It throws when the entry is
		/// missing, when index is not below the item count (index 3 on 3 items: 3 &lt; 4), or when
		/// that item is not VarData.
		/// </summary>
		public void ioReportSetLongDataVal(string entryName, int index, double val)
		{
			LongEntry entry;
			if (!LongDB.TryGetValue(entryName, out entry))
				throw new ApplicationException("Error from DBManager.SetLongDataVal: cannot find the entry " + entryName);

			if (entry.DataList.Count < index + 1)
				throw new ApplicationException(string.Format("Error from DBManager.SetLongDataVa: the entry {0} does not have {1} data.", entryName, index + 1));
			VarData varData = entry.DataList[index] as VarData;
			if (varData == null)
				throw new ApplicationException(string.Format("Error from DBManager.SetLongDataVa: the entry {0} at index {1} is not VarData!", entryName, index));
			varData.Val = val;
		}

		#region Convert XElement from Xml file to the DBManager UnknownEntry
		/// <summary>
		/// Saves xElm into memory, rewinds it and Lzw-compresses it into a byte buffer stored in
		/// UnknownDB under entryName. A Compress result of 0 counts as success; any other result
		/// returns false without storing the buffer. An existing entry of another type also returns
		/// false, with its data untouched.
		/// </summary>
		public bool SetXml(string entryName, XElement xElm)
		{
			MemoryStream xmlInput = null;
			MemoryStream zipOutput = null;
			try
			{
				xmlInput = new MemoryStream();
				zipOutput = new MemoryStream();

				xElm.Save(xmlInput);
				// Without rewinding, Compress would start at the end of what Save wrote and read
				// no data.
				xmlInput.Seek(0, SeekOrigin.Begin); // reset position

				if (Lzw.Compress(xmlInput, zipOutput) == 0)
				{
					UnknownEntry entry;
					if (!UnknownDB.TryGetValue(entryName, out entry))
					{
						entry = new UnknownEntry(entryName, DBConstants.EntryType_Compressed, "Compressed", 0);
						UnknownDB.Add(entryName, entry);
					}
					if (entry.EntryType != DBConstants.EntryType_Compressed) return false;
					entry.DataBuffer = zipOutput.ToArray();
					return true;
				}
				return false;
			}
			finally
			{
				if (xmlInput != null)
					xmlInput.Close();
				if (zipOutput != null)
					zipOutput.Close();
			}
		}// SetXml()

		/// <summary>
		/// Returns null when entryName is not in UnknownDB, is not a compressed entry, or does not
		/// decompress with result 0, and also when any exception is thrown, such as an XML parse
		/// error. Only UnknownDB is searched, so a buffer stored in CompressedDB is not found here.
		/// </summary>
		public XElement GetXml(string entryName)
		{
			UnknownEntry entry;
			if (!UnknownDB.TryGetValue(entryName, out entry)) return null;
			if (entry.EntryType != DBConstants.EntryType_Compressed) return null;

			MemoryStream zipInput = null;
			MemoryStream unzipOutput = null;

			try
			{
				zipInput = new MemoryStream(entry.DataBuffer);
				unzipOutput = new MemoryStream();

				if (Lzw.Decompress(zipInput, unzipOutput, 1) == 0)
				{
					// Writing leaves the MemoryStream position at its end; XElement.Load would
					// read nothing without moving back to the start.
					unzipOutput.Seek(0, SeekOrigin.Begin); // reset position
					return XElement.Load(unzipOutput);
				}
				return null;
			}
			catch
			{
				return null;
			}
			finally
			{
				if (zipInput != null)
					zipInput.Close();
				if (unzipOutput != null)
					unzipOutput.Close();
			}
		}// GetXml()
		#endregion

		/// <summary>
		/// Clears the collections and rereads FileName; if the file has gone, the collections stay
		/// empty and the exception propagates.
		/// </summary>
		public void Reload()
		{
			ClearDB();
			ReadFile();
		}

		/// <summary>
		/// With changeName false, the data comes from fileName but FileName still points at the old
		/// file, so a later SaveFile writes there. A call with one argument binds to the other
		/// overload, which always changes the name.
		/// </summary>
		public void Reload(string fileName, bool changeName = true)
		{
			ClearDB();
			if (changeName)
				m_fileName = fileName;
			ReadFile(fileName);
		}

		/// <summary>
		/// Empties all eight collections; FileName, ReadOnly and ErrorCode are kept.
		/// </summary>
		public void ClearDB()
		{
			MemoryDB.Clear();
			ArrayDB.Clear();
			LongDB.Clear();
			DosFileDB.Clear();
			ByteImageDB.Clear();
			CoreImageDB.Clear();
			CompressedDB.Clear();
			UnknownDB.Clear();
		}

		/// <summary>
		/// Reads FileName into the current collections without clearing them first; Reload clears
		/// before reading. Returns the number of entries read.
		/// </summary>
		public int ReadFile()
		{
			return ReadFile(m_fileName);
		}

		private int ReadFile(string fileName)
		{
			if (!File.Exists(fileName))
				throw new ApplicationException(string.Format("File {0} does not exist!", fileName));

			using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				long len = fs.Length;

				using (var br = new BinaryReader(fs))
				{
					var reader = new DBReader(br);
					string version;
					// A non-zero result from this ReadFileHeader overload means the header is
					// rejected.
					if (reader.ReadFileHeader(out version) != 0)
						throw new ApplicationException("From DBManager.ReadFile: File header is not valid!");


					// Each ReadEntry adds one entry to this object and returns the bytes it
					// consumed; the loop ends once the running position reaches the file length.
					long position = 4 + 30; // skip file header
					int count = 0;
					while (position < len)
					{
						position += reader.ReadEntry(this);
						count++;
					}

					// ErrorCode is taken only after every entry has been read; an exception during
					// reading leaves the earlier value.
					ErrorCode = reader.ErrorCode;

					return count;
				}// using br
			}// using fs
		}// ReadFile()

		/// <summary>
		/// Same loop as ReadFile(string), with cancellation checked before each entry; a cancel
		/// returns -1 and keeps the entries read so far.
		/// </summary>
		private int ReadFile(string fileName, Action<double> reportProgressAction, Func<bool> shouldCancelFunc)
		{
			if (!File.Exists(fileName))
				throw new ApplicationException(string.Format("File {0} does not exist!", fileName));

			using (var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				long len = fs.Length;

				using (var br = new BinaryReader(fs))
				{
					var reader = new DBReader(br);
					// This overload returns a bool, where false means the header is rejected.
					if (!reader.ReadFileHeader())
						throw new ApplicationException("From DBManager.ReadFile: File header is not valid!");

					long position = 4 + 30;
					int count = 0;

					double progress = -1;
					while (position < len)
					{
						if (shouldCancelFunc != null)
						{
							if (shouldCancelFunc()) return -1;
						}

						// Progress is the fraction of bytes consumed so far; position 34 in a
						// 1000-byte file reports 0.034. A report is skipped only when ReadEntry
						// returned 0, leaving the fraction unchanged.
						double newProgress = position / (double)len;
						if (newProgress != progress)
						{
							reportProgressAction(newProgress);
							progress = newProgress;
						}
						position += reader.ReadEntry(this);
						count++;
					}
					ErrorCode = reader.ErrorCode;

					return count;
				}// using br
			}// using fs
		}// ReadFile()

		/// <summary>
		/// Only changes the name used by later parameterless ReadFile, Reload and SaveFile calls.
		/// </summary>
		public void ChangeFile(string path)
		{
			m_fileName = path;
		}

		public void SaveFile()
		{
			SaveFileAs(m_fileName);
		}

		/// <summary>
		/// Returns false when ReadOnly is set or the save was cancelled, and true once the loop has
		/// finished.
		/// </summary>
		public bool SaveFile(Action<double> reportProgressAction, Func<bool> shouldCancelFunc = null)
		{
			return SaveFileAs(m_fileName, reportProgressAction, shouldCancelFunc);
		}

		/// <summary>
		/// Creates or truncates path and writes the header and every entry from GetAll(), which
		/// covers all eight collections. FileName switches to path only when changeName is true and
		/// all entries were written. An exception is logged and rethrown, and the name stays.
		/// </summary>
		public void SaveFileAs(string path, bool changeName = false)
		{
			if (m_readOnly) return;

			FileStream fs = null;
			BinaryWriter bw = null;

			try
			{
				fs = new FileStream(path, FileMode.Create, FileAccess.Write);
				bw = new BinaryWriter(fs);
				DBWriter dbWriter = new DBWriter(bw);

				dbWriter.WriteFileHeader();

				foreach (var entry in GetAll())
					entry.WriteEntry(dbWriter);
				if (changeName)
					m_fileName = path;
			}
			catch (Exception e)
			{
				LogEx("SaveFileAs (2 parameters) Exception " + e.ToString());
				throw e;
			}
			finally
			{
				if (bw != null)
					bw.Close();
				if (fs != null)
					fs.Close();
			}
		}// SaveFileAs()

		/// <summary>
		/// Progress is count / maxCount, reported before each write and starting at 0. Entries with
		/// a null or empty EntryName are logged and counted but not written. On cancel the file is
		/// closed holding only the header and the entries written so far.
		/// </summary>
		private bool SaveFileAs(string path, Action<double> reportProgressAction, Func<bool> shouldCancelFunc)
		{
			if (m_readOnly) return false;

			FileStream fs = null;
			BinaryWriter bw = null;

			try
			{
				fs = new FileStream(path, FileMode.Create, FileAccess.Write);
				bw = new BinaryWriter(fs);
				DBWriter dbWriter = new DBWriter(bw);

				dbWriter.WriteFileHeader();

				double maxCount = AllEntryCount;
				int count = 0;
				foreach (var entry in GetAll())
				{
					if (string.IsNullOrEmpty(entry.EntryName))
					{
						LogEx(string.Format("SaveFileAs : ? entry [{0}] {1} : {2} : {3}", count, entry.EntryName, entry.EntryType, entry.Tag));
						count++;
						continue;
					}

					if (shouldCancelFunc != null)
					{
						if (shouldCancelFunc()) return false;
					}

					reportProgressAction(count / maxCount);
					entry.WriteEntry(dbWriter);
					count++;
				}
				return true;
			}
			catch (Exception e)
			{
				LogEx("SaveFileAs (3 parameters) Exception " + e.ToString());
				throw e;
			}
			finally
			{
				if (bw != null)
					bw.Close();
				if (fs != null)
					fs.Close();
			}
		}// SaveFileAs()

		/// <summary>
		/// Writes a header-only file at path, replacing any file there, then returns an empty
		/// DBManager bound to that name without reading it back; the using blocks close the file
		/// before the object is returned.
		/// </summary>
		public static DBManager CreateNew(string path)
		{
			DBManager retDBManager = null;
			using (var fs = new FileStream(path, FileMode.Create, FileAccess.Write))
			{
				using (var bw = new BinaryWriter(fs))
				{
					DBWriter dbWriter = new DBWriter(bw);

					dbWriter.WriteFileHeader();
					retDBManager = new DBManager(path, false);
				}
			}
			return retDBManager;
		}// CreateNew()

		/// <summary>
		/// Lazily yields every entry of all eight collections in a fixed order, Var first and
		/// Unknown last; SaveFileAs and DumpByTag depend on it covering all of them.
		/// </summary>
		public IEnumerable<BaseEntry> GetAll()
		{
			foreach (var pair in MemoryDB)		yield return pair.Value;
			foreach (var pair in ArrayDB)		yield return pair.Value;
			foreach (var pair in LongDB)		yield return pair.Value;
			foreach (var pair in DosFileDB)		yield return pair.Value;
			foreach (var pair in ByteImageDB)	yield return pair.Value;
			foreach (var pair in CoreImageDB)	yield return pair.Value;
			foreach (var pair in CompressedDB)	yield return pair.Value;
			foreach (var pair in UnknownDB)		yield return pair.Value;
		}

		/// <summary>
		/// Yields only the five collections that have Coll_ flags, in the order Var, Array, Long,
		/// DosFile, Unknown; ByteImageDB, CoreImageDB and CompressedDB are never yielded here, even
		/// for Coll_All.
		/// </summary>
		public IEnumerable<BaseEntry> GetAll(int coll)
		{
			if ((coll & Coll_Var) > 0)
			{
				foreach (var pair in MemoryDB)		yield return pair.Value;
			}

			if ((coll & Coll_Array) > 0)
			{
				foreach (var pair in ArrayDB)		yield return pair.Value;
			}

			if ((coll & Coll_Long) > 0)
			{
				foreach (var pair in LongDB)		yield return pair.Value;
			}

			if ((coll & Coll_DosFile) > 0)
			{
				foreach (var pair in DosFileDB)		yield return pair.Value;
			}

			if ((coll & Coll_Unknown) > 0)
			{
				foreach (var pair in UnknownDB)		yield return pair.Value;
			}
		}

		/// <summary>
		/// Sums the sizes of the five collections reachable through Coll_ flags.
		/// </summary>
		private int AllEntryCount
		{
			get
			{
				return MemoryDB.Count + ArrayDB.Count + LongDB.Count + DosFileDB.Count + UnknownDB.Count;
			}
		}

		/// <summary>
		/// Searches Var, Long, Array, Unknown, ByteImage, CoreImage, Compressed and DosFile in that
		/// order and returns the first hit, so a name held in two collections resolves to the
		/// earlier one. With noThrow false, a miss throws instead of returning null.
		/// </summary>
		public BaseEntry Get(string entryName, bool noThrow = true)
		{
			VarEntry varEntry;
			if (MemoryDB.TryGetValue(entryName, out varEntry))
				return varEntry;

			LongEntry longEntry;
			if (LongDB.TryGetValue(entryName, out longEntry))
				return longEntry;

			ArrayEntry arrayEntry;
			if (ArrayDB.TryGetValue(entryName, out arrayEntry))
				return arrayEntry;

			UnknownEntry unkown;
			if (UnknownDB.TryGetValue(entryName, out unkown))
				return unkown;
			if (ByteImageDB.TryGetValue(entryName, out unkown))
				return unkown;
			if (CoreImageDB.TryGetValue(entryName, out unkown))
				return unkown;
			if (CompressedDB.TryGetValue(entryName, out unkown))
				return unkown;

			DosFileEntry dosEntry;
			if (DosFileDB.TryGetValue(entryName, out dosEntry))
				return dosEntry;

			if (noThrow) return null;

			throw new ApplicationException("Cannot find entry: '" + entryName + "'");
		}// Get()

		/// <summary>
		/// Removes the name only from the first collection holding it, in Var, Long, Array,
		/// Unknown, DosFile, ByteImage, CoreImage, Compressed order, so a copy in a later
		/// collection survives; returns false when none held it.
		/// </summary>
		public bool Remove(string entryName)
		{
			if (MemoryDB.Remove(entryName)) return true;
			if (LongDB.Remove(entryName)) return true;
			if (ArrayDB.Remove(entryName)) return true;
			if (UnknownDB.Remove(entryName)) return true;
			if (DosFileDB.Remove(entryName)) return true;
			if (ByteImageDB.Remove(entryName)) return true;
			if (CoreImageDB.Remove(entryName)) return true;
			if (CompressedDB.Remove(entryName)) return true;

			return false;
		}// Remove()

		/// <summary>
		/// Stores entry under entryName, which need not equal entry.EntryName, in the collection
		/// for its runtime type, replacing any entry already under that key. Any UnknownEntry goes
		/// to UnknownDB, never to the image or compressed collections, and other types throw.
		/// </summary>
		public void Set(string entryName, BaseEntry entry)
		{
			if (entry is VarEntry)
			{
				MemoryDB[entryName] = entry as VarEntry;
				return;
			}

			if (entry is LongEntry)
			{
				LongDB[entryName] = entry as LongEntry;
				return;
			}

			if (entry is ArrayEntry)
			{
				ArrayDB[entryName] = entry as ArrayEntry;
				return;
			}

			if (entry is UnknownEntry)
			{
				UnknownDB[entryName] = entry as UnknownEntry;
				return;
			}

			if (entry is DosFileEntry)
			{
				DosFileDB[entryName] = entry as DosFileEntry;
				return;
			}
			throw new ApplicationException("Error from SetEntry for " + entryName);
		}// Set()

		/// <summary>
		/// Keys by entry.EntryName and uses Dictionary.Add, so a name already in that collection
		/// throws ArgumentException; an entry of any other type is ignored without error.
		/// </summary>
		public void Add(BaseEntry entry)
		{
			if (entry is VarEntry)
			{
				MemoryDB.Add(entry.EntryName, entry as VarEntry);
				return;
			}

			if (entry is ArrayEntry)
			{
				ArrayDB.Add(entry.EntryName, entry as ArrayEntry);
				return;
			}

			if (entry is LongEntry)
			{
				LongDB.Add(entry.EntryName, entry as LongEntry);
				return;
			}

			if (entry is DosFileEntry)
			{
				DosFileDB.Add(entry.EntryName, entry as DosFileEntry);
				return;
			}

			if (entry is UnknownEntry)
			{
				UnknownDB.Add(entry.EntryName, entry as UnknownEntry);
				return;
			}
		}

		/// <summary>
		/// On a miss the name is logged and null is returned.
		/// </summary>
		public VarEntry GetVarEntry(string entryName)
		{
			VarEntry entry;
			if (!MemoryDB.TryGetValue(entryName, out entry))
				LogEx("Cannot find entry '" + entryName + "'");

			return entry;
		}

		public bool TryGetVarEntry(string entryName, out VarEntry entry)
		{
			return MemoryDB.TryGetValue(entryName, out entry);
		}

		#region get/set Var entry value (back compatible functions)
		/// <summary>
		/// Builds a new DBPair from Val and Desc, so assigning to the pair does not change the
		/// entry; returns null when the name is missing.
		/// </summary>
		public DBPair GetPair(string entryName)
		{
			VarEntry varEntry;
			if (MemoryDB.TryGetValue(entryName, out varEntry))
			{
				return new DBPair(varEntry.Val, varEntry.Desc);
			}
			return null;
		}// GetPair()

		/// <summary>
		/// Falls back to defaultVal with an empty Desc, and nothing is logged.
		/// </summary>
		public DBPair GetPair(string entryName, double defaultVal)
		{
			VarEntry varEntry;
			if (MemoryDB.TryGetValue(entryName, out varEntry))
				return new DBPair(varEntry.Val, varEntry.Desc);
			return new DBPair(defaultVal, "");
		}

		/// <summary>
		/// A miss is logged and returns defaultVal, NaN unless given, so callers can test the
		/// result with double.IsNaN.
		/// </summary>
		public double GetVal(string entryName, double defaultVal = Double.NaN)
		{
			VarEntry entry;
			if (MemoryDB.TryGetValue(entryName, out entry))
				return entry.Val;
			LogEx("Cannot find entry '" + entryName + "'");
			return defaultVal;
		}

		/// <summary>
		/// The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
		/// </summary>
		public int GetInt(string entryName, int defaultVal = 0)
		{
			VarEntry entry;
			if (MemoryDB.TryGetValue(entryName, out entry))
				return (int)entry.Val;
			LogEx("Cannot find entry '" + entryName + "'");
			return defaultVal;
		}

		/// <summary>
		/// Any value other than 0.0 reads as true, including NaN and small fractions such as 0.001.
		/// </summary>
		public bool GetBool(string entryName, bool defaultVal = false)
		{
			VarEntry entry;
			if (MemoryDB.TryGetValue(entryName, out entry))
				return entry.Val != 0.0;
			LogEx("Cannot find entry '" + entryName + "'");
			return defaultVal;
		}

		public string GetDesc(string entryName, string defaultVal = "")
		{
			VarEntry entry;
			if (MemoryDB.TryGetValue(entryName, out entry))
				return entry.Desc;
			LogEx("Cannot find entry '" + entryName + "'");
			return defaultVal;
		}

		/// <summary>
		/// Builds the key with string.Format, e.g. "{0}.{1}" with "pump1" and "Name" gives
		/// "pump1.Name"; a miss returns null rather than an empty string.
		/// </summary>
		public string GetDescFormat(string format, params string[] param)
		{
			string name = string.Format(format, param);
			VarEntry entry;
			if (MemoryDB.TryGetValue(name, out entry))
				return entry.Desc;
			LogEx("Cannot find entry '" + name + "'");

			return null;
		}

		/// <summary>
		/// On a miss, val is 0 and nothing is logged.
		/// </summary>
		public bool TryGetVarEntryVal(string entryName, out double val)
		{
			VarEntry entry;
			if (MemoryDB.TryGetValue(entryName, out entry))
			{
				val = entry.Val;
				return true;
			}
			val = 0;
			return false;
		}

		public bool TryGetVarEntryDesc(string entryName, out string desc)
		{
			VarEntry entry;
			if (MemoryDB.TryGetValue(entryName, out entry))
			{
				desc = entry.Desc;
				return true;
			}

			desc = null;
			return false;
		}

		/// <summary>
		/// A NaN val is dropped silently unless the NaN flag is true. An existing entry keeps its
		/// Desc; defaultDesc applies only to a new entry.
		/// </summary>
		public void SetVarEntryVal(string entryName, double val, string defaultDesc = "", bool NaN = false)
		{
			if (double.IsNaN(val) && !NaN) return;
			VarEntry entry;
			if (MemoryDB.TryGetValue(entryName, out entry))
			{
				entry.Val = val;
			}
			else
			{
				entry = new VarEntry(entryName, val, defaultDesc);
				MemoryDB.Add(entryName, entry);
			}
		}

		/// <summary>
		/// A null desc throws before any change; a new entry takes defaultVal as its value, while
		/// an existing one keeps its value.
		/// </summary>
		public void SetVarEntryDesc(string entryName, string desc, double defaultVal = 0.0)
		{
			if (desc == null)
				throw new ApplicationException("Error from SetVarEntryDesc, the description is null for the entry " + entryName);

			VarEntry entry;
			if (MemoryDB.TryGetValue(entryName, out entry))
			{
				entry.Desc = desc;
			}
			else
			{
				entry = new VarEntry(entryName, defaultVal, desc);
				MemoryDB.Add(entryName, entry);
			}
		}

		/// <summary>
		/// An existing entry is updated in place with varEntry's Val and Desc, and the passed
		/// object is not stored. For a new key the passed object itself is stored, so later changes
		/// to it show in this database.
		/// </summary>
		public void SetVarEntry(string entryName, VarEntry varEntry)
		{
			VarEntry entry;
			if (MemoryDB.TryGetValue(entryName, out entry))
			{
				entry.Val = varEntry.Val;
				entry.Desc = varEntry.Desc;
			}
			else
			{
				MemoryDB.Add(entryName, varEntry);
			}
		}

		/// <summary>
		/// Rejects a null Desc, then passes Val and Desc to the three-argument SetVarEntry, which
		/// creates or updates the entry.
		/// </summary>
		public void SetPair(string entryName, DBPair pair)
		{
			if (pair.Desc == null)
				throw new ApplicationException("Error from SetPair, the description is null for the entry " + entryName);
			SetVarEntry(entryName, pair.Val, pair.Desc);
		}

		/// <summary>
		/// Updates both fields of an existing entry or creates a new one; a null desc throws before
		/// anything changes.
		/// </summary>
		public void SetVarEntry(string entryName, double val, string desc)
		{
			if (desc == null)
				throw new ApplicationException("Error from SetVarEntry, the description is null for the entry " + entryName);

			VarEntry entry;
			if (MemoryDB.TryGetValue(entryName, out entry))
			{
				entry.Val = val;
				entry.Desc = desc;
			}
			else
			{
				entry = new VarEntry(entryName, val, desc);
				MemoryDB.Add(entryName, entry);
			}
		}

		public bool HasVarEntry(string entryName)
		{
			return MemoryDB.ContainsKey(entryName);
		}

		public bool RemoveVarEntry(string entryName)
		{
			return MemoryDB.Remove(entryName);
		}
		#endregion

		// LongData get and set
		public List<IEntryData> GetLongData(string entryName)
		{
			// On a miss the name is logged and null is returned.
			LongEntry entry;
			if (LongDB.TryGetValue(entryName, out entry))
				return entry.DataList;
			LogEx("Cannot find long entry '" + entryName + "'");
			return null;
		}

		/// <summary>
		/// Replaces any Long entry of this name with a new EntryType_BinaryData entry built from
		/// parallel lists, where item i takes typeList[i], valList[i] and descList[i]. valList and
		/// descList must have equal counts or the call throws, and typeList needs at least that
		/// many items.
		/// </summary>
		public void SetLongData(string entryName, List<int> typeList, List<double> valList, List<string> descList)
		{
			if (LongDB.Keys.Contains(entryName))
				LongDB.Remove(entryName);
			if (valList.Count != descList.Count)
				throw new ApplicationException("Error from DBManager.SetLongData, value list and description list have different size! Entry is " + entryName);

			var list = new List<IEntryData>();
			for (int i = 0; i < valList.Count; i++)
			{
				var varData = new VarData();
				varData.DataType = typeList[i];
				varData.Val = valList[i];
				varData.Desc = descList[i];
				list.Add(varData);
			}

			LongEntry entry = new LongEntry(new EntryHead(entryName, DBConstants.EntryType_BinaryData), list);
			LongDB.Add(entryName, entry);
		}

		/// <summary>
		/// Same replacement built from pairs, with every item given DataType 1; with no pairs, the
		/// entry is created with an empty list.
		/// </summary>
		public void SetLongData(string entryName, params DBPair[] pairs)
		{
			if (LongDB.Keys.Contains(entryName))
				LongDB.Remove(entryName);

			var list = new List<IEntryData>();
			foreach (var pair in pairs)
			{
				var varData = new VarData();
				varData.DataType = 1;
				varData.Val = pair.Val;
				varData.Desc = pair.Desc;
				list.Add(varData);
			}

			LongEntry entry = new LongEntry(new EntryHead(entryName, DBConstants.EntryType_BinaryData), list);
			LongDB.Add(entryName, entry);
		}

		public void SetLongData(string entryName, List<IEntryData> list)
		{
			if (LongDB.Keys.Contains(entryName))
				LongDB.Remove(entryName);

			var entry = new LongEntry(new EntryHead(entryName, DBConstants.EntryType_BinaryData), list);
			LongDB.Add(entryName, entry);
		}

		/// <summary>
		/// A missing entry is only logged here; an index out of range or an item that is not
		/// VarData still throws.
		/// </summary>
		public void SetLongDataVal(string entryName, int index, double val)
		{
			LongEntry entry;
			if (!LongDB.TryGetValue(entryName, out entry))
			{
				LogEx("Error from DBManager.SetLongDataVal: cannot find the entry '" + entryName + "'");
				return;
			}

			if (entry.DataList.Count < index + 1)
				throw new ApplicationException(string.Format("Error from DBManager.SetLongDataVa: the entry {0} does not have {1} data.", entryName, index + 1));
			VarData varData = entry.DataList[index] as VarData;
			if (varData == null)
				throw new ApplicationException(string.Format("Error from DBManager.SetLongDataVa: the entry {0} at index {1} is not VarData!", entryName, index));
			varData.Val = val;
		}

		public bool TryGetLongData(string entryName, out List<IEntryData> dataList)
		{
			LongEntry entry;
			if (LongDB.TryGetValue(entryName, out entry))
			{
				dataList = entry.DataList;
				return true;
			}
			dataList = null;
			return false;
		}

		public bool HasLongEntry(string entryName)
		{
			return LongDB.ContainsKey(entryName);
		}

		public bool RemoveLongEntry(string entryName)
		{
			return LongDB.Remove(entryName);
		}

		// Array Entry
		public double[,] GetArray2(string entryName)
		{
			// Converts the stored ArrayData with ToArray2; a miss is logged and returns null.
			ArrayEntry arrayEntry;
			if (ArrayDB.TryGetValue(entryName, out arrayEntry))
				return arrayEntry.Data.ToArray2();

			LogEx(string.Format("Cannot find the 2-dimensional array for entry {0}!", entryName));
			return null;
		}

		public List<double> GetList(string entryName)
		{
			ArrayEntry arrayEntry;
			if (ArrayDB.TryGetValue(entryName, out arrayEntry))
				return arrayEntry.ValList;

			LogEx(string.Format("Cannot find the list for entry {0}!", entryName));
			return null;
		}

		public bool TryGetList(string entryName, out List<double> list)
		{
			ArrayEntry arrayEntry;
			if (ArrayDB.TryGetValue(entryName, out arrayEntry))
			{
				list = arrayEntry.ValList;
				return true;
			}
			list = null;
			return false;
		}

		public bool TryGetArray(string entryName, out ArrayData data)
		{
			ArrayEntry arrayEntry;
			if (ArrayDB.TryGetValue(entryName, out arrayEntry))
			{
				data = arrayEntry.Data;
				return true;
			}

			data = null;
			return false;
		}

		/// <summary>
		/// A new entry gets an empty Desc; an existing entry keeps its Desc and only has its
		/// ValList replaced.
		/// </summary>
		public void SetArray(string entryName, List<double> list)
		{
			ArrayEntry entry;
			if (!ArrayDB.TryGetValue(entryName, out entry))
			{
				entry = new ArrayEntry(entryName);
				entry.ValList = list;

				ArrayDB.Add(entryName, entry);
				entry.Desc = "";
				return;
			}
			entry.ValList = list;
		}

		/// <summary>
		/// Sets both the list and desc, whether the entry is new or already there.
		/// </summary>
		public void SetArray(string entryName, List<double> list, string desc)
		{
			ArrayEntry entry;
			if (!ArrayDB.TryGetValue(entryName, out entry))
			{
				entry = new ArrayEntry(entryName);
				entry.ValList = list;

				ArrayDB.Add(entryName, entry);
				entry.Desc = desc;
				return;
			}
			entry.ValList = list;
			entry.Desc = desc;
		}

		/// <summary>
		/// defaultDesc applies only when the entry is created; an existing entry keeps its Desc.
		/// </summary>
		public void SetArray(string entryName, ArrayData val, string defaultDesc = "")
		{
			ArrayEntry entry;
			if (!ArrayDB.TryGetValue(entryName, out entry))
			{
				entry = new ArrayEntry(entryName);
				entry.Data = val;

				ArrayDB.Add(entryName, entry);
				entry.Desc = defaultDesc;
				return;
			}
			entry.Data = val;
		}

		public bool HasArray(string entryName)
		{
			return ArrayDB.ContainsKey(entryName);
		}

		public bool RemoveArray(string entryName)
		{
			return ArrayDB.Remove(entryName);
		}

		// Dos File
		public bool HasDosFileEntry(string entryName)
		{
			return DosFileDB.ContainsKey(entryName);
		}

		public bool TryGetDosFileEntry(string entryName, out DosFileEntry entry)
		{
			return DosFileDB.TryGetValue(entryName, out entry);
		}

		public DosFileEntry SetDosFileEntry(string entryName, string entryTypeName)
		{
			// The new entry is typed EntryType_DosFile and added with Dictionary.Add, so a name
			// that already exists throws ArgumentException.
			DosFileEntry entry = new DosFileEntry(entryName, DBConstants.EntryType_DosFile, DBConstants.EntryType_Names[DBConstants.EntryType_DosFile], 0);
			DosFileDB.Add(entryName, entry);
			return entry;
		}

		/// <summary>
		/// Creates the entry when it is missing, then replaces its File bytes with data.
		/// </summary>
		public void SetDosFileEntry(string entryName, byte[] data)
		{
			DosFileEntry entry;
			if (!DosFileDB.TryGetValue(entryName, out entry))
			{
				entry = new DosFileEntry(entryName);
				DosFileDB.Add(entryName, entry);
			}
			entry.File = data;
		}

		public void SetDosFileEntry(DosFileEntry entry)
		{
			// Dictionary.Add throws ArgumentException if the name is already present.
			DosFileDB.Add(entry.EntryName, entry);
		}

		public bool RemoveDosFileEntry(string entryName)
		{
			return DosFileDB.Remove(entryName);
		}

		// Unknown
		public bool HasUnknownEntry(string entryName)
		{
			// Checks both UnknownDB and CompressedDB, while RemoveUnknownEntry removes only from
			// UnknownDB.
			return UnknownDB.ContainsKey(entryName) || CompressedDB.ContainsKey(entryName);
		}

		public bool TryGetUnknownEntry(string entryName, out UnknownEntry entry)
		{
			// When both collections hold the name, the UnknownDB entry wins.
			if (UnknownDB.TryGetValue(entryName, out entry)) return true;
			if (CompressedDB.TryGetValue(entryName, out entry)) return true;

			return false;
		}

		public UnknownEntry SetUnknownEntry(string entryName, string entryTypeName)
		{
			// The new entry always gets type EntryType_Compressed, with entryTypeName passed as
			// its third constructor argument, and goes into UnknownDB; a duplicate name throws
			// ArgumentException.
			UnknownEntry entry = new UnknownEntry(entryName, DBConstants.EntryType_Compressed, entryTypeName, 0);
			UnknownDB.Add(entryName, entry);
			return entry;
		}

		public void SetUnknownEntry(UnknownEntry entry)
		{
			UnknownDB.Add(entry.EntryName, entry);
		}

		public bool RemoveUnknownEntry(string entryName)
		{
			return UnknownDB.Remove(entryName);
		}

		// visio file from one of the two unknown
		public bool GetVisio(string entryName, string visioFile)
		{
			// Decompresses the stored buffer into visioFile, creating or overwriting it; returns
			// true only when Lzw.Decompress returns 0. Exceptions from opening the file propagate
			// to the caller.
			UnknownEntry entry;
			// SetVisio writes into CompressedDB; a reloaded project holds the entry in UnknownDB.
			// Both expect type 4.
			if (!CompressedDB.TryGetValue(entryName, out entry) && !UnknownDB.TryGetValue(entryName, out entry)) return false;
			if (entry.EntryType != DBConstants.EntryType_Compressed) return false;

			MemoryStream zipInput = null;
			FileStream unzipOutput = null;

			try
			{
				zipInput = new MemoryStream(entry.DataBuffer);
				unzipOutput = new FileStream(visioFile, FileMode.Create, FileAccess.Write);

				return Lzw.Decompress(zipInput, unzipOutput, 1) == 0;
			}
			finally
			{
				if (zipInput != null)
					zipInput.Close();
				if (unzipOutput != null)
					unzipOutput.Close();
			}
		}// GetVisio()

		/// <summary>
		/// Compresses the whole of visioFile into the CompressedDB entry; a non-zero Compress
		/// result returns false and keeps the previous buffer.
		/// </summary>
		public bool SetVisio(string entryName, string visioFile)
		{
			UnknownEntry entry;
			if (!CompressedDB.TryGetValue(entryName, out entry))
			{
				entry = new UnknownEntry(entryName, DBConstants.EntryType_Compressed, "Compressed", 0);
				CompressedDB.Add(entryName, entry);
			}
			if (entry.EntryType != DBConstants.EntryType_Compressed) return false;

			MemoryStream zipOutput = null;
			FileStream unzipInput = null;

			try
			{
				unzipInput = new FileStream(visioFile, FileMode.Open, FileAccess.Read);
				zipOutput = new MemoryStream();
				if (Lzw.Compress(unzipInput, zipOutput) == 0)
				{
					entry.DataBuffer = zipOutput.ToArray();
					return true;
				}
				return false;
			}
			finally
			{
				if (unzipInput != null)
					unzipInput.Close();
				if (zipOutput != null)
					zipOutput.Close();
			}
		}

		/// <summary>
		/// Stores data exactly as given, without compressing it; GetVisio later treats this buffer
		/// as Lzw data.
		/// </summary>
		public void SetCompressedEntry(string entryName, byte[] data)
		{
			UnknownEntry entry;
			if (!CompressedDB.TryGetValue(entryName, out entry))
			{
				entry = new UnknownEntry(entryName, DBConstants.EntryType_Compressed, "Compressed", 0);
				CompressedDB.Add(entryName, entry);
			}
			entry.DataBuffer = data;
		}

		// get or set any file
		public bool GetFile(string entryName, string fileName)
		{
			// Uses Get with noThrow left true, so any collection may supply the entry. Only
			// DosFile and Unknown entries yield bytes, and Unknown buffers are written as stored,
			// still compressed when Lzw was used; any exception becomes false.
			var entry = Get(entryName);
			if (entry == null) return false;

			try
			{
				byte[] data = null;
				if (entry is DosFileEntry)
					data = (entry as DosFileEntry).File;
				else if (entry is UnknownEntry)
					data = (entry as UnknownEntry).DataBuffer;
				if (data == null)
					return false;

				FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
				fs.Write(data, 0, data.Length);
				fs.Close();
				return true;
			}
			catch
			{
				return false;
			}
		}// GetFile()
	}
}
