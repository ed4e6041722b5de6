/*
 * Reads the command line of a Windows Forms reporting program, loads settings from job files that
 * another process writes, and then opens the main window. One argument names a control file of
 * paths and titles. Two arguments pair an option with a job file: -ga for analytics, or one of the
 * -iox options, which load lists of project files and bank paths. Four arguments with -XPS convert
 * a document and return without any UI. Parsing leaves its results in static fields of
 * Helpers.Global and Helper, and the main form is created only after parsing ends. Several
 * branches delete their job files once read, and most failures are logged or shown before startup
 * carries on to the UI.
 */
using ioLayout;
using PdfSharp.Xps;
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using WinFormReport.Helpers;

namespace WinFormReport
{
    /// <summary>
    /// Entry point only; its single method parses the arguments and decides which main form runs
    /// and whether a splash screen is shown.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// STAThread is required because Windows Forms runs its message loop on this thread. Every
        /// return statement in Main yields 0, so callers cannot tell success from failure by the
        /// exit code.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The three compound-count settings start as "0" so they have a value whenever the
            // control file is missing or too short to supply them.
            global::Helpers.Global.strSelNumCompounds = "0";
            global::Helpers.Global.strSelNumCompoundsMugf = "0";
            global::Helpers.Global.strSelNumCompoundsM2p = "0";

            global::Helpers.Global.PSDiagramName = "Process Safety Flow Diagram";
            global::Helpers.Global.PSDiagramNameOnly = "Process Safety Flow Diagram";
            global::Helpers.Global.PSIsLandscape = false;
            global::Helpers.Global.PSOnlyIsLandscape = false;

