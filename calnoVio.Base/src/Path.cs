/*
 * Finds the installed versions of a desktop tool from environment variables and exposes their file
 * locations to the rest of the program. On first use, the static constructor mirrors matching
 * machine-level variables to the user level by running a helper executable taken from embedded
 * resources. It then scans the user variables for install keys and builds one InstalledPSO per
 * distinct version, with executable, data and default-file paths derived from the install folder
 * and the key's number. The highest-numbered entry is marked latest, and when no key matches, one
 * entry pointing at a root folder is added instead. Callers then read the shared list, the latest
 * entry (cached once found) or an entry by version string, while errors during the scan go to a
 * log file beside the application.
 */
using calnoVio.Base.Properties;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;


namespace calnoVio.Base
{
    /// <summary>
    /// All state is built once by the static constructor, and within this class nothing is added to
    /// the installation list anywhere else.
    /// </summary>
    public static class Path
    {
        /// <summary>
        /// Holds InstalledPSO objects in the order the variable dictionary enumerates them, which
        /// is not sorted, so that order decides which key wins a duplicate version. Readonly fixes
        /// only the reference: the public PSOInstallations property hands out this same list.
        /// </summary>
        private static readonly ArrayList PsoInstallations;
        /// <summary>
        /// Cache for LatestVersion, set on the first non-null lookup and never cleared, so flag
        /// changes made later are not seen through it.
        /// </summary>
        private static InstalledPSO _latestVersion;


