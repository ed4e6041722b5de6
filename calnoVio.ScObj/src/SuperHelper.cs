/*
 * Launches the external ERUN and TEAL executables against a database file and an EAL script, and
 * holds process-wide shared state: the current DBManager, the index and compound bank managers,
 * the unit-system choice and a chart-checked map. Run does the launching for the Teal and Erun
 * overloads. ERUN launches claim a slot from a 32-entry process-id table through GetErun and run
 * as instance "ERUN" plus the slot number. TEAL launches are refused while any ERUN or TEAL
 * process exists. Most other methods read through Db, so SetDb or the Db setter must come first.
 */
using calnoVio.DBObj;
using calnoVio.Databanks;
using calnoVio.ioUnit;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using calnoVio.Base;
using System.Diagnostics;
using calnoVio.ScObj.Logging;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using Path = calnoVio.Base.Path;

namespace calnoVio.ScObj
{
    /// <summary>
    /// Processing SC operations
    /// </summary>
    public static class SuperHelper
    {
        /// <summary>
        /// Run writes its debug trace through this logger; the other methods use the separate log
        /// field declared further down.
        /// </summary>
        private static log4net.ILog Log4 = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Held while HasErun and GetErun scan running processes, and while GetErun reads and
        /// clears entries of the slot table.
        /// </summary>
        private static object lockObj = new object();
        /// <summary>
        /// Slot table for ERUN instances: entry i holds the process id of the ERUN started as
        /// instance ERUNi, and 0 means free. Run writes the id after Start, and GetErun clears an
        /// entry once its id no longer matches a running TEAL or ERUN process. The size 32 must
        /// match the loop bound in GetErun.
        /// </summary>
        private static int[] ErunProcessIdArray = new int[32];

        /// <summary>
        /// Set by Run after its checks pass: "ERUN" plus the slot index for ERUN launches, null for
        /// TEAL launches.
        /// </summary>
        public static string LastInstanceName;