            global::Helpers.Global.PFDDiagramName = "Process Safety Flow Diagram";
            global::Helpers.Global.PFDDiagramNameOnly = "Process Safety Flow Diagram";
            global::Helpers.Global.PFDIsLandscape = false;
            global::Helpers.Global.PFDOnlyIsLandscape = false;
            try
            {
                // One-argument mode. The control file must have at least five lines: input path,
                // output folder, two bank paths and title. With fewer lines GetValue throws, and
                // the outer catch logs the message.
                if (args.Length == 1)
                {
                    System.Threading.Thread.Sleep(1000);
                    string loadFile = args.GetValue(0).ToString();

                    // Logs the control file path before it is read, so a later read failure can be
                    // matched to the file that caused it.
                    global::Helpers.Global.writeLog(loadFile, false, null);

                    // A missing file makes ReadAllLines throw here, so the exception goes to the
                    // outer catch.
                    var loadData = File.ReadAllLines(loadFile);

                    if (loadData.Length == 0 || File.Exists(loadFile) == false)
                    {
                        Application.Exit();
                    }
                    // The control file is deleted right after reading, so from here on its data
                    // exists only in the globals.
                    Global.SafeDelete(loadFile);

                    // The file name is split off the full input path and stored separately, e.g. a
                    // path ending in report.cor gives inputFile "report.cor".
                    Helpers.Global.inputFileFullPath = loadData.GetValue(0).ToString();
                    Helpers.Global.inputFile = Path.GetFileName(Helpers.Global.inputFileFullPath);
                    Helpers.Global.outputDir = loadData.GetValue(1).ToString();
                    Helpers.Global.iBankPath = loadData.GetValue(2).ToString();
                    Helpers.Global.tBankPath = loadData.GetValue(3).ToString();
                    Helpers.Global.title = loadData.GetValue(4).ToString();
                    // The optional lines are read only when present. For example, an 8-line file
                    // sets PDFFile and both process-safety names, while the flow diagram names
                    // keep their defaults.
                    if (loadData.Length > 5) Helpers.Global.PDFFile = loadData.GetValue(5).ToString();
                    if (loadData.Length > 6) global::Helpers.Global.PSDiagramName = loadData.GetValue(6).ToString();
                    if (loadData.Length > 7) global::Helpers.Global.PSDiagramNameOnly = loadData.GetValue(7).ToString();
                    if (loadData.Length > 8) global::Helpers.Global.PFDDiagramName = loadData.GetValue(8).ToString();
                    if (loadData.Length > 9) global::Helpers.Global.PFDDiagramNameOnly = loadData.GetValue(9).ToString();
                    if (loadData.Length > 10) global::Helpers.Global.FaultDiagramName = loadData.GetValue(10).ToString();
                    if (loadData.Length > 11) global::Helpers.Global.FaultDiagramNameOnly = loadData.GetValue(10).ToString();
                    if (loadData.Length > 11) global::Helpers.Global.strSelNumCompounds = loadData.GetValue(11).ToString();
                    if (loadData.Length > 12) global::Helpers.Global.strSelNumCompoundsMugf = loadData.GetValue(12).ToString();
                    if (loadData.Length > 13) global::Helpers.Global.strSelNumCompoundsM2p = loadData.GetValue(13).ToString();

                    // The graph config sits beside the control file with the same base name, e.g.
                    // a control file job.txt gives job.config in the same folder.
                    Helpers.Global.graphconfigFile = Path.Combine(Path.GetDirectoryName(loadFile), Path.GetFileNameWithoutExtension(loadFile) + ".config");

                    // Service mode makes the startup code further down skip the splash screen.
                    Helpers.Global.isService = true;
                    Helpers.Global.isService = true;
                }
                else if (args.Length == 2)
                {
                    // Two-argument mode: the first argument selects the action and the second is
                    // the path of its job file.
                    var option = args.GetValue(0).ToString();
                    var path = args.GetValue(1).ToString();
                    if (option == "-v")
                    {
                        // -v only records the path to open. No other global changes in this
                        // branch.
                        Helpers.Global.inputFileFullPath = path;
                    }
                    //to generate analytics
                    else if (option == "-ga")
                    {
                        try
                        {
                            // Each analytics run copies its project files into a new GUID-named
                            // subfolder of the working folder, so copies from separate runs cannot
                            // collide.
                            string folderPath = calnoVio.Base.Path.GetFolder();
                            string corfolder = Path.Combine(folderPath, Guid.NewGuid().ToString());
                            if (!Directory.Exists(corfolder)) Directory.CreateDirectory(corfolder);

                            // Both lists are replaced with empty ones before filling, so entries
                            // from an earlier run in the same process cannot remain.
                            Helper.selectedDLColumns = new ArrayList();
                            Helper.analyticsCorFiles = new ArrayList();

                            Helpers.Global.GenerateAnalytics = true;
                            string analyticsFile = path;
                            // The sibling list files share the job file's base name. ReplaceString
                            // ignores case, so a job file named x.ANALYSE gives x.cors and x.cols.
                            string corListPath = global::Helpers.Global.ReplaceString(path, ".analyse", ".cors", StringComparison.OrdinalIgnoreCase);
                            string columnsListPath = global::Helpers.Global.ReplaceString(path, ".analyse", ".cols", StringComparison.OrdinalIgnoreCase);

                            // An external process creates this file to cancel the run. For a job
                            // file x.analyse it is x.cancel, checked once per project line in the
                            // loop below.
                            Helpers.Global.analyticsCancelFile = path.Replace(".analyse", ".cancel");

                            Helpers.Global.inputFileFullPath = path;

                            var analyticsData = File.ReadAllLines(analyticsFile);
                            // The job file's first line names the output workbook, which is
                            // written to the working folder with a .xlsx extension.
                            Helpers.Global.analyticsOutputFile = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), analyticsData.GetValue(0)?.ToString() + ".xlsx");
                            if (string.IsNullOrEmpty(Helpers.Global.analyticsOutputFile)) { Helpers.Global.analyticsOutputFile = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), Guid.NewGuid().ToString() + ".xlsx"); }
                            Helpers.Global.ioXpressAnalyticsFolderID = Helpers.Global.NumOnly(analyticsData.GetValue(1).ToString());
                            Helpers.Global.ioXpressAnalyticsTitle = analyticsData.GetValue(0).ToString();
                            if (string.IsNullOrEmpty(Helpers.Global.ioXpressAnalyticsTitle)) { Helpers.Global.ioXpressAnalyticsTitle = Guid.NewGuid().ToString(); }
                            Helpers.Global.ioXpressUsername = analyticsData.GetValue(2).ToString();
                            Helpers.Global.ioXpressPassword = analyticsData.GetValue(3).ToString();
                            Helpers.Global.ioXpressURL = analyticsData.GetValue(4).ToString();
                            Helpers.Global.ioXpressNotify = analyticsData.GetValue(5).ToString().ToLower() == "true";
                            Helpers.Global.iBankPath = analyticsData.GetValue(6).ToString();
                            Helpers.Global.tBankPath = analyticsData.GetValue(7).ToString();
                            // The progress log sits beside the output workbook with a .log
                            // extension. Any earlier log is deleted first, so the log holds only
                            // this run.
                            string analyticsLogFile = global::Helpers.Global.ReplaceString(Helpers.Global.analyticsOutputFile, ".xlsx", ".log", StringComparison.OrdinalIgnoreCase);

