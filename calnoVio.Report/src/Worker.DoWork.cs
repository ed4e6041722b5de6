/*
 * Drives one report run: it opens the shared database on the input file, locates the index and TPP
 * bank files, applies the unit choice, builds a fresh Project, prepares streams, then creates the
 * reports and an optional spec sheet workbook. DoWork returns null on success, "ok" or "not ok"
 * for a stream audit, and otherwise a message, with exceptions turned into their message chain.
 * GetCapacity builds a new Project, generates capacity streams and merges the capacity tables of
 * all systems into one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Linq;
using System.Reflection;
using System.IO;
using System.Windows.Markup;
using calnoVio.ReportCommon;
using calnoVio.Report.Common;
using calnoVio.Report.Model;
using calnoVio.Report.Reports.CoverSheets;
using calnoVio.Report.Reports.Sections;
using System.ComponentModel;
using calnoVio.Report.Tools;
using System.Windows.Documents;
using calnoVio.Report.Model.Methods;
using log4net;
using calnoVio.Report.Reports.Others;

namespace calnoVio.Report
{
    public partial class Worker
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(Worker));
        private List<MixtureInfo> lstMiOut = new List<MixtureInfo>();
        private MixtureInfo miOut = new MixtureInfo();
        private List<Scenario> lstSc = new List<Scenario>();
        private List<ScModel> lstModel = new List<ScModel>();

        public Worker() { }

        /// <summary>
        /// Stores the run arguments and background worker for the rest of the class; DoWork sets
        /// the same fields itself.
        /// </summary>
        public Worker(ReportArgs args, BackgroundWorker bkWorker, DoWorkEventArgs eventArgs)
        {
            this.args = args;
            this.bkWorker = bkWorker;
            this.bkEventArgs = eventArgs;
        }

        /// <summary>
        /// Returns the path when the file exists and null otherwise, so callers can chain fallback
        /// locations with null checks.
        /// </summary>
        string HasBankFile(string bankFull)
        {
            if (File.Exists(bankFull)) return bankFull;
            return null;
        }

        public DataTable GetCapacity(string projectFile, string ibank, string tbank)
        {
            DataTable dtOut = new DataTable();
            DataTable dtRet = new DataTable();

            // A new Project replaces the shared one before capacity streams are generated for it.
            ProjectHelper.Project = new Project(true);
            GenerateStreamsForCapacity(true);

            int count = 0;
            int systemCount = ProjectHelper.Project.SystemList.Count;

            foreach (ScSystem sys in ProjectHelper.Project.SystemList)
            {
                count++;
                // Systems are numbered from 1, and each call returns one table for that system.
                dtOut = new CoverSheetHelperII().GetCapacity(sys, count, systemCount, "PART 2", 0, ref pageWrapperList, true);

                // Clone copies only the schema, so the result takes its columns from the first
                // table seen while it is still empty, and ImportRow then appends copies of each
                // row.
                if (dtRet.Rows.Count == 0) 
                {
                    dtRet = dtOut.Clone();
                }

                foreach (DataRow row in dtOut.Rows)
                {
                    dtRet.ImportRow(row);
                }
            }

            return dtRet;
        }

        [STAThread]
        public string DoWork(ReportArgs args, BackgroundWorker bkWorker, DoWorkEventArgs eventArgs)
        {
            string msg = string.Empty;
            this.args = args;
            try
            {
                // Path.Combine throws on null or invalid names; the error is swallowed and the
                // global path keeps its earlier value.
                Helpers.Global.inputFileFullPath = Path.Combine(args.FileNameDir, args.FileName);
            }
            catch { }

            this.bkWorker = bkWorker;
            this.bkEventArgs = eventArgs;

            NumberHelper.Accuracy = args.FixedOptions.Accuracy;
            NumberHelper.ExcludeTolerance = args.FixedOptions.ExcludeTolerance;
            Helpers.Global.isService = args.isService;
            Helpers.Global.lanneTec = args.lanneTec;
            Helpers.Global.projectLogo = args.projectLogo;

            string tppbank;
            string ibank;
            bool needCreateStreams;
            StringBuilder err;
            try
            {
                // The database must be open before anything below reads descriptions or sets
                // banks.
                ScObj.SuperHelper.SetDb(args.InputFull, true);
                ScObj.SuperHelper.InitUnit();

                if (args.IsFromSuperChems)
                {
                    // When run from SuperChems, a non-empty EAILC__ entry replaces the output file
                    // name and folder.
                    string outname = ScObj.SuperHelper.Db.GetDesc("EAILC__", "");
                    if (!string.IsNullOrEmpty(outname))
                    {
                        args.FileName = Path.GetFileName(outname);
                        args.FileNameDir = Path.GetDirectoryName(outname);
                    }
                }

                tppbank = "";
                ibank = "";

                // In lanneTec mode no bank files are looked up and both bank paths stay empty.
                if (!args.lanneTec)
                {
                    string tempibank;
                    string temptlbank;
                    // Service runs take the bank paths from the arguments; other runs ask
                    // SuperHelper.
                    if (args.isService)
                    {
                        tempibank = args.IBankFullPath;
                        temptlbank = args.TBankFullPath;
                    }
                    else
                    {
                        tempibank = ScObj.SuperHelper.GetIBankPath();
                        temptlbank = ScObj.SuperHelper.GetTBankPath();
                    }

                    // Lookup order is the given path, then a file beside the input with its name
                    // and an .ID extension, then SC6.ID beside the executing assembly; the error
                    // names the last path tried.
                    ibank = HasBankFile(tempibank);
                    if (ibank == null)
                    {
                        tempibank = Path.Combine(Path.GetDirectoryName(args.InputFull), Path.GetFileNameWithoutExtension(args.InputFull) + ".ID");
                        ibank = HasBankFile(tempibank);

                        if (ibank == null)
                        {
                            tempibank = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SC6.ID");
                            ibank = HasBankFile(tempibank);
                        }
                    }

                    if (ibank == null)
                    {
                        return string.Format("Cannot find index bank <{0}> for the file <{1}>!", tempibank, args.FileName);
                    }

                    if (ibank != tempibank)
                    {
                        ScObj.SuperHelper.Db.SetVarEntry("index_bank_", 0, ibank);
                    }

                    // The TPP bank follows the same order with a .TPP extension and SC6.TPP.
                    tppbank = HasBankFile(temptlbank);
                    if (tppbank == null)
                    {
                        temptlbank = Path.Combine(Path.GetDirectoryName(args.InputFull), Path.GetFileNameWithoutExtension(args.InputFull) + ".TPP");
                        tppbank = HasBankFile(temptlbank);

                        if (tppbank == null)
                        {
                            temptlbank = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "SC6.TPP");
                            tppbank = HasBankFile(temptlbank);
                        }
                    }

                    if (tppbank == null)
                    {
                        return string.Format("Cannot find tpp bank <{0}> for the file <{1}>!", temptlbank, args.FileName);
                    }

                    if (tppbank != temptlbank)
                    {
                        ScObj.SuperHelper.Db.SetVarEntry("tpp_bank_", 0, tppbank);
                    }
                }

                // UserDefined takes the explicit unit list. Every other choice applies a whole
                // unit system.
                if (args.FixedOptions.SelectedSystem != ioUnit.UnitSystem.UserDefined)
                {
                    ScObj.SuperHelper.SetUnitSystem(args.FixedOptions.SelectedSystem);
                }
                else
                {
                    ScObj.SuperHelper.SetUserDefinedUnits(args.FixedOptions.UnitList);
                }

                // Auditing streams by vessel creates streams only when a compatibility, standard
                // or redesign report is also requested.
                if (args.ReportMethod.HasFlag(ReportMethodEnum.AuditStreamsByVessel))
                {
                    needCreateStreams = args.NeedCreateStreams && ((args.ReportTypes & ReportTypeEnum.Compatibility) > 0 || (args.ReportTypes & ReportTypeEnum.Standard) > 0 || (args.ReportTypes & ReportTypeEnum.Redesign) > 0);
                }
                else
                {
                    needCreateStreams = args.NeedCreateStreams;
                }

                // lanneTec mode never creates streams.
                needCreateStreams = needCreateStreams && !args.lanneTec;

                if (!args.lanneTec)
                {
                    // The banks are applied after the units and before the Project is built from
                    // the database.
                    ScObj.SuperHelper.SetIBank(ibank);
                    ScObj.SuperHelper.SetTBank(tppbank);
                }

                ProjectHelper.Project = new Project(true);

                err = new StringBuilder();

                if (needCreateStreams)
                {
                    string ret = null;
                    ret = GenerateStreams(args.continueForUnprepared);
                    // An audit only reports whether stream generation succeeded and returns before
                    // any report is made.
                    if (args.isAudit)
                    {
                        if (string.IsNullOrEmpty(ret))
                        {
                            return "ok";
                        }
                        else
                        {
                            return "not ok";
                        }
                    }

                    // Any message from stream generation ends the run and is returned as it is.
                    if (!string.IsNullOrEmpty(ret))
                    {
                        return ret;
                    }
                }
                else
                {
                    // Without stream creation the existing streams are assigned; a non-empty
                    // result ends the run.
                    string check = AssignStreams();
                    if (!string.IsNullOrEmpty(check))
                    {
                        return check;
                    }
                }

                if (!args.isAudit)
                {
                    msg = CreateReports();
                    err.Append(msg);
                }

                // The workbook is made only when report creation gave no message, a spec sheet was
                // requested and XAML files were collected.
                if (string.IsNullOrEmpty(msg) && (args.ReportTypes & ReportTypeEnum.SpecSheet) > 0 &&
                    Helpers.Global.xamlFiles != null && Helpers.Global.xamlFiles.Count > 0)
                {
                    bkWorker.ReportProgress(0, "Creating SpecSheet Excel Files...");
                    SpecSheetExcelGenerator.SpecSheetGenerator specGenerator = new SpecSheetExcelGenerator.SpecSheetGenerator();
                    // The workbook sits beside the output file as "<name> - SpecSheets.xlsx", or
                    // "<name>_6.xlsx" in service mode.
                    string filename = Path.Combine(Path.GetDirectoryName(args.OutputFull), args.NameWithoutExt + " - SpecSheets.xlsx");
                    if (Helpers.Global.isService)
                    {
                        filename = Path.Combine(Path.GetDirectoryName(args.OutputFull), args.NameWithoutExt + "_6.xlsx");
                    }

                    string specsheetMsg = specGenerator.GenerateSpecSheets(Helpers.Global.xamlFiles, filename, bkWorker);
                    // Any result other than "done", ignoring case, is shown to the user but not
                    // added to the returned text.
                    if (specsheetMsg.ToLower() != "done")
                    {
                        Messenger.Show(specsheetMsg);
                    }
                }

                if (err.Length == 0)
                {
                    return null;
                }
                else
                {
                    return err.ToString();
                }
            }
            catch (Exception ex)
            {
                Helpers.Global.writeLog(ex.Message, true, ex);
                // After logging, the messages of the exception and of each inner exception are
                // joined one per line.
                StringBuilder sb = new StringBuilder(ex.Message);
                for (Exception e = ex.InnerException; e != null; e = e.InnerException)
                {
                    sb.AppendLine();
                    sb.Append(e.Message);
                }
                return sb.ToString();
            }
        }
    }
}
