using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using log4net;
using System.Threading;
using System.IO;
using PdfSharp.Xps;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Documents;
using WinFormReport.Helpers;
using DevExpress.XtraEditors;
using PHAReportGenerator;
using Helpers;
using calnoVio.ReportCommon;
using calnoVio.Report.Model;
using calnoVio.ioUnit;
#if !DEMO
#endif
using Global = WinFormReport.Helpers.Global;

namespace WinFormReport.lanneTec
{
    public partial class lanneTecMainForm : DevExpress.XtraEditors.XtraForm
    {
#region Saving and loading options

        private void SaveState()
        {
            try
            {
                var root = new XElement("settings", new XElement("version", Version));
                SaveWin(root);

                var files = new XElement("files");
                int count = 0;
                foreach (string file in _inputFileSet)
                {
                    if (File.Exists(file))
                    {
                        files.Add(new XElement("file", file));
                        count++;
                    }
                    if (count >= 10)
                        break;
                }
                root.Add(files);

                // set the dofault folder to the same directory as the selected SC file, if no folder is selected
                if ((_inputFileSet.Count >= 1) && (_outputDirList.Count == 0))
                {
                    String outputDir = Path.GetDirectoryName(_inputFileSet.ElementAt(0));
                    _outputDirList.Add(outputDir);
                }

                var dirs = new XElement("dirs");
                count = 0;
                foreach (string dir in _outputDirList)
                {
                    if (Directory.Exists(dir))
                    {
                        dirs.Add(new XElement("dir", dir));
                        count++;
                    }
                    if (count >= 10)
                        break;
                }
                root.Add(dirs);

                var options = new XElement("options",
                    new XAttribute("full", chkFull.Checked),
                    new XAttribute("overP", chkOverpressure.Checked),
                    new XAttribute("specSheet", chkSpecSheet.Checked),
                    new XAttribute("visioPid", chkPID.Checked),
                    new XAttribute("specInFull", chkFullwithSpecSheet.Checked),
                    new XAttribute("visioPagesOnly", chkVisioPageOnly.Checked),
                    new XAttribute("PSODiagramOnly",chkPSFlowDiagPageOnly.Checked),
                    new XAttribute("xps", chkXps.Checked),
                    new XAttribute("pdf", chkPdf.Checked),
                    new XAttribute("DeratedCapacity", chkIncludeDerateCapacity.Checked),
                    new XAttribute("keyBased", rbtnScKeyBased.Checked),
                    new XAttribute("scBased", rbtnScBased.Checked),
                    new XAttribute("equipBased", rbtnEquipBased.Checked),
                    new XAttribute("modelBased", rbtnModelBased.Checked));
                int fontSizeType = GetFontSizeType();
                options.Add(new XAttribute("fontSize", fontSizeType));

                if (_uiSettings != null && _uiSettings.FixedOptions != null)
                {
                    if (_uiSettings.FixedOptions.ContentSectionSequence != null)
                    {
                        int[] seq = _uiSettings.FixedOptions.ContentSectionSequence;
                        StringBuilder builder = new StringBuilder();
                        for (int i = 0; i < seq.Length; i++)
                        {
                            if (i != 0)
                                builder.Append(" ");
                            builder.Append(seq[i].ToString());
                        }
                        options.Add(new XElement("contentSeq", builder.ToString()));
                    }
                    if (_uiSettings.FixedOptions.ContentSectionSelection != 0)
                    {
                        options.Add(new XElement("contentSelect", _uiSettings.FixedOptions.ContentSectionSelection));
                    }
                }

                if (_uiSettings != null && _uiSettings.FixedOptions != null)
                {
                    if (_uiSettings.FixedOptions.ContentSectionSequenceSC != null)
                    {
                        int[] seq = _uiSettings.FixedOptions.ContentSectionSequenceSC;
                        StringBuilder builder = new StringBuilder();
                        for (int i = 0; i < seq.Length; i++)
                        {
                            if (i != 0)
                                builder.Append(" ");
                            builder.Append(seq[i].ToString());
                        }
                        options.Add(new XElement("contentSeqSC", builder.ToString()));
                    }
                    options.Add(new XElement("contentSelectSC", _uiSettings.FixedOptions.ContentSectionSelectionSC));
                }

                root.Add(options);

                var logo = new XElement("logo", new XAttribute("userLogo", rbtnUserLogo.Checked));
                if (rbtnUserLogo.Checked)
                {
                    logo.Add(new XElement("path", _currentLogoPath));
                }
                root.Add(logo);

                var system = new XElement("unitSystem");
                string unitSystemStr = "";
                if (rbtnSiUnit.Checked) unitSystemStr = "si";
                else if (rbtnEnglishUnit.Checked) unitSystemStr = "eng";
                else if (rbtnMetricUnit.Checked) unitSystemStr = "metric";
                else if (rbtnScUnit.Checked) unitSystemStr = "sc";
                else if (rbtnUserUnits.Checked) unitSystemStr = "user";

                system.Add(new XAttribute("sys", unitSystemStr));

                if (rbtnUserUnits.Checked && _userDefinedUnits != null)
                {
                    foreach (var unit in _userDefinedUnits)
                    {
                        system.Add(new XElement("unit",
                            new XAttribute("type", unit.UnitType.TypeIndex),
                            new XAttribute("u", unit.UnitIndex)));
                    }
                }

                root.Add(system);

                if ((_uiSettings != null) && (_uiSettings.FixedOptions != null))
                {
                    var g = _uiSettings.FixedOptions;

                    var graphics = new XElement("graphics",
                        new XAttribute("pipeg", g.GraphOptions[0]),
                        new XAttribute("pipel", g.GraphOptions[1]),
                        new XAttribute("pipe2p", g.GraphOptions[2]),
                        new XAttribute("qszfirev", g.GraphOptions[3]),
                        new XAttribute("qsz2pfl", g.GraphOptions[4]),
                        new XAttribute("vapthrel", g.GraphOptions[5]),
                        new XAttribute("liqthrel", g.GraphOptions[6]),
                        new XAttribute("headerl", g.GraphOptions[7]),
                        new XAttribute("headerg", g.GraphOptions[8]),
                        new XAttribute("header2p", g.GraphOptions[9]),
                        new XAttribute("iflow", g.GraphOptions[10]),
                        new XAttribute("mugf", g.GraphOptions[37]),
                        new XAttribute("m2p", g.GraphOptions[41]),
                        new XAttribute("ubhl", g.GraphOptions[11]),
                        new XAttribute("confined", g.GraphOptions[12]),
                        new XAttribute("apilrv", g.GraphOptions[13]),
                        new XAttribute("apisteam", g.GraphOptions[14]),
                        new XAttribute("fgas", g.GraphOptions[15]),
                        new XAttribute("jetd", g.GraphOptions[16]),
                        new XAttribute("gfjet", g.GraphOptions[17]),
                        new XAttribute("igpc", g.GraphOptions[18]),
                        new XAttribute("fdur", g.GraphOptions[19]),
                        new XAttribute("lpool", g.GraphOptions[20]),
                        new XAttribute("hcfp", g.GraphOptions[21]),
                        new XAttribute("uvce", g.GraphOptions[24]),
                        new XAttribute("multi", g.GraphOptions[29]),
                        new XAttribute("shock", g.GraphOptions[28]),
                        new XAttribute("strehlow", g.GraphOptions[30]),
                        new XAttribute("tkop", g.GraphOptions[25]),
                        new XAttribute("tkop2p", g.GraphOptions[26]),
                        new XAttribute("fjet2p", g.GraphOptions[31]),
                        new XAttribute("vcfire", g.GraphOptions[32]),
                        new XAttribute("wcurt", g.GraphOptions[34]),
                        new XAttribute("ihgas", g.GraphOptions[22]),
                        new XAttribute("chgas", g.GraphOptions[23]),
                        new XAttribute("jet2p", g.GraphOptions[35]),
                        new XAttribute("fball", g.GraphOptions[33])
                    );

                    root.Add(graphics);
                }



                var accuracy = new XElement("accuracy");
                if (chkTolerance.Checked == false)
                {
                    accuracy.Value = "n";
                }
                else if (rbtnFormat0.Checked)
                {
                    accuracy.Value = "0";
                }
                else if (rbtnFormat00.Checked)
                {
                    accuracy.Value = "00";
                }
                else if (rbtnFormat000.Checked)
                {
                    accuracy.Value = "000";
                }

                root.Add(accuracy);

                var author = new XElement("CustomAuthor");
                if (customAuthorString != null)
                {
                    author.Value = customAuthorString;
                }
                root.Add(author);

                var client = new XElement("CustomClient");
                if (customClientString != null)
                {
                    client.Value = customClientString;
                }
                root.Add(client);

                var supervisor = new XElement("CustomSupervisor");
                if (customSupervisorString != null)
                {
                    supervisor.Value = customSupervisorString;
                }
                root.Add(supervisor);

                UIState.Save(root);
                root.Save(ConfigFileFull);
            }
            catch (Exception ex)
            {
                Messenger.Show(ex.Message,"Warning", false, false);
            }            
        }
        