                            Helpers.Global.SafeDelete(analyticsLogFile);
                            // The .done marker is looked for in the input file's folder under the
                            // output file's name, e.g. input jobs\a.analyse with output
                            // Report.xlsx deletes jobs\Report.done.
                            Helpers.Global.SafeDelete(Path.Combine(Path.GetDirectoryName(Helpers.Global.inputFileFullPath), Path.GetFileName(Helpers.Global.analyticsOutputFile)).Replace(".xlsx", ".done"));

                            //Reading list of cor files & create cor files
                            int j = 1;
                            // The project list is optional. Without it no project files are added
                            // and the run continues with columns only.
                            if (File.Exists(corListPath))
                            {
                                analyticsData = File.ReadAllLines(corListPath);

                                try
                                {
                                    using (StreamWriter sw = new StreamWriter(analyticsLogFile, true))
                                    {
                                        try
                                        {
                                            // The count written here is the number of lines,
                                            // including blank ones that the loop below skips.
                                            sw.WriteLine(string.Format("{0} project files ", analyticsData.Length));
                                        }
                                        catch { }
                                    }
                                }
                                catch { }

                                System.Text.StringBuilder sbLogRecords = new System.Text.StringBuilder();
                                foreach (string pathpair in analyticsData)
                                {
                                    if (pathpair != "")
                                    {
                                        // Progress is logged whenever the whole percent is a
                                        // multiple of 5. With 40 lines, j = 2 gives 5% and is
                                        // logged, while j = 3 gives 7.5%, whose integer 7 is
                                        // skipped. sbLogRecords keeps each logged text, so the
                                        // same percentage is never written twice.
                                        double prc = ((double)j / (double)analyticsData.Length) * 100.0;
                                        try { if (((int)prc) % 5 == 0) { string tmpLogStr = string.Format("Retrieving data... ({0}% completed)", Math.Round(prc)); using (StreamWriter sw = new StreamWriter(analyticsLogFile, true)) { try { if (!sbLogRecords.ToString().Contains(tmpLogStr.ToLower())) { sw.WriteLine(tmpLogStr); sbLogRecords.AppendLine(tmpLogStr.ToLower()); } } catch { } } } } catch { }

                                        // j is raised after the progress step, so the first
                                        // non-blank line reports 1 out of the line count.
                                        ++j;
                                        //Check for cancellation
                                        string cancelfile = Helpers.Global.analyticsCancelFile;
                                        // An external process asks for cancellation by creating
                                        // the cancel file. Its cor copies made so far are deleted,
                                        // and Main then returns so processing stops.
                                        if (File.Exists(cancelfile))
                                        {
                                            try
                                            {
                                                Helpers.Global.SafeDelete(cancelfile);

                                                //if cancel file delete all cor files created up to now
                                                foreach (object fl in Helper.analyticsCorFiles)
                                                {
                                                    // Each entry added so far is a CorFile, so the cast
                                                    // holds for all of them. Only the copies are
                                                    // deleted; the source files stay.
                                                    Helpers.Global.SafeDelete(((calnoVio.ReportCommon.CorFile)fl).FullFilePath);
                                                }

                                                //close application
                                                Application.Exit();
                                            }
                                            catch { }
                                            return 0;
                                        }

                                        // Each project line holds fields separated by '*': source
                                        // path, description, and an optional encrypted flag. A
                                        // line with fewer than two fields throws here and ends the
                                        // whole branch through its catch.
                                        var sdata = pathpair.Split('*');
                                        string newCorFile = Path.Combine(corfolder, sdata[1] + ".cor");

                                        // Name clashes in the run folder get a counter suffix,
                                        // e.g. if plant.cor exists the copy becomes plant-1.cor,
                                        // then plant-2.cor, and so on.
                                        if (File.Exists(newCorFile))
                                        {
                                            int l = 1;
                                            while (File.Exists(newCorFile))
                                            {
                                                newCorFile = Path.Combine(corfolder, sdata[1] + "-" + l + ".cor");
                                                l++;
                                            }
                                        }

                                        // The source is copied, never moved. The overwrite flag
                                        // has no effect because the loop above has already picked
                                        // a free name.
                                        File.Copy(sdata[0].ToString(), newCorFile, true);

                                        //Decrypt cor files if any
                                        bool encrypted = false;
                                        if (sdata.Length > 2)
                                        {
                                            encrypted = sdata[2].ToString().ToLower() == "true";
                                            if (encrypted)
                                            {
                                                // When DecryptFile returns false, the entry is
                                                // recorded under the description's -dec.cor name
                                                // instead of the copied file's name.
                                                if (!Helpers.Global.DecryptFile(newCorFile))
                                                {
                                                    newCorFile = Path.Combine(corfolder, sdata[1] + "-dec.cor");
                                                }
                                            }
                                        }
                                        // The CorFile record keeps the final path, the description
                                        // and the encrypted flag. The cancel branch above deletes
                                        // these same paths.
                                        calnoVio.ReportCommon.CorFile cfb = new calnoVio.ReportCommon.CorFile();
                                        cfb.FullFilePath = newCorFile;
                                        cfb.Description = sdata[1];
                                        cfb.Encrypted = encrypted;
                                        Helper.analyticsCorFiles.Add(cfb);
                                    }
                                }

                                // The project list is deleted only after every line has been
                                // handled. A cancellation returns before this, so the list stays
                                // on disk.
                                Helpers.Global.SafeDelete(corListPath);
                            }

