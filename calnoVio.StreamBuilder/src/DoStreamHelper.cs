/*
 * Runs SuperChems on the shared SuperHelper database. Each run clears an entry prefix, writes
 * fixed limit defaults and the stream inputs, saves the file, and calls an EAL script under a
 * fresh instance name. It then reloads the file and reads an Error entry. GenerateStream does this
 * for one DirectStreamObj through "streamcreator." entries. BatchGenerateStream does it for
 * workers whose streams are out of date, writing indexed "streambuilder." entries. CleanInstance
 * removes the instance directory and the per-instance files left under INC once a run is finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using calnoVio.StreamBuilder.Models;
using calnoVio.Databanks;
using calnoVio.DBObj;
using calnoVio.ScObj;
using log4net;

namespace calnoVio.StreamBuilder
{
	public static class DoStreamHelper
	{
		private static readonly ILog log = LogManager.GetLogger(typeof(DoStreamHelper));

		private static readonly object lockObj = new object();

		/// <summary>
		/// Returns the first name whose directory under INC does not exist: DOSTREAM, then
		/// DOSTREAM_1, DOSTREAM_2 and so on. The lock makes callers in this process probe one at a
		/// time. No directory is created here.
		/// </summary>
		private static string GetInstanceName()
		{
			lock (lockObj)
			{
				int suffix = 1;
				string name = "DOSTREAM";
				string path = Path.Combine(Base.Path.LatestVersion().BinFullPathAuto, "INC", name);
				while (Directory.Exists(path))
				{
					name = $"DOSTREAM_{suffix++}";
					path = Path.Combine(Base.Path.LatestVersion().BinFullPathAuto, "INC", name);
				}
				return name;
			}
		}

		/// <summary>
		/// A null or empty name does nothing. Any exception is logged as a warning and not
		/// rethrown. Because every delete sits in one try block, the first failure, such as a
		/// missing instance directory, skips all the deletes after it.
		/// </summary>
		public static void CleanInstance(string instanceName)
		{
			if (string.IsNullOrEmpty(instanceName))
			{
				return;
			}
			try
			{
				string inc = Path.Combine(Base.Path.LatestVersion().BinFullPathAuto, "INC");
				Directory.Delete(Path.Combine(inc, instanceName), true);
				File.Delete(Path.Combine(inc, $"IOLOGIC LICENSE KEY-{instanceName}"));
				File.Delete(Path.Combine(inc, $"IOPUBLISHER LICENSE KEY-{instanceName}"));
				File.Delete(Path.Combine(inc, $"IOVIPER LICENSE KEY-{instanceName}"));
				File.Delete(Path.Combine(inc, $"IOVU LICENSE KEY-{instanceName}"));
				File.Delete(Path.Combine(inc, $"LICENSE EXPIRATION DAY-{instanceName}"));
				File.Delete(Path.Combine(inc, $"LICENSE EXPIRATION MONTH-{instanceName}"));
				File.Delete(Path.Combine(inc, $"LICENSE EXPIRATION YEAR-{instanceName}"));
				File.Delete(Path.Combine(inc, $"CLIENT IDENTIFICATION NUMBER-{instanceName}"));
				File.Delete(Path.Combine(inc, $"LICENSE USAGE COUNTER-{instanceName}"));
				File.Delete(Path.Combine(inc, $"PRODUCT IDENTIFICATION NUMBER-{instanceName}"));
				File.Delete(Path.Combine(inc, $"USERACCESS-{instanceName}"));
				File.Delete(Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), $"{instanceName}_TEAL00.RTF"));
			}
			catch (Exception ex)
			{
				log.Warn(ex.Message);
			}
		}

		/// <summary>
		/// instanceName is set before any step can fail, so the caller can pass it to CleanInstance
		/// even when this returns false.
		/// </summary>
		internal static bool GenerateStream(DirectStreamObj obj, out string instanceName)
		{
			instanceName = GetInstanceName();
			DBManager db = SuperHelper.Db;
			// Clears entries left by an earlier run so they cannot mix with this run's inputs or
			// its Error result.
			DeleteEntries(db, "streamcreator.");
			WriteDefaultData(db);
			obj.WriteEntry(db);
			log.InfoFormat("Before save file {0}", db.FileName);
			if (!TrySaveDb(db))
			{
				log.ErrorFormat("Error with saving the DBManager, file is {0}!", db.FileName);
				return false;
			}
			SuperHelper.CallSuperChems(db.FileName, Path.Combine(Base.Path.SuperChemsDirectory, "WSUPER", "STREAMCREATOR.EAL"), instanceName);
			if (!TryReloadDb(db))
			{
				log.ErrorFormat("Error with reloading the DBManager, file is {0}!", db.FileName);
				return false;
			}
			double val;
			// Success needs the Error entry to exist and to equal exactly 0. A missing entry
			// counts as failure.
			if (db.TryGetVarEntryVal("streamcreator.Error", out val) && val == 0.0)
			{
				log.InfoFormat("Stream generation succeeded! DB is {0}.", db.FileName);
			}
			else
			{
				log.ErrorFormat("Stream generation failed. DB is {0}. Error code is {1}.", db.FileName, val);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Runs the batch path with a one-item list, so the return value means the same thing: null
		/// for success or nothing to do, otherwise a message.
		/// </summary>
		public static string GenerateStream(BaseStreamWorker worker, bool continueWithUnprepared, out string instanceName)
		{
			return BatchGenerateStream(new List<BaseStreamWorker> { worker }, continueWithUnprepared, out instanceName);
		}

		/// <summary>
		/// Returns null on success or when nothing needed generating; otherwise returns a message
		/// for the user. Only streams that fail StreamExists get indices, which run 0 to count-1.
		/// </summary>
		public static string BatchGenerateStream(List<BaseStreamWorker> list, bool continueWithUnprepared, out string instanceName)
		{
			instanceName = null;
			DBManager db = SuperHelper.Db;
			// Clears every indexed entry from an earlier batch, so only the indices written below
			// exist when the script runs.
			DeleteEntries(db, "streambuilder.");
			int count = 0;
			for (int i = 0; i < list.Count; i++)
			{
				BaseStreamWorker baseStreamWorker = list[i];
				// A worker that cannot build its input aborts the whole batch at once, before
				// anything is saved. Entries already written for earlier workers stay in memory.
				DoStreamInObj inputObj = baseStreamWorker.GetInputObj();
				if (inputObj == null)
				{
					string message = string.Format("Error with generating stream: {0}. DB is {1}.", baseStreamWorker.StreamName, db.FileName);
					log.Error(message);
					return message;
				}
				// Streams whose stored results already match are skipped. The others get
				// consecutive indices. Example: with three workers where only the second matches,
				// the first gets 0, the third gets 1, and count ends at 2.
				if (!inputObj.StreamExists())
				{
					inputObj.Index = count++;
					inputObj.SetDefaults();
					inputObj.Write();
					// Removes the old stream results and the .STR marker so the stale stream no
					// longer passes StreamExists.
					if (db.HasVarEntry(inputObj.StreamName + ".STR"))
					{
						db.RemoveByMethod(inputObj.StreamName + ".strm", 0, DBManager.Coll_All);
						db.RemoveVarEntry(inputObj.StreamName + ".STR");
					}
				}
			}
			// Nothing was out of date, so SuperChems is not run and instanceName stays null.
			if (count == 0)
			{
				return null;
			}
			// The indexed inputs are already in memory at this point but have not been saved.
			if (!continueWithUnprepared)
			{
				return "Please prepare the SuperChems™ file before generating report!";
			}
			instanceName = GetInstanceName();
			log.InfoFormat("Before create Streams! Instance is {0}, DB is {1}", instanceName, SuperHelper.Db.FileName);
			WriteDefaultData(db);
			// The script reads indices 0 to count-1.
			db.SetVarEntryVal("streambuilder.count", count);
			try
			{
				log.InfoFormat("Before save file {0}", db.FileName);
				if (!TrySaveDb(db))
				{
					string message = string.Format("Error with saving the DBManager, file is {0}!", db.FileName);
					log.Error(message);
					return message;
				}
				log.InfoFormat("Before call streambuilder.EAL. DB is " + SuperHelper.Db.FileName);
				SuperHelper.CallSuperChems(db.FileName, Path.Combine(Base.Path.SuperChemsDirectory, "WSUPER", "STREAMBUILDER.EAL"), instanceName);
				log.InfoFormat("After call streambuilder.EAL. DB is " + SuperHelper.Db.FileName);
				if (!TryReloadDb(db))
				{
					string message = string.Format("Error with reloading the DBManager, file is {0}!", db.FileName);
					log.Error(message);
					return message;
				}
				log.InfoFormat("After reload file {0}.", db.FileName);
			}
			catch (Exception ex)
			{
				string message = string.Format("Error with generating stream: {0}. DB is {1}.", ex.Message, db.FileName);
				log.Error(message);
				return message;
			}
			// Only a negative Error value counts as failure, and its Desc becomes the message. If
			// the entry is missing, that is logged, but the method still returns null.
			VarEntry varEntry = db.GetVarEntry("streambuilder.Error");
			if (varEntry != null)
			{
				log.Info("db.GetVarEntry(\"streambuilder.Error\") not null");
				if (varEntry.Val < 0.0)
				{
					string message = $"Batch stream generation failed. Error = {varEntry.Desc}";
					log.Error(message);
					return message;
				}
				log.InfoFormat("Batch stream generation succeeded! DB is {0}.", db.FileName);
			}
			else
			{
				log.Error("db.GetVarEntry(\"streambuilder.Error\") IS null");
			}
			return null;
		}

		/// <summary>
		/// These fixed limit values are written before both single and batch runs.
		/// </summary>
		private static void WriteDefaultData(DBManager db)
		{
			db.SetVarEntryVal("Main.i.Limits.strm.dhv", 1.0);
			db.SetVarEntryVal("Main.i.Limits.strm.lle", 0.0);
			db.SetVarEntryVal("Main.i.Limits.Eos.Dh", 116222.19310000001);
			db.SetVarEntryVal("Main.i.Limits.Eos.Mixture", 0.0);
			db.SetVarEntryVal("Main.i.Limits.Eos.Pure", 1.0);
		}

		/// <summary>
		/// Matching keys are collected first so the key collection is not changed while it is being
		/// enumerated. The match is a plain prefix test.
		/// </summary>
		private static void DeleteEntries(DBManager db, string entryPattern)
		{
			List<string> list = new List<string>();
			foreach (string key in db.MemoryDB.Keys)
			{
				if (key.StartsWith(entryPattern))
				{
					list.Add(key);
				}
			}
			foreach (string item in list)
			{
				db.MemoryDB.Remove(item);
			}
		}

		/// <summary>
		/// Tries to save up to 50 times, sleeping 20 ms after each failure, which is about one
		/// second in all. Any exception counts as retryable, and false means every attempt failed.
		/// </summary>
		private static bool TrySaveDb(DBManager db)
		{
			for (int i = 0; i < 50; i++)
			{
				try
				{
					db.SaveFile();
					return true;
				}
				catch
				{
					Thread.Sleep(20);
				}
			}
			return false;
		}

		/// <summary>
		/// Uses the same 50 tries with a 20 ms pause as TrySaveDb. This reload is what brings the
		/// file written by SuperChems back into memory.
		/// </summary>
		private static bool TryReloadDb(DBManager db)
		{
			for (int i = 0; i < 50; i++)
			{
				try
				{
					db.Reload();
					return true;
				}
				catch
				{
					Thread.Sleep(20);
				}
			}
			return false;
		}
	}
}