        private void SaveWin(XElement root)
        {
            var win = new XElement("win", new XAttribute("state", WindowState));
            if (WindowState != FormWindowState.Minimized)
            {
                win.Add(new XAttribute("w", Width));
                win.Add(new XAttribute("h", Height));
                win.Add(new XAttribute("x", Location.X));
                win.Add(new XAttribute("y", Location.Y));
            }
            root.Add(win);
        }

        private void LoadWin(XElement root)
        {
           
        }
        #endregion

#region Working methods

        private void BeforeDoWork()
        {
            // the "output" must be added first if added it when initializing the object; just to be consistent with "Input" page
            if (!this.pgSuperChemsReport.TabPages.Contains(this.pgSCOutput))
            {
                this.pgSuperChemsReport.TabPages.Add(this.pgSCOutput);
               
            }
            // Clear the data in the msg box before do any work
            if (Global.isAudit == false)
                this.txtOutput.Text = "";

            this.pgSuperChemsReport.SelectedTabPage = pgSCOutput;          
            if (Global.isAudit == false)
            {
                _prevMsg = "";
                _currMsg = "";
            }
            ToggleRunButtons(false);
            this.btnCancel.Visible = true;
        }

        private void DoWork()
        {
            if (backgroundWorker1.IsBusy)
            {
                Messenger.Show("Please wait for the previous work to be finished!", false, false);
                return;
            }
            
            BeforeDoWork();
            _discussionListFile = null;
            backgroundWorker1.RunWorkerAsync();            
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            Thread thread = new Thread(new ParameterizedThreadStart(DoRealWork));
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start(new workerParameters() { Sender = sender, Args = e, UISettings = this._uiSettings });
            thread.Join();
        }