                            //Reading list of columns
                            if (File.Exists(columnsListPath))
                            {
                                // j2 numbers only the columns that carry filter fields, starting
                                // at 0. Other columns keep the default Sort.
                                int j2 = 0;
                                analyticsData = File.ReadAllLines(columnsListPath);
                                foreach (string coldesc in analyticsData)
                                {
                                    if (coldesc != "")
                                    {
                                        // Column lines hold fields separated by '^': title,
                                        // format, style index, width, underlying field and short
                                        // name. A line with fewer than six fields, or a
                                        // non-numeric style or width, throws and ends the branch
                                        // through its catch.
                                        string[] cdes = coldesc.Split('^');
                                        calnoVio.ReportCommon.ReportArgs.DiscussionListColumn dlc = new calnoVio.ReportCommon.ReportArgs.DiscussionListColumn();
                                        dlc.Title = cdes[0];
                                        dlc.Format = cdes[1];
                                        dlc.StyleIndex = Convert.ToInt32(cdes[2]);
                                        dlc.ColumnWidth = Convert.ToInt32(cdes[3]);
                                        dlc.UnderlyingField = cdes[4];
                                        dlc.ShortName = cdes[5];
                                        dlc.TitleWithUnit = cdes[0];
                                        // The filter fields are read only when there are at least
                                        // nine fields. A line with seven or eight fields is
                                        // treated as unfiltered.
                                        if (cdes.Length > 8)
                                        {
                                            dlc.isFiltered = cdes[6].ToLower() == "true";
                                            dlc.FilterType = Helpers.Global.GetFilterTypeFromString(cdes[7]);
                                            dlc.FilterValue = cdes[8];
                                            dlc.Sort = j2++;
                                        }
                                        Helper.selectedDLColumns.Add(dlc);
                                    }
                                }

                                Helpers.Global.SafeDelete(columnsListPath);
                            }