        /// <summary>
        /// Builds the installation list once, when Path is first used. The user variables must be
        /// synced from the machine level first, since every lookup below reads only the user level.
        /// The first pass matches names containing "calnovio_pso_sc_". The second pass, with the
        /// looser "calnovio_pso_sc", runs only if the first found nothing. A single root entry with
        /// no version is added only if neither pass matched. Failures are logged to ioLog.txt and
        /// never thrown.
        /// </summary>
        static Path()
        {
            try
            {
                // Created first so the list exists, possibly empty, even when a later step fails
                // and is only logged.
                PsoInstallations = new ArrayList();
                CopySystemEnvironmentVariables();
                // Starts at 0, so a key whose number parses to 0 never wins the comparison below;
                // such an entry is latest only by being the first one added.
                int maxVersion = 0;
                try
                {
                    bool foundInstallation = false;
                    foreach (DictionaryEntry item in UserVariables())
                    {
                        // Key matching ignores case. The number in the key, for example 120 from
                        // CALNOVIO_PSO_SC_120, selects the matching BANKS, HZD, TPP and ID
                        // variables.
                        if (item.Key.ToString().ToLower().Contains("calnovio_pso_sc_"))
                        {
                            foundInstallation = true;
                            // NumOnly takes the first run of digits in the key, for example 120
                            // from CALNOVIO_PSO_SC_120, or 0 when there are none.
                            var num = NumOnly(item.Key.ToString());
                            // Taken from the install path, not from the key, so the key number and
                            // the version string can differ.
                            var ver = GetVersionFromPath(item.Value.ToString());
                            // The root is two levels above the variable's value, for example
                            // D:\Tools\App\Inst gives D:\Tools. A value at a drive root makes
                            // GetParent return null, and the resulting exception ends the scan in
                            // the catch below, keeping the entries already added.
                            var pso = new InstalledPSO
                            {
                                PSORootDirectory =
                                    Directory.GetParent(Directory.GetParent(item.Value.ToString()).FullName).FullName,
                                SuperChemsLocation = item.Value.ToString(),
                                VersionNumber = ver,
                                Version = "SuperChems™ " + ver,
                                IsLatest = PsoInstallations.Count == 0
                            };
                            // WorkingDirectory is set before the BIPS choice below, whose fallback
                            // depends on it.
                            pso.WorkingDirectory = System.IO.Path.Combine(pso.SuperChemsLocation, "WSUPER");
                            // UserVariable returns null, not the constructor's empty string, when
                            // a variable is missing at both levels. The IsNullOrEmpty test below
                            // covers both cases.
                            pso.BanksPath =
                                UserVariable("CALNOVIO_PSO_BANKS_" + num.ToString());
                            pso.HzdPath =
                                UserVariable("CALNOVIO_PSO_BANKS_HZD_" + num.ToString());
                            pso.TppPath =
                                UserVariable("CALNOVIO_PSO_BANKS_TPP_" + num.ToString());
                            pso.IdPath =
                                UserVariable("CALNOVIO_PSO_BANKS_ID_" + num.ToString());
                            // The default 32-bit layout is under Bin; installs numbered above 82
                            // replace this with Bin32 further down.
                            pso.ExeFullPathx86 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin", "TEAL.EXE");
                            // Key 120 with a banks folder holding BIPS.DAT uses that file. Key
                            // 100, or a banks folder without the file, uses WSUPER\BIPS.DAT even
                            // if that file does not exist.
                            if ((num >= 110) && !string.IsNullOrEmpty(pso.BanksPath) && (File.Exists(System.IO.Path.Combine(pso.BanksPath, "BIPS.DAT"))))
                            {
                                pso.BipsPath = System.IO.Path.Combine(pso.BanksPath, "BIPS.DAT");
                            }
                            else
                            {
                                pso.BipsPath = System.IO.Path.Combine(pso.WorkingDirectory, "BIPS.DAT");
                            }
                            pso.ErunFullPathx86 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin", "ERUN.EXE");
                            pso.DefaultFile = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin", "INC", "DEFAULTS.COR");

                            // Tracks the highest key number kept. A new maximum clears IsLatest on
                            // every entry already added, so exactly one entry stays latest. An
                            // entry with a lower number that was added first keeps IsLatest only
                            // until a higher one arrives.
                            if ((num > maxVersion) && !VersionExists(pso))
                            {
                                maxVersion = num;
                                pso.IsLatest = true;
                                if (PsoInstallations.Count > 0)
                                {
                                    // Runs before this entry is added, so it resets only the
                                    // earlier entries, and this one keeps the flag set just above.
                                    ClearLatest();
                                }
                            }

                            // From 83 up, the split Bin64/Bin32 layout applies. The x86 paths move
                            // from Bin to Bin32 and the x64 paths are filled in. At 82 or below
                            // the x64 fields stay empty, while ExeFullPath and ErunFullPath stay
                            // null.
                            if (num > 82)
                            {
                                pso.SupportScType = true;
                                pso.SupportPlatform = true;
                                pso.ExeFullPath = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin", "TEAL.EXE");
                                pso.ErunFullPath = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin", "ERUN.EXE");
                                pso.ExeFullPathx64 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin64", "TEAL.EXE");
                                pso.ErunFullPathx64 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin64", "ERUN.EXE");
                                pso.DefaultFilex64 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin64", "INC", "DEFAULTS.COR");
                                pso.ExeFullPathx86 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin32", "TEAL.EXE");
                                pso.ErunFullPathx86 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin32", "ERUN.EXE");
                                pso.DefaultFilex86 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin32", "INC", "DEFAULTS.COR");
                            }

                            // Entries are de-duplicated on the version string parsed from the
                            // install path, so the first key seen for a version wins. A
                            // duplicate never raises the maximum, so it cannot clear the latest
                            // flag.
                            if (!VersionExists(pso))
                            {
                                PsoInstallations.Add(pso);
                            }
                        }
                    }

                    // Returning from inside the try skips the second pass and the root fallback.
                    if (foundInstallation)
                    {
                        return;
                    }

                    // Reached only when no key contains "calnovio_pso_sc_", so keys such as
                    // CALNOVIO_PSO_SC or CALNOVIO_PSO_SC120 qualify here. A key without digits
                    // gives number 0, so its banks are looked up under CALNOVIO_PSO_BANKS_0.
                    foreach (DictionaryEntry item in UserVariables())
                    {
                        if (item.Key.ToString().ToLower().Contains("calnovio_pso_sc"))
                        {
                            foundInstallation = true;
                            var num = NumOnly(item.Key.ToString());
                            var ve = GetVersionFromPath(item.Value.ToString());
                            var pso = new InstalledPSO
                            {
                                PSORootDirectory =
                                    Directory.GetParent(Directory.GetParent(item.Value.ToString()).FullName).FullName,
                                SuperChemsLocation = item.Value.ToString(),
                                VersionNumber = ve,
                                Version = "SuperChems™ " + ve,
                                IsLatest = PsoInstallations.Count == 0
                            };
                            pso.WorkingDirectory = System.IO.Path.Combine(pso.SuperChemsLocation, "WSUPER");
                            pso.BanksPath =
                                UserVariable("CALNOVIO_PSO_BANKS_" + num.ToString());
                            pso.HzdPath =
                                UserVariable("CALNOVIO_PSO_BANKS_HZD_" + num.ToString());
                            pso.TppPath =
                                UserVariable("CALNOVIO_PSO_BANKS_TPP_" + num.ToString());
                            pso.IdPath =
                                UserVariable("CALNOVIO_PSO_BANKS_ID_" + num.ToString());
                            pso.ExeFullPathx86 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin", "TEAL.EXE");
                            pso.ErunFullPathx86 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin", "ERUN.EXE");
                            // Unlike the first pass, BIPS always comes from WSUPER, and no
                            // default-file paths are set.
                            pso.BipsPath = System.IO.Path.Combine(pso.WorkingDirectory, "BIPS.DAT");

                            // Without a VersionExists check, every match is added. Two number-0
                            // keys give the first entry latest through Count == 0 and the second
                            // none, because 0 > 0 fails.
                            if (num > maxVersion)
                            {
                                maxVersion = num;
                                pso.IsLatest = true;
                                if (PsoInstallations.Count > 0)
                                {
                                    ClearLatest();
                                }
                            }

                            if (num > 82)
                            {
                                pso.SupportScType = true;
                                pso.SupportPlatform = true;
                                pso.ExeFullPath = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin", "TEAL.EXE");
                                pso.ErunFullPath = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin", "ERUN.EXE");
                                pso.ExeFullPathx64 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin64", "TEAL.EXE");
                                pso.ErunFullPathx64 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin64", "ERUN.EXE");
                                pso.ExeFullPathx86 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin32", "TEAL.EXE");
                                pso.ErunFullPathx86 = System.IO.Path.Combine(pso.SuperChemsLocation, "Bin32", "ERUN.EXE");
                            }

                            PsoInstallations.Add(pso);
                        }
                    }

                    if (foundInstallation)
                    {
                        return;
                    }

                    // The root is looked up in order: the machine variable, then the user or
                    // process variable, then two levels above the application's base directory.
                    var strPath = Environment.GetEnvironmentVariable("calnoVio_PSO", EnvironmentVariableTarget.Machine);
                    if (string.IsNullOrEmpty(strPath))
                    {
                        strPath = UserVariable("calnoVio_PSO");
                    }
                    if (string.IsNullOrEmpty(strPath))
                    {
                        strPath = Directory.GetParent(Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory)
                            .FullName).FullName;
                    }
                    // Neither pass added anything, so Count is 0 and this entry is latest. Its
                    // empty SuperChemsLocation makes SuperChemsDirectory fall back to Files\Temp.
                    var other = new InstalledPSO
                    {
                        PSORootDirectory = strPath,
                        SuperChemsLocation = "",
                        VersionNumber = "",
                        Version = "",
                        IsLatest = PsoInstallations.Count == 0
                    };

                    PSOInstallations.Add(other);
                }
                catch (Exception ex)
                {
                    // Logging here keeps the entries added before the failure and lets the type
                    // finish initializing.
                    Writelog(ex.Message + Environment.NewLine + ex.StackTrace);
                }
            }
            catch (Exception ex)
            {
                // Catches failures from creating the list and from the variable copy step, which
                // run outside the inner try.
                Writelog(ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        private static void Writelog(string message)
        {
            // Opens ioLog.txt in the application base directory for appending, so earlier messages
            // are kept. A failure while writing is swallowed.
            using (StreamWriter sw = new StreamWriter(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ioLog.txt"), true))
            {
                try
                {
                    sw.WriteLine(message);
                }
                catch
                {
                }
            }
        }

        private static bool VersionExists(InstalledPSO objPSO)
        {
            // Compares version strings exactly, so "12.0" and "12.00" count as different versions.
            return PsoInstallations.Cast<InstalledPSO>().FirstOrDefault(o => (o.VersionNumber == objPSO.VersionNumber)) !=
                   null;
        }

        private static string GetVersionFromPath(string installPath)
        {
            string ver = installPath;
            try
            {
                // Splits on runs of characters that are neither digits nor dots and keeps the
                // first piece that is not a lone dot or blank. D:\Apps\Tool 8.5\Core gives 8.5. If
                // no piece qualifies, First throws and the whole path is returned.
                ver =
                    Regex.Split(installPath, "[^0-9\\.]+").First(c => ((c != ".") && (c.Trim() != "")));
            }
            catch
            {

            }

            return ver;
        }

        public static string SuperChemsDirectory
        {
            get { 
                // Reads the cached latest entry.
                var d= LatestVersion().SuperChemsLocation;
                if (string.IsNullOrEmpty(d))
                {
                    // GetCallingAssembly is the assembly that invoked this getter, so Files\Temp
                    // sits beside that caller. The folder is not created here.
                    d = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), "Files", "Temp");
                }
                return d;
            }
        }

        public static string LicenseServer
        {
            // Null when the variable is unset at both levels. The copy step never replaces a
            // differing user value for this variable.
            get { return UserVariable("calnoVio_PSO_License_Server"); }
        }

        public static string GetFolder()
        {
            // Resolved beside the calling assembly. Creation failures are ignored, so the returned
            // folder may not exist.
            var dir = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), "Files");
            try
            {
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
            }
            catch
            {
            }
            return dir;
        }

