/*
 * View model for the diagram viewer window. It opens a diagram from either a standalone XML file
 * or a database file, builds the list of diagram systems with one tab each, and writes the diagram
 * back. Each open path first resets shared state, either the main window's diagram or
 * SuperHelper's database. Only after the load succeeds does it record the file path, which makes
 * HasFile true and changes WinTitle. The Overview system is always the first list entry and uses
 * the canvas passed to the Init methods, which ToXml needs to be set. In the database the diagram
 * XML lives under the entry "ScUI.xamlFile", which SaveDiagrams writes and GetDiagramXml reads.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using calnoVio.DBObj;
using calnoVio.ioDraw.Components;
using calnoVio.Mvvm;
using calnoVio.ScObj;
using calnoVio.ScUI.MainWindows.Helpers;

namespace calnoVio.ScUI.MainWindows
{
	public class MainVM : ObservableObject
	{
		/// <summary>
		/// Set by InitDiagram or InitDiagramFromXml. ToXml reads its children, so it must be
		/// assigned before saving.
		/// </summary>
		public DesignerCanvas OverviewCanvas;

		private string sourceFileName;
		private string outputFolder;
		/// <summary>
		/// Stays null until an open succeeds. HasFile is derived from it.
		/// </summary>
		private string tempFilePath;
		/// <summary>
		/// Overwritten with the assembly's file version each time WinTitle is read.
		/// </summary>
		private  string  AppVersion = "N/A";
		public MainVM()
		{

		}

		public ObservableCollection<DiagramSystem> DiagramSystemList { get; private set; }
		public DiagramSystem OverviewSystem { get; private set; }

		/// <summary>
		/// Recomputed on every read. The open methods raise PropertyChanged for it after a
		/// successful load.
		/// </summary>
		public string WinTitle
		{
			get {

            Assembly assem = Assembly.GetExecutingAssembly();
            AssemblyName assemName = assem.GetName();
            Version ver = assem.GetName().Version;
            DateTime dtBuildTime;
            string dtString;
            FileVersionInfo fileinfo;
            string winTitleString;
                            

            DateTime firstDay = new DateTime(2000, 1, 1);
            // The build time is taken as Build days after the base day plus MinorRevision times
            // two seconds. For example, Build 3 and MinorRevision 30 give three days and one
            // minute past the base.
            firstDay = firstDay.AddDays( ver.Build);
            dtBuildTime = firstDay.AddSeconds(ver.MinorRevision * 2);
            dtString = StringHelper.format("{0}", dtBuildTime);
            fileinfo = FileVersionInfo.GetVersionInfo(assem.Location);
            AppVersion = fileinfo.FileVersion;

            // At startup the title shows only the version and build. With no file it ends in
            // "New". Otherwise it ends with the source file name, which is argument 0 even though
            // it is printed last.
            if (IsStartup)
            { winTitleString = string.Format("Diagram Viewer  {0} build {1}", AppVersion, dtString); }
          
          else if(!HasFile)
                 winTitleString = string.Format("Diagram Viewer  {0} build {1}        --        New", AppVersion, dtString);

           else
            { 
                winTitleString = string.Format("Diagram Viewer  {1} build {2}        --        {0}", SourceFileName,AppVersion, dtString); 
            }

            return winTitleString;
			}
		}

		

        private bool isStartup = true;
        public bool IsStartup
        {
            get { return isStartup; }
            set
            {
                if (value == isStartup) return;
                isStartup = value;
                OnPropertyChanged("IsStartup");
            }
        }
		public string SourceFileName
		{
			get { return sourceFileName; }
			set
			{
				sourceFileName = value;
				OnPropertyChanged("SourceFileName");
			}
		}

		public string OutputFolder
		{
			get { return outputFolder; }
			set
			{
				outputFolder = value;
				OnPropertyChanged("OutputFolder");
			}
		}

		public bool HasFile { get { return tempFilePath != null; } }

		private string CurrentFileFull
		{
			// The name comes from SuperHelper's database and not from tempFilePath.
			get { if (HasFile) return SuperHelper.Db.FileName; else return null; }
		}

		/// <summary>
		/// Clears the window, loads the XML, rebuilds the systems, loads the Overview content and
		/// then the system tabs, in that order. On any failure the path and title state are left
		/// unchanged, and a message lists the exception and each inner exception.
		/// </summary>
		public void OpenXml(string p_fileName)
		{
			if (string.IsNullOrEmpty(p_fileName)) return;

			try
			{
                ScReadProjectDiagram.App.MainWin.ClearDiagram();

                XElement root = ReadDiagramFromXML(p_fileName);
                InitDiagramFromXml(root, ScReadProjectDiagram.App.MainWin.overviewCanvas, ScReadProjectDiagram.App.MainWin.diagramTabControl.Items[0] as TabItem);
                // InitDiagramFromXml always adds a system named "Overview", so this lookup finds
                // it.
                var sys = ScReadProjectDiagram.App.MainWin.MainVM.DiagramSystemList.FirstOrDefault(sys2 => sys2.Name == "Overview");
                sys.LoadContent(false);
                ScReadProjectDiagram.App.MainWin.LoadSystemTabs();

                // Recorded only after every load step has succeeded, so a failed open leaves
                // HasFile as it was.
                tempFilePath = p_fileName;
                OnPropertyChanged("HasFile");
				IsStartup = false;
                OnPropertyChanged("WinTitle");
				ShowProgress = false;
				MainProgress = 0;
			}
			catch (Exception ex)
			{
				ShowProgress = false;
				MainProgress = 0;
				var sb = new StringBuilder();
				sb.AppendLine(string.Format("Open file '{0}' failed!", p_fileName));
				sb.AppendLine("Error(s):");
				while (ex != null)
				{
					sb.AppendLine(ex.Message);
					ex = ex.InnerException;
				}
				MessageBox.Show(ScReadProjectDiagram.App.MainWin, sb.ToString(), "Open File Failed", MessageBoxButton.OK, MessageBoxImage.Hand);

			}
		}


        /// <summary>
        /// Synchronous variant of OpenCor. SuperHelper is cleared before the try, so if opening the
        /// database fails, nothing stays loaded. LoadDiagram runs through the window's Dispatcher,
        /// so this method can be called from a non-UI thread.
        /// </summary>
        public void OpenCorAuto(string p_fileName)
        {
            if (string.IsNullOrEmpty(p_fileName)) return;


            SuperHelper.ClearAll();

            try
            {
                DBManager db = new DBManager(p_fileName);
                SuperHelper.SetDb(db);
                ScReadProjectDiagram.App.MainWin.Dispatcher.Invoke(new Action(() =>
                    {
                        ScReadProjectDiagram.App.MainWin.LoadDiagram();
                    }));
                tempFilePath = p_fileName;
                OnPropertyChanged("HasFile");
                IsStartup = false;
                OnPropertyChanged("WinTitle");
                ShowProgress = false;
                MainProgress = 0;
            }
            catch (Exception ex)
            {
                ShowProgress = false;
                MainProgress = 0;
                MessageBox.Show(ex.ToString(), "Exception in OpenCorAuto", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

		/// <summary>
		/// Builds the database on a background task while the progress bar is shown. After the
		/// await, it loads the diagram and updates the file state. Being async void, it returns to
		/// the caller before loading ends, and errors are reported only through the message box.
		/// </summary>
		public async void OpenCor(string p_fileName)
		{
			if (string.IsNullOrEmpty(p_fileName)) return;
			SuperHelper.ClearAll();
			ProgressTitle = "Loading SuperChems File ...";
			ShowProgress = true;
			var t = Task.Factory.StartNew(() =>
				{
					// The callback maps progress from 0..1 to a percentage, so 0.374 becomes 37.
					// The cancel callback always returns false, so loading is never cancelled.
					DBManager db = new DBManager(p_fileName, progress =>
					{
						MainProgress = (int)Math.Round(progress * 100.0);
					}, () => false);

					
					SuperHelper.SetDb(db);
				});
			try
			{
				// An exception thrown inside the task is rethrown here, so the catch below handles
				// database errors even though the task was created outside the try.
				await t;

                ScReadProjectDiagram.App.MainWin.LoadDiagram();

				tempFilePath = p_fileName;
				OnPropertyChanged("HasFile");
				IsStartup = false;
				OnPropertyChanged("WinTitle");
				ShowProgress = false;
				MainProgress = 0;
			}
			catch (Exception ex)
			{
				ShowProgress = false;
				MainProgress = 0;
				var sb = new StringBuilder();
				sb.AppendLine(string.Format("Open file '{0}' failed!", p_fileName));
				sb.AppendLine("Error(s):");
				while (ex != null)
				{
					sb.AppendLine(ex.Message);
					ex = ex.InnerException;
				}
				MessageBox.Show(ScReadProjectDiagram.App.MainWin, sb.ToString(), "Open File Failed", MessageBoxButton.OK, MessageBoxImage.Hand);
			}
		}



		///////////////////////////////////
		#region Properties

		private string progressTitle;
		public string ProgressTitle
		{
			get { return progressTitle; }
			set
			{
				// Setters in this region return early on an unchanged value, so no redundant
				// change notifications are raised.
				if (value == progressTitle) return;
				progressTitle = value;
				OnPropertyChanged("ProgressTitle");
			}
		}

		private bool showProgress;
		public bool ShowProgress
		{
			get { return showProgress; }
			set
			{
				if (value == showProgress) return;
				showProgress = value;
				OnPropertyChanged("ShowProgress");
			}
		}

		private int mainProgress;
		public int MainProgress
		{
			get { return mainProgress; }
			set
			{
				if (value == mainProgress) return;
				mainProgress = value;
				OnPropertyChanged("MainProgress");
			}
		}

		#endregion // Properties

		private DiagramSystem selectedDiagramSystem;
		public DiagramSystem SelectedDiagramSystem
		{
			get { return selectedDiagramSystem; }
			set
			{
				// Compares references, so a different but equal-looking system still counts as a
				// change.
				if (value == selectedDiagramSystem)
					return;

				selectedDiagramSystem = value;
				OnPropertyChanged("SelectedDiagramSystem");
			}
		}

        public XElement ReadDiagramFromXML(string p_diagramFileName) 
        {
            XElement root = XElement.Load(p_diagramFileName);

            return root;
        }

		/// <summary>
		/// Writes the diagram stored in the database to "&lt;database file name&gt;.diagram.xml".
		/// If OutputFolder is set, only the file name is kept and placed there, so plant.cor with
		/// OutputFolder "out" gives out/plant.cor.diagram.xml. The folder is created if missing.
		/// Nothing is written when there is no database or no stored diagram.
		/// </summary>
		public void SaveDiagramAsXML()
		{
			if (SuperHelper.Db != null)
			{
				XElement root = GetDiagramXml(SuperHelper.Db);
				if (root == null) return;
				string filePath = SuperHelper.Db.FileName + ".diagram.xml";
				string fileName = "";
				if (!string.IsNullOrEmpty(OutputFolder))
				{
					if (!Directory.Exists(OutputFolder))
						Directory.CreateDirectory(OutputFolder);

					fileName = Path.Combine(OutputFolder, Path.GetFileName(filePath));
				}
				else
				{
					fileName = filePath;
				}
				if (!string.IsNullOrEmpty(fileName))
					root.Save(fileName);
			}
		}

        /// <summary>
        /// Resets the system list and adds Overview first, bound to the given canvas and tab. If
        /// root is null, Overview stays the only entry. Each other serialized system gets a new tab
        /// holding its own non-droppable canvas. The "Overview" entry is skipped because
        /// SerializeSystemItems writes it as well, and reading it again would duplicate it.
        /// </summary>
        public void InitDiagramFromXml(XElement p_root, DesignerCanvas canvas, TabItem tabItem)
        {
            if (DiagramSystemList == null)
                DiagramSystemList = new ObservableCollection<DiagramSystem>();
            else
                DiagramSystemList.Clear();
            OverviewCanvas = canvas;
            // First Tab : the overview
            OverviewSystem = new DiagramSystem();
            OverviewSystem.TabItem = tabItem;
            OverviewSystem.Name = "Overview";
            DiagramSystemList.Add(OverviewSystem);

            XElement root = p_root;
            if (root == null) return;

            OverviewSystem.Root = root;

            var systemItemsRoot = root.Elements("systemItems").Elements("systemItem");

            foreach (XElement iSystemItem in systemItemsRoot)
            {
                DiagramSystem system = DiagramSystemHelper.DeserializeSystemItem(iSystemItem);
                if (system.Name.Equals("Overview"))
                    continue;

                TabItem item = new TabItem();
                item.Header = system.Name;
                DesignerCanvas designCanvas = new DesignerCanvas();
                designCanvas.AllowDrop = false;
                item.Content = designCanvas;
                system.TabItem = item;
                DiagramSystemList.Add(system);
            }
        }

		/// <summary>
		/// Same as InitDiagramFromXml, but the XML comes from the database entry and each system
		/// canvas is constructed with the database file name.
		/// </summary>
		public void InitDiagram(DBManager db, DesignerCanvas canvas, TabItem tabItem)
		{
			if (DiagramSystemList == null)
				DiagramSystemList = new ObservableCollection<DiagramSystem>();
			else
				DiagramSystemList.Clear();
			OverviewCanvas = canvas;
			// First Tab : the overview
			OverviewSystem = new DiagramSystem();
			OverviewSystem.TabItem = tabItem;
			OverviewSystem.Name = "Overview";
			DiagramSystemList.Add(OverviewSystem);

			XElement root = GetDiagramXml(db);
			if (root == null) return;

			OverviewSystem.Root = root;

			var systemItemsRoot = root.Elements("systemItems").Elements("systemItem");

			foreach (XElement iSystemItem in systemItemsRoot)
			{
				DiagramSystem system = DiagramSystemHelper.DeserializeSystemItem(iSystemItem);
				if (system.Name.Equals("Overview"))
					continue;

				TabItem item = new TabItem();
				item.Header = system.Name;
				DesignerCanvas designCanvas = new DesignerCanvas(db.FileName);
				designCanvas.AllowDrop = false;
				item.Content = designCanvas;
				system.TabItem = item;
				DiagramSystemList.Add(system);
			}
		}

		/// <summary>
		/// Serializes the current diagram into memory and stores the bytes as the "ScUI.xamlFile"
		/// entry, the same entry GetDiagramXml reads. Any failure is rethrown as an
		/// ApplicationException carrying only the original message.
		/// </summary>
		public void SaveDiagrams()
		{
			var root = ToXml();
            MemoryStream ms = null;
            try
            {
                ms = new System.IO.MemoryStream();
                root.Save(ms);

                SuperHelper.Db.SetDosFileEntry("ScUI.xamlFile", ms.ToArray());
			}
			catch (Exception ex)
			{
				throw new ApplicationException("SaveScUIXamlFileEntry error: " + ex.Message);
			}
			finally
			{
				if (ms != null)
					ms.Close();
			}
		}

		/// <summary>
		/// Builds a Root element holding the Overview canvas's designer items, then its
		/// connections, then every system in DiagramSystemList.
		/// </summary>
		private XElement ToXml()
		{
			var designerItems = OverviewCanvas.Children.OfType<DesignerItem>();
			var connections = OverviewCanvas.Children.OfType<Connection>();
			XElement designerItemsXML = DesignerItemHelper.SerializeDesignerItems(designerItems);
			XElement connectionsXML = ConnectionHelper.SerializeConnections(connections);
			XElement systemItemsXML = SerializeSystemItems();
			XElement root = new XElement("Root");
			root.Add(designerItemsXML);
			root.Add(connectionsXML);
			root.Add(systemItemsXML);
			return root;
		}

		/// <summary>
		/// Iterating through every subsystem and serialize it each time
		/// </summary>
		private XElement SerializeSystemItems()
		{
			XElement systemItemsXML = new XElement("systemItems");
			foreach (var iSystemItem in DiagramSystemList)
			{
				systemItemsXML.Add(iSystemItem.ToXml());
			}
			return systemItemsXML;
		}

		/// <summary>
		/// Returns null when the database has no diagram entry. A stored entry that fails to parse
		/// is rethrown as an ApplicationException. The stream is closed in every case.
		/// </summary>
		public static XElement GetDiagramXml(DBManager db)
		{
			DosFileEntry entry = null;
			db.TryGetDosFileEntry("ScUI.xamlFile", out entry);
			if (entry == null) return null;
            Stream stream = null;
            try
            {
                stream = new System.IO.MemoryStream(entry.File);
                return XElement.Load(stream);
			}
			catch (Exception ex)
			{
				throw new ApplicationException("Error from MainVM.GetDiagramXml: " + ex.Message);
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}
		}
	}
}