        /// <summary>
        /// Check if erun is running
        /// </summary>
        /// <returns></returns>
        public static bool HasErun(bool countTeal = true)
        {
            // Returns true as soon as any process named ERUN exists. TEAL processes count only
            // when countTeal is true. GetProcessesByName matches the process name without the
            // ".exe" extension.
            lock (lockObj)
            {
                var p = System.Diagnostics.Process.GetProcessesByName("ERUN");
                if (p.Length > 0)
                {
                    return true;
                }

                if (countTeal)
                {
                    p = System.Diagnostics.Process.GetProcessesByName("TEAL");
                    if (p.Length > 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Finds a free ERUN slot. It collects the ids of all running TEAL and ERUN processes, then
        /// scans the table from 0 and returns the first entry that is 0 or holds an id missing from
        /// that list, resetting such a stale entry to 0. Example: entries [4120, 0, …] with 4120
        /// still running return 1; if 4120 has exited, entry 0 is reset and 0 is returned. Returns
        /// -1 when all 32 entries hold live ids. It does not claim the slot; Run stores the new
        /// process id later.
        /// </summary>
        public static int GetErun()
        {
            var processIdList = new List<int>();
            lock (lockObj)
            {

                foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcessesByName("TEAL"))
                {
                    processIdList.Add(process.Id);
                }

                foreach (System.Diagnostics.Process process in System.Diagnostics.Process.GetProcessesByName("ERUN"))
                {
                    processIdList.Add(process.Id);
                }


                // The bound of 32 is the length of ErunProcessIdArray.
                for (Int32 i = 0; i < 32; i++)
                {
                    Int32 processId = ErunProcessIdArray[i];
                    if (processId == 0)
                    {                        
                        return i;
                    }
                    else
                    {                        
                        if (!processIdList.Contains(processId))
                        {
                            ErunProcessIdArray[i] = 0;                            
                            return i;
                        }
                    }
                }
                return -1;
            }
        }

        /// <summary>
        /// Run TEAL
        /// </summary>
        /// <param name="ealFile"></param>
        /// <param name="ealIsFull"></param>
        public static string Teal(string ealFile, bool ealIsFull = false)
        {
            // Runs TEAL against the file of the current Db, shown and waited for. It returns the
            // resolved EAL path, or null when the script is missing, another ERUN/TEAL process is
            // open, or the launch throws. Db must be set, because Db.FileName is read here.
            return Run(Db.FileName, ealFile, ealIsFull, false, true, true);
        }

        /// <summary>
        /// Same as the overload above, but with an explicit cor file instead of the current Db
        /// file.
        /// </summary>
        public static string Teal(string filePath, string ealFile, bool ealIsFull = false)
        {
            return Run(filePath, ealFile, ealIsFull, false, true, true);
        }

        /// <summary>
        /// Run ERUN
        /// </summary>
        /// <param name="ealFile"></param>
        /// <param name="ealIsFull"></param>
        public static void Erun(string ealFile, bool ealIsFull = false, bool show = true, bool wait = true)
        {
            // Runs ERUN against the current Db file and discards Run's result; show and wait are
            // passed through unchanged.
            Run(Db.FileName, ealFile, ealIsFull, true, show, wait);
        }

        /// <summary>
        /// Run Erun with a specific cor file
        /// </summary>
        /// <param name="corFull"></param>
        /// <param name="ealFile"></param>
        /// <param name="ealIsFull"></param>
        /// <param name="show"></param>
        /// <param name="wait"></param>
        public static void Erun(string corFull, string ealFile, bool ealIsFull = false, bool show = true, bool wait = true)
        {
            // ERUN with an explicit cor file. A failed launch only shows up as a message box or a
            // debug log line, because the result is discarded.
            Run(corFull, ealFile, ealIsFull, true, show, wait);
        }

        /// <summary>
        /// Run TEAL/ERUN
        /// </summary>
        /// <param name="ealFile"></param>
        /// <param name="ealIsFull"></param>
        /// <param name="isErun"></param>
        /// <returns></returns>
        private static string Run(string corFull, string ealFile, bool ealIsFull, bool isErun = true, bool show = true, bool wait = true)
        {
            // When DoLicenseCheck is set, a license override is created before anything else. The
            // try path and the finally block both call RemoveLicenseOverride.
            if (DoLicenseCheck)
            {
                LicenseHelper.CreateLicenseOverride();
            }
            Log4.Debug($"Run COR file : {corFull}, EAL script : {ealFile}, ealIsFull : {ealIsFull}, isErun : {isErun}, show : {show}");
            //  determine if the full path of an EAL is used
            if (!ealIsFull)
            {
                // Relative script names are resolved under the WSUPER folder of
                // Path.SuperChemsDirectory. For example, "prepare.EAL" becomes
                // <SuperChemsDirectory>\WSUPER\prepare.EAL. With ealIsFull true, the path is used
                // as given.
                ealFile = System.IO.Path.Combine(Path.SuperChemsDirectory, "WSUPER", ealFile);
            }

            // check if the file exists. Show an error if not.
            if (!File.Exists(ealFile))
            {
                // A missing script gets a modal error box and a null result; no process is started
                // and no slot is touched.
                MessageBox.Show(ealFile + " does not exist", "File not found", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }

            // directory stays null and idx stays 0 on the TEAL path. directory is only read by the
            // ERUN cleanup in finally.
            string directory = null;
            string instanceName = null;
            Int32 idx = 0;


            // For ERUN, take a free instance slot and its directory
            // For TEAL, make sure no other ERUN/TEAL process is running
            if (isErun)
            {
                string series = "ERUN";

                // The slot index becomes part of the instance name and of the instance directory
                // <BinFullPathAuto>\INC\ERUNn. For example, slot 3 gives "ERUN3".
                idx = GetErun();

                if (idx < 0)
                {
                    // -1 means all 32 slots hold ids of processes that are still running.
                    MessageBox.Show("No memory for ERUN. Please close some of the running ERUN processes!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Log4.Debug("No memory for ERUN. Please close some of the running ERUN processes!");
                    return null;
                }

                instanceName = series + idx.ToString();
                directory = System.IO.Path.Combine(Path.LatestVersion().BinFullPathAuto, "INC", instanceName);
            }
            else
            {
                // TEAL starts only when no ERUN and no TEAL process exists at all, including ERUN
                // instances started by this class.
                if (HasErun(true))
                {
                    MessageBox.Show("There are other SuperChems™ process(es) open. Please close running ERUN/TEAL processes!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    LicenseHelper.RemoveLicenseOverride();
                    return null;
                }
            }
            // Written only after the checks pass, so a refused launch leaves the previous value in
            // place.
            LastInstanceName = instanceName;

            // Store current directory
            var currentDir = System.IO.Directory.GetCurrentDirectory();
            // The current directory is process-wide state. The saved value is put back in finally,
            // so the change lasts only for the launch.
            System.IO.Directory.SetCurrentDirectory(System.IO.Path.Combine(Path.SuperChemsDirectory, "WSUPER"));
            var p = new System.Diagnostics.Process();
            Log4.Debug($"SuperHelper.Run : Current Directory is {currentDir}");
            Log4.Debug($"SuperHelper.Run : Set Current Directory to {System.IO.Path.Combine(Path.SuperChemsDirectory, "WSUPER")}");
            Log4.Debug($"calnoVio.Base.Path.LatestVersion().BinFullPathAuto : {calnoVio.Base.Path.LatestVersion().BinFullPathAuto}");
            try
            {
                // The executable comes from the bin folder of Path.LatestVersion(), not from the
                // working directory set above.
                p.StartInfo.FileName = System.IO.Path.Combine(Path.LatestVersion().BinFullPathAuto, isErun ? "ERUN.EXE" : "TEAL.EXE");
                
                string arguments;

                if (isErun)
                {
                    if(show)
                    {
                        // ERUN arguments are -H history file, -C cor file, -E script, -I instance
                        // name and -Q TRUE; the hidden variant adds -W HIDE. The history path is
                        // the whole cor path lowercased, with ".cor" replaced by ".his". For
                        // example, "C:\Data\Plant.COR" gives "c:\data\plant.his". A path without
                        // ".cor" passes through unchanged apart from case.
                        arguments = string.Format(" -H \"{3}\" -C \"{0}\" -E \"{1}\" -I {2} -Q TRUE",
                        corFull,  //cor file name
                        ealFile,  //eal file name
                        instanceName, //Erun instance
                        corFull.ToLower().Replace(".cor", ".his")); // his log file name
                    }
                    else
                    {
                        arguments = string.Format(" -H \"{3}\" -C \"{0}\" -E \"{1}\" -I {2} -W HIDE -Q TRUE",
                        corFull,  //cor file name
                        ealFile,  //eal file name
                        instanceName, //Erun instance
                        corFull.ToLower().Replace(".cor", ".his")); // his log file name
                    }
                      

                    // Must delete the WindowPos of that instance
                    string registryName = @"Software\calnoVio_ LLC.\ Teal\Settings";
                    // Opens the HKCU settings key writable and removes the value named
                    // WindowPos-<instance>, so the new instance finds no stored window position
                    // under its name. A missing key or value is skipped without error.
                    using (Microsoft.Win32.RegistryKey registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(registryName, true))
                    {
                        if (registryKey != null)
                        {
                            string regName = "WindowPos-" + instanceName;
                            if (registryKey.GetValue(regName) != null)
                            {
                                registryKey.DeleteValue(regName);
                            }
                        }
                    }
                }
                else
                {
                    // TEAL takes only the history, cor and script arguments: no instance name,
                    // window mode or -Q flag.
                    arguments = string.Format(" -H \"{2}\" -C \"{0}\" -E \"{1}\"",
                        corFull,  //cor file name
                        ealFile,  //eal file name
                        corFull.ToLower().Replace(".cor", ".his")); // his log file name
                }

                Log4.Debug($"SuperHelper.Run : call arguments: {arguments}");
                p.StartInfo.Arguments = arguments;

                p.StartInfo.CreateNoWindow = true;
                Log4.Debug("Start");
                Log4.Debug($"SuperHelper.Run : use ErunProcessIdArray[{idx}]");
                p.Start();                              //start process(TEAL.exe or ERUN.exe)
                Log4.Debug($"SuperHelper.Run : ErunProcessIdArray[{idx}]");
                Log4.Debug($"SuperHelper.Run : ErunProcessIdArray[{idx}] = {p.Id}");
                // Recording the id marks the slot as taken. GetErun keeps skipping it until no
                // TEAL or ERUN process has that id.
                ErunProcessIdArray[idx] = p.Id;

                // With wait false, Run returns right after Start, and the finally block below
                // still runs at once.
                if (wait)
                {

                    if (! isErun)
                    {
                        Log4.Debug("1 WaitForExit");
                        p.WaitForExit();                    //stops this app until the TEAL or ERUN process exits
                    }

                    Log4.Debug("2 WaitForExit");
                    p.WaitForExit();                    //stops this app until the TEAL or ERUN process exits
                    // Close frees the Process object's resources after the exit; it does not
                    // affect the external program.
                    p.Close();
                }


                // History Log
                SCHistoryLog.AppendHistory(System.IO.Path.ChangeExtension(ealFile, "LIS"));

                // Releases the override on the success path before returning.
                if (DoLicenseCheck)
                {
                    LicenseHelper.RemoveLicenseOverride();
                }
                // On success the resolved script path is returned; the Teal overloads hand it to
                // their callers.
                return ealFile;
            }
            catch (Exception ex)
            {
                // Any exception from the registry, Start or the history append is logged and
                // turned into null; finally still runs afterward.
                Log4.Debug($"SuperHelper.Run : {ex.ToString()}");
                if (DoLicenseCheck)
                {
                    LicenseHelper.RemoveLicenseOverride();
                }
                return null;
            }
            finally
            {
                // Restore current directory
                System.IO.Directory.SetCurrentDirectory(currentDir);
                if (DoLicenseCheck)
                {
                    LicenseHelper.RemoveLicenseOverride();
                }

                // ERUN cleanup: every file in INC\ERUNn is deleted, then the directory itself.
                // DirectoryInfo.Delete without arguments fails if subfolders remain or the folder
                // is missing, and such failures are only logged.
                if (isErun)
                {
                    try
                    {

                        DirectoryInfo erunDir = new DirectoryInfo(directory);
                        foreach (FileInfo file in erunDir.GetFiles())
                        {
                            file.Delete();
                        }
                        erunDir.Delete();
                    }
                    catch (Exception e)
                    {
                        Log4.Debug($"SuperHelper.Run : Directory.Delete : " + e.Message);
                    }

                }

                // Logged on every path, including refusals after the directory switch and caught
                // exceptions.
                Log4.Debug($"SuperHelper.Run completed : corFull={corFull}, ealFile={ealFile}, ealIsFull={ealIsFull}, isErun={isErun}");

            }
        }

        /// <summary>
        /// Runs ERUN as a named instance and waits for it to exit. The instance name must contain
        /// no space or tab, since it is passed to -I unquoted. Outputs go to main.his, main.lst and
        /// RECOVER.COR inside &lt;BinFullPathAuto&gt;\INC\&lt;instance&gt;. This overload does not
        /// use the slot table, does not create that directory and swallows every exception after
        /// the name check, so callers cannot tell a failed launch.
        /// </summary>
        public static void CallSuperChems(string corFull, string ealFileFull, string instanceName)
        {
            // Make sure that instance name does not contain space
            foreach (char c in instanceName)
            {
                if (c == ' ' || c == '\t')
                {
                    throw new ApplicationException("The instance name " + instanceName + " contains space!");
                }
            }

            // The directory is only used to build argument paths here; it is neither created nor
            // deleted.
            var directory = System.IO.Path.Combine(calnoVio.Base.Path.LatestVersion().BinFullPathAuto, "INC", instanceName);

            // Store current directory
            var currentDir = System.IO.Directory.GetCurrentDirectory();
            System.IO.Directory.SetCurrentDirectory(System.IO.Path.Combine(Path.SuperChemsDirectory, "WSUPER"));
            var p = new System.Diagnostics.Process();
            try
            {
                p.StartInfo.FileName = calnoVio.Base.Path.LatestVersion().ErunFullPathAuto;
                string arguments = string.Format(" -C \"{0}\" -E {1} -H {2}\\main.his -O {2}\\main.lst -R {2}\\RECOVER.COR -I {3}  -W HIDE -Q TRUE",
                   corFull,  //cor file name
                   ealFileFull,  //eal file name
                   directory, // directory
                   instanceName //Erun instance
                   );

                // Each path is quoted so that folders with spaces survive. For example, instance
                // "CASE1" gives -H "<bin>\INC\CASE1\main.his" and -O "<bin>\INC\CASE1\main.lst".
                arguments = string.Format(" -C \"{0}\" -E \"{1}\" -H \"{2}\\main.his\" -O \"{2}\\main.lst\" -R \"{2}\\RECOVER.COR\" -I {3} -Q TRUE",
                   corFull,  //cor file name
                   ealFileFull,  //eal file name
                   directory, // directory
                   instanceName //Erun instance
                   );
                // WorkingDirectory is set to the same WSUPER folder as the current directory, so
                // the child starts there either way.
                p.StartInfo.WorkingDirectory = System.IO.Path.Combine(Path.SuperChemsDirectory, "WSUPER");
                p.StartInfo.Arguments = arguments;
                log.InfoFormat("Call ERUN with args: " + arguments);

                p.StartInfo.CreateNoWindow = true;
                p.Start();                              //start process(ERUN.exe)

                // Blocks the calling thread until ERUN exits; there is no timeout.
                p.WaitForExit();                    //stops this app until the ERUN process exits

                p.Close();

                return;
            }
            catch (Exception ex)
            {
                // Any failure ends the call quietly; finally still restores the current directory.
                return;
            }
            finally
            {
                // Restore current directory
                System.IO.Directory.SetCurrentDirectory(currentDir);
            }
        }

        /// <summary>
        /// Like the overload above, but it creates the instance directory when missing and names
        /// the history and list files after logName. mode chooses the executable: only the exact,
        /// case-sensitive string "ERUN" selects ErunFullPathAuto, and any other value selects
        /// ExeFullPathAuto. show chooses -W MAX or -W HIDE. The call waits for exit and swallows
        /// exceptions.
        /// </summary>
        public static void CallSuperChems(string corFull, string ealFileFull, string instanceName, string logName,  string mode = "TEAL", bool show = true)
        {
            // Make sure that instance name does not contain space
            foreach (char c in instanceName)
            {
                if (c == ' ' || c == '\t')
                {
                    throw new ApplicationException("The instance name " + instanceName + " contains space!");
                }
            }

            var directory = System.IO.Path.Combine(calnoVio.Base.Path.LatestVersion().BinFullPathAuto, "INC", instanceName);
            // Created up front so the child can write its .his, .lst and RECOVER.COR files into
            // it.
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            // Store current directory
            var currentDir = System.IO.Directory.GetCurrentDirectory();
            System.IO.Directory.SetCurrentDirectory(System.IO.Path.Combine(Path.SuperChemsDirectory, "WSUPER"));
            var p = new System.Diagnostics.Process();
            try
            {
                // String.Equals is ordinal, so "erun" or "Erun" fall to the ExeFullPathAuto
                // branch.
                if (mode.Equals("ERUN"))
                {
                    p.StartInfo.FileName = calnoVio.Base.Path.LatestVersion().ErunFullPathAuto;
                }
                else
                {
                    p.StartInfo.FileName = calnoVio.Base.Path.LatestVersion().ExeFullPathAuto;
                }

                string arguments;

                if (show)
                {
                    // Example: instance "RUN1" and logName "case" give -H
                    // "<bin>\INC\RUN1\case.his" -O "<bin>\INC\RUN1\case.lst" -R
                    // "<bin>\INC\RUN1\RECOVER.COR" -I RUN1 -W MAX.
                    arguments = string.Format(" -C \"{0}\" -E \"{1}\" -H \"{2}\\{4}.his\" -O \"{2}\\{4}.lst\" -R \"{2}\\RECOVER.COR\" -I {3}  -W MAX -Q TRUE",
                   corFull,  //cor file name
                   ealFileFull,  //eal file name
                   directory, // directory
                   instanceName, //Erun instance
                   logName  //log file name

                   );
                }
                else
                {
                    arguments = string.Format(" -C \"{0}\" -E \"{1}\" -H \"{2}\\{4}.his\" -O \"{2}\\{4}.lst\" -R \"{2}\\RECOVER.COR\" -I {3}  -W HIDE -Q TRUE",
                  corFull,  //cor file name
                  ealFileFull,  //eal file name
                  directory, // directory
                  instanceName, //Erun instance
                  logName  //log file name

                  );
                }
              

                p.StartInfo.Arguments = arguments;
                log.InfoFormat("Call ERUN with args: " + arguments);

                p.StartInfo.CreateNoWindow = true;
                p.Start();                              //start process

                p.WaitForExit();                    //stops this app until the ERUN process exits

                p.Close();

                return;
            }
            catch (Exception ex)
            {
                // Failures return silently, as in the other overload.
                return;
            }
            finally
            {
                // Restore current directory
                System.IO.Directory.SetCurrentDirectory(currentDir);
            }
        }

        /// <summary>
        /// setup run environment before wire the object
        /// </summary>
        /// <param name="objName"></param>
        /// <param name="ealFullName"></param>
        /// <param name="func"></param>
        public static void BeforeWireObject(string objName, string ealFullName, int func)
        {
            // Writes the object name and the func/script pair into the current Db under the
            // scui.current keys; it requires Db to be set. It is meant to be called before
            // WireObject.
            Db.SetVarEntryDesc("scui.current.objname", objName, default(Double));
            Db.SetVarEntry("scui.current.func", func, ealFullName);
        }

        /// <summary>
        /// Wire the object
        /// </summary>
        /// <param name="fileFullPath"></param>
        /// <param name="ealName">Defaults to "prepare_object.eal"</param>
        public static void WireObject(string fileFullPath, string ealName = "prepare_object.eal")
        {
            System.Diagnostics.Trace.WriteLine("Wire Object Begin");
            // Goes through the Erun(corFull, ealFile) overload, so the script name is resolved
            // under WSUPER and the call shows ERUN and waits for it.
            Erun(fileFullPath, ealName);
            System.Diagnostics.Trace.WriteLine("Wire Object End");
        }

        //-----------------------------------------------------------------------

        /// <summary>
        /// setup run environment
        /// </summary>
        /// <param name="scenarioName"></param>
        /// <param name="ealFullName"></param>
        /// <param name="func"></param>
        public static void BeforeRunModel(string scenarioName, string ealFullName, int func)
        {
            // Same pattern as BeforeWireObject, with the scenario name stored under
            // scui.current.scname.
            Db.SetVarEntryDesc("scui.current.scname", scenarioName, default(Double));
            Db.SetVarEntry("scui.current.func", func, ealFullName);
        }

        /// <summary>
        /// Run the model with "prepare.EAL"
        /// </summary>
        /// <param name="fileFullPath"></param>
        public static void RunModel(string fileFullPath)
        {
            System.Diagnostics.Trace.WriteLine("Run Model Begin");
            // Runs "prepare.EAL" from WSUPER against the given file, shown and waited for.
            Erun(fileFullPath, "prepare.EAL");
            System.Diagnostics.Trace.WriteLine("Run Model End");
        }

        /// <summary>
        /// after process data of models
        /// </summary>
        public static void AfterRunModel()
        {

        }

        #region Db, IBank, TBank

        /// <summary>
        /// Determine whether SuperHelper contains a DB connection.
        /// </summary>
        public static bool HasDb
        {
            get
            {
                // True once SetDb or the Db setter has stored a manager, and false again after
                // ClearAll.
                return db != null;
            }
        }

        /// <summary>
        /// Provide a singleton instance of DBManager around entire running process
        /// </summary>
        public static DBManager Db
        {
            get
            {
                // Returns null until set. Members that read Db.FileName or call Db methods throw a
                // NullReferenceException in that state.
                return db;
            }
            set
            {
                db = value;
            }
        }

        /// <summary>
        /// Set SuperHelper.Db to a DBManager instance of specified filename
        /// </summary>
        /// <param name="fullPath">File name of the requested DBManager instance.</param>
        public static void SetDb(string fullPath)
        {
            // Always opens a new DBManager, even when the same file is already open.
            db = new DBManager(fullPath);
            log.InfoFormat("1 DB set to {0}.", fullPath);

        }

        /// <summary>
        /// Set SuperHelper.Db to a DBManager instance of specified filename and
        /// decide whether to check integrity of the DB.
        /// </summary>
        /// <param name="fullPath">File name of the requested DBManager instance.</param>
        /// <param name="check">Check integrity or not.</param>
        public static void SetDb(string fullPath, bool check)
        {
            // With check false, the file is always reopened. With check true, the existing manager
            // is kept when its FileName equals fullPath by ordinal comparison. For example, an
            // open "C:\a.cor" and a request for "c:\a.cor" still create a new manager.
            if (!check)
            {
                db = new DBManager(fullPath);
            }
            else if (db == null || db.FileName != fullPath)
            {
                db = new DBManager(fullPath);
            }
            log.InfoFormat("2 DB set to {0}.", Db.FileName);
        }

        /// <summary>
        /// Set SuperHelper.Db to specified instance of DBManager.
        /// </summary>
        /// <param name="aDb">The requested DBManager instance.</param>
        public static void SetDb(DBManager aDb)
        {
            // Stores the given manager as is; the following log line reads its FileName.
            db = aDb;
            log.InfoFormat("3 DB set to {0}.", Db.FileName);
        }

        private static DBManager db = null;


        #endregion

        /// <summary>
        /// Second logger for this type; SetDb, CallSuperChems and others log through it.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SuperHelper));

        #region DB functions

        /// <summary>
        /// Per-key checked flags shared by every caller of this static class; ClearAll empties it.
        /// </summary>
        private static Dictionary<string, bool> chartsChecked = new Dictionary<string, bool>();

        public static void AddChartChecked(string key, bool value)
        {
            // The indexer adds new keys and overwrites existing ones.
            chartsChecked[key] = value;
        }

        public static bool IsChartChecked(string key)
        {
            bool value;
            // TryGetValue leaves value at its default, so an unknown key reports false.
            chartsChecked.TryGetValue(key, out value);
            return value;
        }

        /// <summary>
        /// Drops the database and both bank managers and empties the chart map. The unit indices,
        /// DoLicenseCheck, the ERUN slot table and LastInstanceName are left as they are.
        /// </summary>
        public static void ClearAll()
        {
            db = null;
            ibank = null;
            tbank = null;
            chartsChecked.Clear();


        }
        #endregion

        #region Databanks

        /// <summary>
        /// Read by Run to decide whether to create and remove the license override around a launch.
        /// </summary>
        public static bool DoLicenseCheck = true;

        /// <summary>
        /// Loads both banks from the paths stored in Db and reports how far it got: 0 means both
        /// loaded, 1 means the index bank path is missing or its file is absent (nothing changed),
        /// and 2 means the compound bank path or file is missing after the index bank was already
        /// replaced. Db must be set.
        /// </summary>
        public static int InitBanks()
        {
            string ibankPath = GetIBankPath();
            if (ibankPath == null || !File.Exists(ibankPath))
            {
                return 1;
            }
            ibank = new IndexBankManager(ibankPath);
            string tbankPath = GetTBankPath();
            if (tbankPath == null || !File.Exists(tbankPath))
            {
                return 2;
            }
            tbank = new CompoundBankManager(tbankPath);

            return 0;
        }

        public static IndexBankManager IBank
        {
            get
            {
                // Throws until InitBanks, SetIBank or SetAndSyncDatabank has created the manager.
                if (ibank == null)
                {
                    throw new ApplicationException("Error from SuperHelper: IBank is not initialized yet!");
                }
                return ibank;
            }

        }

        /// <summary>
        /// Set specified IBankManager
        /// </summary>
        /// <param name="fullPath"></param>
        public static void SetIBank(string fullPath)
        {
            // The manager is built first, then the path is written to Db under index_bank_, so
            // GetIBankPath and a later InitBanks find it. Db must be set.
            ibank = new IndexBankManager(fullPath);
            Db.SetVarEntryDesc("index_bank_", fullPath, default(double));

        }

        /// <summary>
        /// Set default IBankManager
        /// </summary>
        public static void SetIBank()
        {
            // The default manager does not touch Db, so GetIBankPath keeps returning whatever path
            // was stored before.
            ibank = new IndexBankManager();
        }

        /// <summary>
        /// Find current IBank path in DbManager
        /// </summary>
        /// <returns></returns>
        public static string GetIBankPath()
        {
            string val;
            // Null when Db has no index_bank_ entry.
            if (Db.TryGetVarEntryDesc("index_bank_", out val))
            {
                return val;
            }
            return null;
        }

        public static CompoundBankManager TBank
        {
            get
            {
                // Throws until InitBanks, SetTBank or SetAndSyncDatabank has created the manager.
                if (tbank == null)
                {
                    throw new ApplicationException("Error from SuperHelper: TBank is not initialized yet!");
                }
                return tbank;
            }

        }

        /// <summary>
        /// Set specified TBankManager
        /// </summary>
        /// <param name="fullPath"></param>
        public static void SetTBank(string fullPath)
        {
            // Stores the path under tpp_bank_ for GetTBankPath and InitBanks, after building the
            // manager.
            tbank = new CompoundBankManager(fullPath);
            Db.SetVarEntryDesc("tpp_bank_", fullPath, default(double));
        }

        /// <summary>
        /// Set default TBankManager
        /// </summary>
        public static void SetTBank()
        {
            // As with SetIBank(), the stored tpp_bank_ path is not updated.
            tbank = new CompoundBankManager();
        }

        /// <summary>
        /// Find current TBank path in DbManager
        /// </summary>
        /// <returns></returns>
        public static string GetTBankPath()
        {
            string val;
            // Null when Db has no tpp_bank_ entry.
            if (Db.TryGetVarEntryDesc("tpp_bank_", out val))
            {
                return val;
            }
            return null;
        }

        private static IndexBankManager ibank = null;
        private static CompoundBankManager tbank = null;


        #endregion

        #region  Handle Unit

        public static void InitUnit()
        {
            // For each unit type, a Db value under ScEntryName sets all four indices, then the
            // flow_, hazards_ and props_ prefixed entries override only their own category. For
            // example, X = 2 and flow_X = 5 give current, hazards and props 2 and flow 5. The
            // stored doubles are truncated by the int cast, so 2.9 becomes 2. Types with no
            // entries keep their previous indices.
            UnitManager unitManager = UnitManager.Instance;
            foreach (UnitType unitType in unitManager.GetUnitTypes())
            {
                Double val;
                if (Db.TryGetVarEntryVal(unitType.ScEntryName, out val))
                {
                    unitType.CurrentUnitIndex = (int)val;
                    unitType.flow_CurrentUnitIndex = (int)val;
                    unitType.hazards_CurrentUnitIndex = (int)val;
                    unitType.props_CurrentUnitIndex = (int)val;
                }
                if (Db.TryGetVarEntryVal("flow_" + unitType.ScEntryName, out val))
                {

                    unitType.flow_CurrentUnitIndex = (int)val;

                }
                if (Db.TryGetVarEntryVal("hazards_" + unitType.ScEntryName, out val))
                {

                    unitType.hazards_CurrentUnitIndex = (int)val;

                }
                if (Db.TryGetVarEntryVal("props_" + unitType.ScEntryName, out val))
                {

                    unitType.props_CurrentUnitIndex = (int)val;

                }
            }
            // Runs once, after every unit type has its new indices.
            unitManager.UpdateCurrentUnitIndexForDelta();
            currentUnitSystem = UnitSystem.SuperChems;
        }

        public static void SetCurrentUnits(List<Unit> list)
        {
            // Changes only CurrentUnitIndex. The flow, hazards and props indices, the recorded
            // unit system and the delta update are left untouched.
            foreach (Unit unit in list)
            {
                unit.UnitType.CurrentUnitIndex = unit.UnitIndex;
            }
        }
        /// <summary>
        /// Set user defined units to flow units, property units and hazard units.
        /// </summary>
        /// <param name="list"></param>
        public static void SetUserDefinedUnits(List<Unit> list)
        {
            // Applies each unit's index to all four categories of its type and records
            // UserDefined. Unlike InitUnit and SetUnitSystem, it does not call
            // UpdateCurrentUnitIndexForDelta.
            foreach (Unit unit in list)
            {
                UnitType unitType = unit.UnitType;
                unitType.CurrentUnitIndex = unit.UnitIndex;
                unitType.flow_CurrentUnitIndex = unit.UnitIndex;
                unitType.props_CurrentUnitIndex = unit.UnitIndex;
                unitType.hazards_CurrentUnitIndex = unit.UnitIndex;
            }
            currentUnitSystem = UnitSystem.UserDefined;
        }

        /// <summary>
        /// The unit system most recently applied by InitUnit, SetUserDefinedUnits or SetUnitSystem.
        /// </summary>
        private static UnitSystem currentUnitSystem;
        public static void SetUnitSystem(UnitSystem sys)
        {
            // Si, English and Metric copy the type's fixed index into all four categories.
            // SuperChems repeats the Db lookup from InitUnit, so it needs Db. Any other value
            // leaves the indices unchanged but is still recorded as the current system.
            UnitManager unitManager = UnitManager.Instance;
            foreach (UnitType unitType in unitManager.GetUnitTypes())
            {
                // set to SI units
                if (sys == UnitSystem.Si)
                {
                    unitType.CurrentUnitIndex = unitType.SiIndex;
                    unitType.flow_CurrentUnitIndex = unitType.SiIndex;
                    unitType.hazards_CurrentUnitIndex = unitType.SiIndex;
                    unitType.props_CurrentUnitIndex = unitType.SiIndex;
                }
                // set to English units
                else if (sys == UnitSystem.English)
                {
                    unitType.CurrentUnitIndex = unitType.EngIndex;
                    unitType.flow_CurrentUnitIndex = unitType.EngIndex;
                    unitType.hazards_CurrentUnitIndex = unitType.EngIndex;
                    unitType.props_CurrentUnitIndex = unitType.EngIndex;
                }
                // set to Metric units
                else if (sys == UnitSystem.Metric)
                {
                    unitType.CurrentUnitIndex = unitType.MetricIndex;
                    unitType.flow_CurrentUnitIndex = unitType.MetricIndex;
                    unitType.hazards_CurrentUnitIndex = unitType.MetricIndex;
                    unitType.props_CurrentUnitIndex = unitType.MetricIndex;
                }
                // set to default project unit system
                else if (sys == UnitSystem.SuperChems)
                {
                    Double val;
                    if (Db.TryGetVarEntryVal(unitType.ScEntryName, out val))
                    {
                        unitType.CurrentUnitIndex = (int)val;
                        unitType.flow_CurrentUnitIndex = (int)val;
                        unitType.hazards_CurrentUnitIndex = (int)val;
                        unitType.props_CurrentUnitIndex = (int)val;
                    }
                    if (Db.TryGetVarEntryVal("flow_" + unitType.ScEntryName, out val))
                    {

                        unitType.flow_CurrentUnitIndex = (int)val;

                    }
                    if (Db.TryGetVarEntryVal("hazards_" + unitType.ScEntryName, out val))
                    {

                        unitType.hazards_CurrentUnitIndex = (int)val;

                    }
                    if (Db.TryGetVarEntryVal("props_" + unitType.ScEntryName, out val))
                    {

                        unitType.props_CurrentUnitIndex = (int)val;

                    }
                }
            }
            unitManager.UpdateCurrentUnitIndexForDelta();
            currentUnitSystem = sys;
        }

        #endregion

        #region Other Methods
        /// <summary>
        /// Copies an object graph by serializing it with BinaryFormatter into memory and reading it
        /// back. Every type in the graph must be marked serializable, otherwise Serialize throws a
        /// SerializationException.
        /// </summary>
        public static T DeepClone<T>(T obj)
        {
            using (var ms = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                // The stream must be rewound before deserializing, since Serialize leaves the
                // position at the end.
                ms.Position = 0;

                return (T)formatter.Deserialize(ms);
            }
        }

        /// <summary>
        /// Set Databank to specified file and synchronize all CHM from SC-DB
        /// </summary>
        /// <param name="iBankFullName"></param>
        public static void SetAndSyncDatabank(string iBankFullName)
        {
            // Sets the index bank and looks for the compound bank next to it. A trailing ".id" in
            // any letter case is replaced with ".TPP", so "D:\banks\Main.ID" gives
            // "D:\banks\Main.TPP". If that file is absent, both banks fall back to the latest
            // version's default files. Then every .CHM object in Db gets the resulting paths.
            // Exceptions are only written to Trace.
            try
            {
                string tFile;
                SuperHelper.SetIBank(iBankFullName);
                Regex reg = new Regex(@"\.[iI][dD]$");
                tFile = reg.Replace(iBankFullName, ".TPP");

                if (File.Exists(tFile))
                {
                    SuperHelper.SetTBank(tFile);
                }
                else
                {
                    MessageBox.Show("There is no corresponding TBank file in the same folder.");
                    // The fallback also overwrites the Db path entries, so the .CHM loop below
                    // records the default files.
                    SuperHelper.SetIBank(Path.LatestVersion().IdPath);
                    SuperHelper.SetTBank(Path.LatestVersion().TppPath);
                }


                // Reads the paths back from Db rather than using the local values, so each object
                // gets exactly what SetIBank and SetTBank stored.
                List<string> chemList = SuperHelper.Db.GetObjList(".CHM");
                foreach (string chem in chemList)
                {

                    SuperHelper.Db.SetVarEntryDesc(chem + ".chem.i.ibank", SuperHelper.GetIBankPath(), default(double));
                    SuperHelper.Db.SetVarEntryDesc(chem + ".chem.i.tbank", SuperHelper.GetTBankPath(), default(double));                    
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex);
            }

        }

        /// <summary>
        /// Convert a SC name to UI name
        /// </summary>
        /// <param name="name"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string ConvertToUiName(string name, string key)
        {
            // Looks up the description entry "<name>.<key>.i.uiname". For example, name "A1" and
            // key "k" read "A1.k.i.uiname". When that entry is missing, the name itself is
            // returned.
            string val = null;
            if (SuperHelper.Db.TryGetVarEntryDesc(string.Format("{0}.{1}.i.uiname", name, key), out val))
            {
                return val;
            }
            return name;
        }

        /// <summary>
        /// Convert UI name to SC name
        /// </summary>
        /// <param name="uiName"></param>
        /// <param name="key"></param>
        /// <param name="bigKey"></param>
        /// <returns></returns>
        public static string ConvertToName(string uiName, string key, string bigKey)
        {
            // Linear search over every object with the ".<bigKey>" suffix, comparing each one's UI
            // name ordinally. The first match wins, and objects without a uiname entry are
            // compared by their own name. Throws ApplicationException when nothing matches.
            List<string> list = SuperHelper.Db.GetObjList("." + bigKey);
            foreach (string name in list)
            {
                if (SuperHelper.ConvertToUiName(name, key).Equals(uiName))
                {
                    return name;
                }
            }
            throw new ApplicationException(String.Format("Can not find corresponding object Name, UiName is {0}, Key is {1}, BigKey is {2}", uiName, key, bigKey));
        }


        /// <summary>
        /// One entry per object, in GetObjList order; duplicate UI names are kept.
        /// </summary>
        public static List<string> GetUiNameList(string key, string bigKey)
        {
            List<string> list = new List<string>();
            foreach (string name in SuperHelper.Db.GetObjList("." + bigKey))
            {
                list.Add(ConvertToUiName(name, key));
            }
            return list;
        }

        public static void SaveEmbeddedFileToDisk(string guid, string dir)
        {
            // Nothing happens when Db has no entry for the guid. Otherwise the file is written
            // into dir, created if needed, under the guid itself with no extension, overwriting
            // any existing file.
            var sec = SuperHelper.Db.Get(guid, true);
            if (sec != null)
            {
                

                var fileName = guid;

                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                // DosFileEntry bytes are written unchanged. An UnknownEntry buffer is first
                // written to "<guid>.PKF", unpacked with Fpack's normal option into "<guid>", and
                // the temporary .PKF file is then deleted. Other entry types write nothing.
                if (sec is DosFileEntry)
                {
                    File.WriteAllBytes(System.IO.Path.Combine(dir, fileName), (sec as DosFileEntry).File);    // write the file
                }
                else if (sec is UnknownEntry)
                {
                    File.WriteAllBytes(System.IO.Path.Combine(dir, fileName + ".PKF"), (sec as UnknownEntry).DataBuffer);
                    calnoVio.DBObj.Zips.Fpack.Decompress(System.IO.Path.Combine(dir, fileName + ".PKF"), System.IO.Path.Combine(dir, fileName), calnoVio.DBObj.Zips.Fpack.FpackOpt.FPACK_NORM);
                    File.Delete(System.IO.Path.Combine(dir, fileName + ".PKF"));
                }
            }
        }
        #endregion
    }
}