        private void backgroundWorker1_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            if (Global.isAudit)
            {
                if (Global.continueforUnPrepared == false && (e.UserState.ToString().ToLower().Contains("begin creating streams") || e.UserState.ToString().ToLower().Contains("total stream")))
                {
                    return;
                }
                AddMessage(e.UserState.ToString());
            }
            else
            {
                AddMessage(e.UserState.ToString());
            }
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ToggleRunButtons(true);
            this.btnCancel.Visible = false;
            if (e.Cancelled)
            {
                AddMessage("Report generation cancelled!");
                if (Global.isService == true)
                {
                    System.Windows.Forms.Application.Exit();
                }
            }
            else if (e.Error != null)
            {
                Messenger.Show("Error: " + e.Error.Message, true,false);
                Global.ApplicationDone();
            }
            else if (e.Result != null && e.Result.ToString() == "prepare")
            {
                AddMessage("Please prepare the SuperChems™ file before generating report!");
                Global.ApplicationDone();
                this.btnView.Visible = false;
                this.btnViewLog.Visible = false;
                if (Global.isService == true)
                {
                    System.Windows.Forms.Application.Exit();
                }
            }
            else if (e.Result !=null && e.Result.ToString() == "error")
            {
                AddMessage("Failed to create report!");
                Global.ApplicationDone();
                this.btnView.Visible = false;
                this.btnViewLog.Visible = false;
                if (Global.isService == true)
                {
                    System.Windows.Forms.Application.Exit();
                }
            }
            else
            {
                if (Global.isAudit == false)
                {
                    String str = "Report created ";
                    if (global::Helpers.Global.bWarningEncountered == false)
                        str += "successfully!";
                    else
                        str += "with ERRORS !\n\nPlease review errors in log file";
                    AddMessage(str + System.Environment.NewLine);
                }
                Global.ApplicationDone();
                this.btnView.Visible = true;
                this.btnViewLog.Visible = true;
                if (_uiSettings.InputFiles != null)
                {
                    foreach (string file in _uiSettings.InputFiles)
                    {
                        List<string> outputFilesList = GetOutputFileNames(file);
                        if (outputFilesList.Count == 1)
                        {
                            WinFormReport.Helpers.Global.ShowFile(this, outputFilesList[0]);
                        }
                    }
                }                
            }
        }