        public static ArrayList PSOInstallations
        {
            get { return PsoInstallations; }
        }

        public static bool CopySystemVariables { get; set; }

        /// <summary>
        /// Returns null when no entry is flagged latest, and the next call searches again.
        /// Exceptions are shown in a message box rather than thrown.
        /// </summary>
        public static InstalledPSO LatestVersion()
        {
            try
            {
                if (_latestVersion != null)
                    return _latestVersion;
                
                _latestVersion = PsoInstallations.Cast<InstalledPSO>().FirstOrDefault(o => o.IsLatest);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }

            return _latestVersion;
        }
        public static InstalledPSO GetAVersion(string version)
        {
            // Exact match on VersionNumber, returning the first hit or null. The root fallback
            // entry has an empty version, so "" finds it.
            return PsoInstallations.Cast<InstalledPSO>().FirstOrDefault(p => p.VersionNumber == version);
        }
    

        /// <summary>
        /// One discovered installation. The constructor sets most strings to empty so unset paths
        /// compare as "". Platform, Type, PSORootDirectory, ExeFullPath and ErunFullPath start as
        /// null.
        /// </summary>
        [Serializable]
        public class InstalledPSO
        {
            public InstalledPSO()
            {
                Version = "";
                VersionNumber = "";
                SuperChemsLocation = "";
                IsLatest = false;
                ExeFullPathx86 = "";
                ExeFullPathx64 = "";
                ErunFullPathx86 = "";
                ErunFullPathx64 = "";
                HzdPath = "";
                BanksPath = "";
                TppPath = "";
                IdPath = "";
                BipsPath = "";
                SupportPlatform = false;
                SupportScType = false;
                WorkingDirectory = "";
                DefaultFilex86 = "";
                DefaultFile = "";
                DefaultFilex64 = "";
                x86Only = false;
                x64Only = false;
            }