                            // The job file is deleted last, so any exception earlier in the branch
                            // leaves it in place.
                            Helpers.Global.SafeDelete(analyticsFile);
                        }
                        catch (Exception e1)
                        {
                            // Analytics errors are logged and startup continues to the main form.
                            global::Helpers.Global.writeLog(e1.Message, false, null);
                        }
                    }
                    else if (option == "-iox")
                    {
                        try
                        {
                            string analyticsFile = path;
                            // The -iox job file has a sibling .cors list with the same base name,
                            // found regardless of letter case.
                            string corListPath = global::Helpers.Global.ReplaceString(path, ".ioxpress", ".cors", StringComparison.OrdinalIgnoreCase);

                            // These two flags mark the run as non-interactive, so the later
                            // startup code shows no splash screen.
                            Helpers.Global.MakeioXpressReady = true;
                            Helpers.Global.isService = true;

                            Helpers.Global.inputFileFullPath = path;

                            var analyticsData = File.ReadAllLines(analyticsFile);
                            Helpers.Global.analyticsOutputFile = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), analyticsData.GetValue(0)?.ToString() + ".ioxpress");
                            Helpers.Global.ioXpressUsername = analyticsData.GetValue(2).ToString();
                            Helpers.Global.ioXpressPassword = analyticsData.GetValue(3).ToString();
                            Helpers.Global.ioXpressURL = analyticsData.GetValue(4).ToString();
                            Helpers.Global.ioXpressNotify = analyticsData.GetValue(5).ToString().ToLower() == "true";
                            Helpers.Global.iBankPath = analyticsData.GetValue(6).ToString();
                            Helpers.Global.tBankPath = analyticsData.GetValue(7).ToString();

                            //copy id and tpp
                            string newIdFile = Guid.NewGuid().ToString();
                            if (File.Exists(Helpers.Global.iBankPath))
                            {
                                File.Copy(Helpers.Global.iBankPath, System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), newIdFile + ".ID"), true);
                                Helpers.Global.iBankPath = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), newIdFile + ".ID");
                            }
                            if (File.Exists(Helpers.Global.tBankPath))
                            {
                                File.Copy(Helpers.Global.tBankPath, System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), newIdFile + ".TPP"), true);
                                Helpers.Global.tBankPath = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), newIdFile + ".TPP");
                            }

                            string analyticsLogFile = global::Helpers.Global.ReplaceString(Helpers.Global.analyticsOutputFile, ".ioxpress", ".log", StringComparison.OrdinalIgnoreCase);
                            Helpers.Global.SafeDelete(analyticsLogFile);

                            // The audit file sits in the program's startup folder and is cleared
                            // at the start of each run. Opening the writer below creates it again.
                            string auditPath = Path.Combine(Application.StartupPath, "audit.txt");
                            Global.SafeDelete(auditPath);

                            //Reading list of cor files & create cor files
                            if (File.Exists(corListPath))
                            {
                                // These three lists grow together, one item per non-blank line, so
                                // the same index in each describes the same project.
                                Helpers.Global.arrFiles = new ArrayList();
                                Helpers.Global.arrProjectNames = new ArrayList();
                                Helpers.Global.arrProjectIds = new ArrayList();

                                analyticsData = File.ReadAllLines(corListPath);
                                // Before the loop, the file named by the first '^'-separated field
                                // of the list's first line is deleted.
                                Helpers.Global.SafeDelete(analyticsData.GetValue(0).ToString().Split('^')[0]);

                                int j = 0;
                                using (StreamWriter sw = new StreamWriter(auditPath, true))
                                {
                                    foreach (string pathpair in analyticsData)
                                    {
                                        if (pathpair != "")
                                        {
                                            // Fields separated by '*': path, name, id, and an
                                            // optional encrypted flag in the fourth field.
                                            var sdata = pathpair.Split('*');


                                            // Clashing names in the working folder get a counter
                                            // suffix, e.g. a source a.cor gives a-1.cor when a.cor
                                            // already exists there.
                                            string newCorFile = Path.Combine(calnoVio.Base.Path.GetFolder(), Path.GetFileName(sdata[0]));
                                            if (File.Exists(newCorFile))
                                            {
                                                int l = 1;
                                                while (File.Exists(newCorFile))
                                                {
                                                    newCorFile = Path.Combine(calnoVio.Base.Path.GetFolder(), Path.GetFileNameWithoutExtension(sdata[0]) + "-" + l + ".cor");
                                                    l++;
                                                }
                                            }

                                            // The first entry keeps its original path. Every later
                                            // entry is copied into the working folder, and
                                            // decrypted when its fourth field reads "true".
                                            if (j != 0)
                                            {
                                                File.Copy(sdata[0].ToString(), newCorFile, true);
                                                //Decrypt cor files if any
                                                if (sdata.Length > 3 && sdata[3].ToString().ToLower() == "true")
                                                {
                                                    if (!Helpers.Global.DecryptFile(newCorFile))
                                                    {
                                                        newCorFile = Path.Combine(calnoVio.Base.Path.GetFolder(), sdata[1] + "-dec.cor");
                                                    }
                                                }
                                                Helpers.Global.arrFiles.Add(newCorFile);

                                            }
                                            else
                                            {
                                                Helpers.Global.arrFiles.Add(sdata[0]);
                                            }


                                            // When the name or id field is missing, the path is
                                            // used in its place, so the three lists stay the same
                                            // length.
                                            Helpers.Global.arrProjectNames.Add(sdata.Length > 1 ? sdata[1] : sdata[0]);
                                            Helpers.Global.arrProjectIds.Add(sdata.Length > 2 ? sdata[2] : sdata[0]);
                                            j++;
                                        }
                                    }
                                }
                            }
                            // The job file is deleted after the list is read. If an exception
                            // occurs earlier it stays in place and the message is shown to the
                            // user.
                            Helpers.Global.SafeDelete(path);
                        }
                        catch (Exception ex)
                        {
                            Messenger.Error(ex.Message);
                        }
                    }
                    else if (option == "-ioxonefile")
                    {
                        try
                        {
                            string analyticsFile = path;
                            // Single-file mode reads the same .cors sibling. In this mode every
                            // path is used where it stands and nothing is copied.
                            string corListPath = global::Helpers.Global.ReplaceString(path, ".ioxpress", ".cors", StringComparison.OrdinalIgnoreCase);

                            Helpers.Global.MakeioXpressReady = true;
                            Helpers.Global.isService = true;

                            Helpers.Global.inputFileFullPath = path;

                            var analyticsData = File.ReadAllLines(analyticsFile);


                            // The job's first line is a project file name. Its ".cor" text is
                            // removed and ".ioxpress" added, e.g. plant.cor gives plant.ioxpress
                            // in the working folder.
                            Helpers.Global.analyticsOutputFile = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), analyticsData.GetValue(0).ToString().Replace(".cor", "") + ".ioxpress");
                            Helpers.Global.LogFile = analyticsData.GetValue(1).ToString();
                            Helpers.Global.iBankPath = analyticsData.GetValue(2).ToString();
                            Helpers.Global.tBankPath = analyticsData.GetValue(3).ToString();

                            //copy id and tpp
                            string newIdFile = Guid.NewGuid().ToString();
                            if (File.Exists(Helpers.Global.iBankPath))
                            {
                                File.Copy(Helpers.Global.iBankPath, System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), newIdFile + ".ID"), true);
                                Helpers.Global.iBankPath = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), newIdFile + ".ID");
                            }
                            if (File.Exists(Helpers.Global.tBankPath))
                            {
                                File.Copy(Helpers.Global.tBankPath, System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), newIdFile + ".TPP"), true);
                                Helpers.Global.tBankPath = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), newIdFile + ".TPP");
                            }

                            string analyticsLogFile = global::Helpers.Global.ReplaceString(Helpers.Global.analyticsOutputFile, ".ioxpress", ".log", StringComparison.OrdinalIgnoreCase);
                            Helpers.Global.SafeDelete(analyticsLogFile);
                            string auditPath = Path.Combine(Application.StartupPath, "audit.txt");
                            Global.SafeDelete(auditPath);

                            //Reading list of cor files & create cor files
                            if (File.Exists(corListPath))
                            {
                                Helpers.Global.arrFiles = new ArrayList();
                                Helpers.Global.arrProjectNames = new ArrayList();
                                Helpers.Global.arrProjectIds = new ArrayList();

                                analyticsData = File.ReadAllLines(corListPath);
                                // As in -iox, the file named by the first line's leading '^' field
                                // is deleted before the loop.
                                Helpers.Global.SafeDelete(analyticsData.GetValue(0).ToString().Split('^')[0]);

                                int j = 0;
                                using (StreamWriter sw = new StreamWriter(auditPath, true))
                                {
                                    // Every non-blank line adds its path unchanged. Name and id
                                    // fall back to the path when their fields are missing.
                                    foreach (string pathpair in analyticsData)
                                    {
                                        if (pathpair != "")
                                        {
                                            var sdata = pathpair.Split('*');
                                            if (j == 0)
                                            {
                                                Helpers.Global.arrFiles.Add(sdata[0]);
                                            }
                                            else
                                            {
                                                string cfilepath = sdata[0];
                                                Helpers.Global.arrFiles.Add(cfilepath);
                                            }

                                            Helpers.Global.arrProjectNames.Add(sdata.Length > 1 ? sdata[1] : sdata[0]);
                                            Helpers.Global.arrProjectIds.Add(sdata.Length > 2 ? sdata[2] : sdata[0]);
                                            j++;
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Errors go to a fixed text file. Failure to write it is ignored, so
                            // the error is lost and startup continues.
                            string tmplogPath = "C:\\Program Files (x86)\\calnovio\\ioreport\\tmp.txt";
                            try { using (StreamWriter sw = new StreamWriter(tmplogPath, true)) { try { sw.WriteLine(ex.Message); } catch { } } } catch { }
                        }
                    }
                    else if (option == "-ioxcheckonefile")
                    {
                        try
                        {
                            // Same parsing as the single-file mode above, except that this mode
                            // also deletes the job file once the list is read.
                            string analyticsFile = path;
                            string corListPath = global::Helpers.Global.ReplaceString(path, ".ioxpress", ".cors", StringComparison.OrdinalIgnoreCase);

                            Helpers.Global.MakeioXpressReady = true;
                            Helpers.Global.isService = true;

                            Helpers.Global.inputFileFullPath = path;

                            var analyticsData = File.ReadAllLines(analyticsFile);


                            Helpers.Global.analyticsOutputFile = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), analyticsData.GetValue(0).ToString().Replace(".cor", "") + ".ioxpress");
                            Helpers.Global.LogFile = analyticsData.GetValue(1).ToString();
                            Helpers.Global.iBankPath = analyticsData.GetValue(2).ToString();
                            Helpers.Global.tBankPath = analyticsData.GetValue(3).ToString();

                            //copy id and tpp
                            string newIdFile = Guid.NewGuid().ToString();
                            if (File.Exists(Helpers.Global.iBankPath))
                            {
                                File.Copy(Helpers.Global.iBankPath, System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), newIdFile + ".ID"), true);
                                Helpers.Global.iBankPath = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), newIdFile + ".ID");
                            }
                            if (File.Exists(Helpers.Global.tBankPath))
                            {
                                // The inner Combine already returns a rooted path, and
                                // Path.Combine returns a rooted second argument unchanged, so the
                                // copy lands at the same path the next line stores.
                                File.Copy(Helpers.Global.tBankPath, System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), newIdFile + ".TPP")), true);
                                Helpers.Global.tBankPath = System.IO.Path.Combine(calnoVio.Base.Path.GetFolder(), newIdFile + ".TPP");
                            }

                            string analyticsLogFile = global::Helpers.Global.ReplaceString(Helpers.Global.analyticsOutputFile, ".ioxpress", ".log", StringComparison.OrdinalIgnoreCase);
                            Helpers.Global.SafeDelete(analyticsLogFile);
                            string auditPath = Path.Combine(Application.StartupPath, "audit.txt");
                            Global.SafeDelete(auditPath);

                            //Reading list of cor files & create cor files
                            if (File.Exists(corListPath))
                            {
                                Helpers.Global.arrFiles = new ArrayList();
                                Helpers.Global.arrProjectNames = new ArrayList();
                                Helpers.Global.arrProjectIds = new ArrayList();

                                analyticsData = File.ReadAllLines(corListPath);
                                Helpers.Global.SafeDelete(analyticsData.GetValue(0).ToString().Split('^')[0]);

                                int j = 0;
                                using (StreamWriter sw = new StreamWriter(auditPath, true))
                                {
                                    foreach (string pathpair in analyticsData)
                                    {
                                        if (pathpair != "")
                                        {
                                            var sdata = pathpair.Split('*');
                                            if (j == 0)
                                            {
                                                Helpers.Global.arrFiles.Add(sdata[0]);
                                            }
                                            else
                                            {
                                                string cfilepath = sdata[0];
                                                Helpers.Global.arrFiles.Add(cfilepath);
                                            }

                                            Helpers.Global.arrProjectNames.Add(sdata.Length > 1 ? sdata[1] : sdata[0]);
                                            Helpers.Global.arrProjectIds.Add(sdata.Length > 2 ? sdata[2] : sdata[0]);
                                            j++;
                                        }
                                    }
                                }
                            }
                            // The job file is deleted only when no exception occurred before this
                            // point.
                            Helpers.Global.SafeDelete(analyticsFile);
                        }
                        catch (Exception ex)
                        {
                            string tmplogPath = "C:\\Program Files (x86)\\calnovio\\ioreport\\tmp.txt";
                            try { using (StreamWriter sw = new StreamWriter(tmplogPath, true)) { try { sw.WriteLine(ex.Message); } catch { } } } catch { }
                        }
                    }
                }
                else if (args.Length == 4)
                {
                    // Four-argument mode: option, input path, output path and a number. The input
                    // path is recorded for any option.
                    string option = args.GetValue(0).ToString();
                    Helpers.Global.inputFileFullPath = args.GetValue(1).ToString();
                    if (option == "-XPS")
                    {
                        // -XPS converts args[1] to args[2] with args[3] as an integer and exits
                        // without opening any window. A non-numeric args[3] throws, the outer
                        // catch logs it, and the UI starts.
                        XpsConverter.Convert(args[1], args[2], Convert.ToInt32(args[3]));
                        return 0;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in argument parsing is logged. Startup then carries on to the skin
                // setup and the main form.
                global::Helpers.Global.writeLog(ex.Message, false, null);
                Application.Exit();
            }

            // Skins are registered and form skinning enabled before any form is created, so the
            // first window already uses them.
            DevExpress.UserSkins.BonusSkins.Register();
            DevExpress.Skins.SkinManager.EnableFormSkins();

            string appName = "lanneTec";
            // The shared layout colours are set once here, before any form is created.
            Global.layout = new ClsUI
            {
                buttonBGColor = System.Drawing.Color.FromArgb(0, 120, 215),
                formBGColor = System.Drawing.Color.FromArgb(240, 240, 240),
                buttonForeColor = System.Drawing.Color.White,
                buttonMouseOverBackColor = System.Drawing.Color.FromArgb(0, 63, 135),
                buttonBorderColor = System.Drawing.Color.FromArgb(0, 63, 135),
                buttonMouseDownBackColor = System.Drawing.Color.FromArgb(79, 121, 177)

            };
            // appName is always "lanneTec" here, so the viewer branch always runs and the ioReport
            // branch with its license check is never reached.
            if (string.Equals(appName, "lanneTec"))
            {
                Global.ProductName = "lanneTec";
                Global.lanneTec = true;

                // The splash appears only for interactive starts. The one-argument and -iox modes
                // set isService and skip it.
                if (!Global.isService)
                {
                    Global.fSplash = new lanneTec.frmSplash();
                    Global.fSplash.Show();
                }

                try
                {
                    // Exceptions escaping the form's message loop are shown in an error message,
                    // and Main then returns 0.
                    Application.Run(new lanneTec.lanneTecMainForm());
                }
                catch (Exception ex)
                {
                    Helpers.Messenger.Error(ex.Message);
                }
            }
            else
            {
                Global.ProductName = "ioReport";

                // The license check and splash are skipped for service, analytics and -iox runs,
                // and when IsScCall finds a -C or -S argument.
                if (!Global.isService && !Global.GenerateAnalytics && !Global.MakeioXpressReady && !IsScCall())
                {
                    if (!License.CheckLicense())
                    {
                        Helpers.Messenger.Warning("Your need a valid SuperChems Expert/Enterprise license to use ioReport.");
                        return 0;
                    }

                    Global.fSplash = new lanneTec.frmSplash();
                    Global.fSplash.Show();
                }

                Application.Run(new MainForm());
            }

            return 0;
        }

        /// <summary>
        /// Scans the raw command line, where element 0 is the program path, for -C or -S in any
        /// letter case. Returns true when the argument after the first match is non-empty, e.g.
        /// "prog -s file.cor" gives true. With fewer than three elements the answer is false.
        /// </summary>
        private static bool IsScCall()
        {
            var args = Environment.GetCommandLineArgs();

            if (args.Length < 3) return false;

            for (int c = 1; c < args.Length; c++)
            {
                if (args[c].ToUpper() == "-C" || args[c].ToUpper() == "-S")
                    return !string.IsNullOrEmpty(args[c + 1]);
            }
            return false;
        }
    }
}