        #endregion

        #region Discussion List Work
        public void ProcessDiscussionList(string outputFull, List<string> list, StringBuilder sb, bool bReliefSystemChoice, bool bDisplayAllFlow)
        {
            if (System.IO.File.Exists(outputFull))
            {
                try
                {
                    string backupFile = outputFull + ".bak";
                    if (System.IO.File.Exists(backupFile))
                    {
                        System.IO.File.Delete(backupFile);
                    }
                    System.IO.File.Move(outputFull, backupFile);
                }
                catch
                {
                    Messenger.Show(this, string.Format("Please make sure the file {0} does not already exist, or is not used by other application!", outputFull),
                            "Warning", MessageBoxButtons.OK, MessageBoxIcon.Warning, false, false);
                    return;
                }
            }

            if (backgroundWorker2.IsBusy)
            {
                Messenger.Show("Please wait for the previous work to be finished!", false, false);
                return;
            }

            BeforeDoWork();

            sb.AppendLine("Begin creating discussion list for the following files:");
            foreach (String file in list)
            {
                sb.AppendLine(" * " + file);
            }

            txtOutput.Text += sb.ToString();
            _discussionListFile = outputFull;
            var unitSystem = GetCurrentSelectedUnits();
            backgroundWorker2.RunWorkerAsync(new Tuple<String[], String, UnitSystem,
                bool, bool>(list.ToArray(), outputFull, unitSystem, bReliefSystemChoice,bDisplayAllFlow));
        }

        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
        }

        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            ToggleRunButtons(true);

            this.btnCancel.Visible = false;
            if (e.Result != null)
            {
                txtOutput.Text += Environment.NewLine + "Error: " + e.Result?.ToString();
                _discussionListFile = null;
                return;
            }
            else
            {
                this.btnView.Visible = true;
                this.btnViewLog.Visible = true;            
            }
            
        }
        #endregion

        #region Helpers
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (backgroundWorker1.IsBusy)
            {
                backgroundWorker1.CancelAsync();
            }
            if (backgroundWorker2.IsBusy)
            {
                backgroundWorker2.CancelAsync();
            }
           
        }

        private void AddMessage(String msg)
        {
            // Space out last per request
            if (msg.StartsWith("Total"))
                msg = msg + Environment.NewLine;

            if (_currMsg.Length > 0)
            {
                if (_currMsg.EndsWith("..."))
                {
                    if (msg.StartsWith("("))
                    {
                        _currMsg = _currMsg + " " + msg; // "Checking equipment..." should show something like "Checking equipment...(1/25)". Therefore concatenate the string for this case.
                    }
                    else
                    {
                        _prevMsg = _prevMsg + Environment.NewLine + _currMsg + " Done!"; // and messages ending with ... always end up with Done!
                        _currMsg = msg;
                    }
                }
                else
                {
                    _prevMsg = _prevMsg + Environment.NewLine + _currMsg;
                    _currMsg = msg;
                }
            }
            else
            {
                _currMsg = msg;
            }

            String fullMsg = _prevMsg + Environment.NewLine + _currMsg;
            txtOutput.Text = fullMsg;
            txtOutput.SelectionStart = fullMsg.Length;
            txtOutput.ScrollToCaret();
            global::Helpers.Global.writeLog(msg);
        }
        #endregion

        #region Real works
        void DoRealWork(Object data)
        {
            workerParameters param = data as workerParameters;
            if (param != null)
            {
                BackgroundWorker bgWorker = param.Sender as BackgroundWorker;
                DoWorkEventArgs workerArgs = param.Args;
                UISettings uiSettings = param.UISettings;
                ReportArgs reportArgs = new ReportArgs() { FixedOptions = uiSettings.FixedOptions, ReportMethod = uiSettings.ReportMethod, IsFromSuperChems = _isFromSuperChems,
                    isAudit = Global.isAudit, ProjAuthor = customAuthorString, ProjClient = customClientString, ProjSupervisor = customSupervisorString,
                    DefaultProjAuthor = defaultAuthorString, DefaultProjClient = defaultClientString, DefaultProjSuper = defaultSupervisorString,
                    lanneTec = Global.lanneTec,
                    includeDerated = this.chkIncludeDerateCapacity.Checked };

                
                if (Global.isService)
                {
                    reportArgs.PSFlowDiagName = _uiSettings.FixedOptions.PSDiagName;
                    reportArgs.PSFlowIsLandscape = _uiSettings.FixedOptions.PSDiagIsLandscape;
                }
                else
                {
                    reportArgs.PSFlowDiagName = global::Helpers.Global.PSDiagramName;
                    reportArgs.PSFlowIsLandscape = global::Helpers.Global.PSIsLandscape;
                    reportArgs.PSFlowDiagOnlyName = global::Helpers.Global.PSDiagramNameOnly;
                    reportArgs.PSFlowOnlyIsLandscape = global::Helpers.Global.PSOnlyIsLandscape;

                    reportArgs.PFDDiagName = global::Helpers.Global.PFDDiagramName;
                    reportArgs.PFDIsLandscape = global::Helpers.Global.PFDIsLandscape;
                    reportArgs.PFDDiagNameOnly = global::Helpers.Global.PFDDiagramNameOnly;
                    reportArgs.PFDIsLandscapeOnly = global::Helpers.Global.PFDOnlyIsLandscape;                
                }
                    if (uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ScKeyBased))
                    {
                        RunScKeyBased(bgWorker, workerArgs, uiSettings, reportArgs);
                    }
                    else if (uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ScenarioBased) || uiSettings.ReportMethod.HasFlag(ReportMethodEnum.EquipmentBased) || uiSettings.ReportMethod.HasFlag(ReportMethodEnum.ModelBased))
                    {
                        RunObjectBased(bgWorker, workerArgs, uiSettings, reportArgs);
                    }
            }

            calnoVio.Report.Model.ProjectHelper.Project = null;
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.SystemIdle, new Action(System.Windows.Threading.Dispatcher.ExitAllFrames));
            System.Windows.Threading.Dispatcher.Run();
        }

#endregion

    }
}