            public string VersionNumber { get; set; }
            public string Platform { get; set; }
            public string Type { get; set; }
            public string Version { get; set; }
            public string SuperChemsLocation { get; set; }
            public string PSORootDirectory { get; set; }
            public bool IsLatest { get; set; }
            public string ExeFullPathx86 { get; set; }
            public string ErunFullPathx86 { get; set; }
            public string ExeFullPath { get; set; }
            public string ErunFullPath { get; set; }
            public string ExeFullPathx64 { get; set; }
            public string ErunFullPathx64 { get; set; }

            public string ErunFullPathAuto
            {
                get
                {
                    // Chooses by the bitness of the running process, not of the OS. A 64-bit
                    // process asking an install numbered 82 or below gets an empty string.
                    return Environment.Is64BitProcess ? ErunFullPathx64 : ErunFullPathx86;
                }
            }

            public string BinFullPathAuto
            {
                get
                {
                    // Built from the static SuperChemsDirectory, that is the latest installation
                    // or Files\Temp, whichever instance is asked.
                    return Environment.Is64BitProcess ? System.IO.Path.Combine(SuperChemsDirectory, "Bin64") : System.IO.Path.Combine(SuperChemsDirectory, "Bin32");
                }
            }

            public string ExeFullPathAuto
            {
                get
                {
                    return Environment.Is64BitProcess ? ExeFullPathx64 : ExeFullPathx86;
                }
            }

            public string BanksPath { get; set; }
            public string HzdPath { get; set; }
            public string TppPath { get; set; }
            public string IdPath { get; set; }
            public bool SupportScType { get; set; }
            public bool SupportPlatform { get; set; }
            public string WorkingDirectory { get; set; }
            public string BipsPath { get; set; }
            public string DefaultFile { get; set; }
            public string DefaultFilex86 { get; set; }
            public string DefaultFilex64 { get; set; }
            public bool x86Only { get; set; }
            public bool x64Only { get; set; }
        }

        /// <summary>
        /// The user-level variables; where the platform keeps none (Mono), the process environment.
        /// </summary>
        private static IDictionary UserVariables()
        {
            var vars = Environment.GetEnvironmentVariables(EnvironmentVariableTarget.User);
            return vars.Count > 0 ? vars : Environment.GetEnvironmentVariables();
        }

        private static string UserVariable(string name)
        {
            // Falls back to the process variable only when the user level returns null; an empty
            // user value is returned as is.
            return Environment.GetEnvironmentVariable(name, EnvironmentVariableTarget.User) ?? Environment.GetEnvironmentVariable(name);
        }

        /// <summary>
        /// Mirrors every machine-level variable whose name contains "calnovio_pso" into the user
        /// level, because the static constructor reads only user-level variables. A user value that
        /// is missing or empty is always written. A user value that differs from the machine value,
        /// ignoring case, is also overwritten, except for the license server variable, which keeps
        /// its user value.
        /// </summary>
        private static void CopySystemEnvironmentVariables()
        {
            // Set when at least one variable was written, so the final refresh run happens only
            // then.
            var refresh = false;
            foreach (DictionaryEntry item in Environment.GetEnvironmentVariables(EnvironmentVariableTarget.Machine))
            {
                if (item.Key.ToString().ToLower().Contains("calnovio_pso"))
                {
                    var uData = Environment.GetEnvironmentVariable(item.Key.ToString(), EnvironmentVariableTarget.User);
                    if (string.IsNullOrEmpty(uData) || (!string.Equals(uData, item.Value.ToString(), StringComparison.OrdinalIgnoreCase) && !(item.Key.ToString().ToLower() == "calnovio_pso_license_server")))
                    {
                        refresh = true;
                        // The value is quoted so that spaces and quotes reach the helper as one
                        // argument. A null value becomes "".
                        var arguments = new[] { item.Key.ToString(), QuoteArgument(item.Value?.ToString()) };
                        try
                        {
                            // The helper is written from the embedded resource only when absent. A
                            // failed write is ignored, and the File.Exists check below then skips
                            // the run.
                            if (!File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CreateVariable.exe")))
                            {
                                File.WriteAllBytes(
                                System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CreateVariable.exe"),
                                Resources.CreateVariable);
                            }
                        }
                        catch
                        {
                        }
                        var proc = new Process
                        {
                            StartInfo = new ProcessStartInfo
                            {
                                FileName =
                                    System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                                        "CreateVariable.exe"),
                                Arguments = string.Join(" ", arguments)
                            }
                        };
                        if (File.Exists(proc.StartInfo.FileName))
                        {
                            // Waiting makes each write finish before the next variable is handled.
                            proc.Start(); 
                            proc.WaitForExit();
                        }

                    }
                }
            }

            if (refresh)
            {
                // One extra run with the single argument refresh, after all variables have been
                // written.
                var arguments = new[] { "refresh" };
                try
                {
                    if (!File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CreateVariable.exe")))
                    {
                        File.WriteAllBytes(
                        System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CreateVariable.exe"),
                        Resources.CreateVariable);
                    }
                }
                catch
                {
                }
                var proc = new Process
                {
                    StartInfo = new ProcessStartInfo
                    {
                        FileName =
                            System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                                "CreateVariable.exe"),
                        Arguments = string.Join(" ", arguments)

                    }
                };
                if (File.Exists(proc.StartInfo.FileName))
                {
                    proc.Start();
                    proc.WaitForExit();
                }
            }


            // The helper is removed at the end whether or not it ran. A failed delete is ignored
            // and leaves the file for the next existence check.
            if (File.Exists(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CreateVariable.exe")))
            {
                try
                {
                    File.Delete(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CreateVariable.exe"));
                }
                catch
                {
                }
            }

        }

        private static string QuoteArgument(string value)
        {
            // Backslashes before a quote are doubled and the quote is escaped. Trailing
            // backslashes are then doubled so they cannot escape the closing quote. The value x\"y
            // becomes "x\\\"y", and C:\dir\ becomes "C:\dir\\".
            var escaped = Regex.Replace(value ?? "", @"(\\*)""", @"$1$1\""");
            escaped = Regex.Replace(escaped, @"(\\+)$", "$1$1");
            return "\"" + escaped + "\"";
        }

        private static void ClearLatest()
        {
            // Resets every entry; the caller sets the new latest one afterwards.
            foreach (var aPso in PsoInstallations)
            {
                var objPSO = (InstalledPSO)aPso;
                objPSO.IsLatest = false;
            }
        }

        private static int NumOnly(string str)
        {
            int retVal = 0;
            try
            {
                // An empty match or a number too large for int makes Parse throw, leaving 0.
                retVal = int.Parse(Regex.Match(str, @"\d+").Value);
            }
            catch
            {
            }

            return retVal;
        }
    }
}
