/*
 * Hosts a WPF window that opens a diagram source (a .cor file or a .diagram.xml file) through a
 * MainVM view model, builds an overview canvas plus one tab per system, and renders the overview
 * to a PNG file. The static SuperHelper.Db and the MainVM property are the shared state. SetupDB
 * and SetupVM are meant to be called before the window loads, because OnMainWindowLoaded exports a
 * PNG straight away when a view model already exists. ExitOnImageSaved then ends the process once
 * the image is written.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using calnoVio.ioDraw.Components;
using calnoVio.ScUI.MainWindows;
using System.Xml.Linq;
using calnoVio.ScObj;
using calnoVio.DBObj;
using System.IO;


namespace ScReadProjectDiagram
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Backing field for ExitOnImageSaved; when true, the process exits right after the PNG is
        /// saved.
        /// </summary>
        bool exitOnImageSaved;

        /// <summary>
        /// An empty name leaves SuperHelper.Db as it was; otherwise a new DBManager replaces it
        /// globally. LoadDiagram passes it to InitDiagram, and OnConvertToPngClick takes the output
        /// name from it.
        /// </summary>
        public void SetupDB(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return;

            var db = new DBManager(fileName);

            SuperHelper.SetDb(db);

        }

        /// <summary>
        /// The file name only decides whether a view model is created, and it is not passed on. A
        /// non-empty name therefore turns on the automatic PNG export in OnMainWindowLoaded.
        /// </summary>
        public void SetupVM(string fileName)
        {
            if (!string.IsNullOrEmpty(fileName))
            {
                MainVM = new calnoVio.ScUI.MainWindows.MainVM();
                DataContext = MainVM;
            }
        }


        public MainWindow()
        {
            InitializeComponent();
        }

        public void ClearDiagram()
        {
            // Tabs are collected first and removed in a second loop, because removing items while
            // enumerating Items would break the enumeration.
            List<TabItem> tis = new List<TabItem>();
            foreach (TabItem item in this.diagramTabControl.Items)
            {
                DesignerCanvas canvas = item.Content as DesignerCanvas;
                if (item.Header.ToString() != "Overview")
                    tis.Add(item);
            }

            foreach (TabItem item in tis)
            {
                this.diagramTabControl.Items.Remove(item);
            }

            // Selection is cleared before the canvas children are removed.
            overviewCanvas.SelectionService.ClearSelection();
            this.overviewCanvas.Children.Clear();
        }

        public void LoadDiagram()
        {
            ClearDiagram();
            // Items[0] is taken to be the overview tab, which ClearDiagram keeps.
            MainVM.InitDiagram(SuperHelper.Db, overviewCanvas, this.diagramTabControl.Items[0] as TabItem);
            // Relies on InitDiagram having produced a system named "Overview".
            DiagramSystem overviewSys = MainVM.DiagramSystemList.FirstOrDefault(sys => sys.Name == "Overview");
            overviewSys.LoadContent(false);
            LoadSystemTabs();
        }

        /// <summary>
        /// Adds one tab per system after the overview has loaded, holding the overview's items and
        /// connections that the system lists.
        /// </summary>
        public void LoadSystemTabs()
        {
            foreach (DiagramSystem sys in MainVM.DiagramSystemList.Where(s => s.Name != "Overview"))
            {
                // Each system's Root is rebuilt from the overview canvas, so the overview content
                // must already be loaded, as LoadDiagram ensures.
                RefreshSystemRootXml(sys);
                diagramTabControl.Items.Add(sys.TabItem);
                sys.LoadContent(false);
            }
        }

        private void RefreshSystemRootXml(DiagramSystem sys)
        {
            if (null == sys) return;

            // Brutally, we only take of overviewCanvas.children to refresh the sys.root;
            // first, clear rootXml in Sys;
            sys.Root = new XElement("Root");
            //generate DesignerItems in canvas as Only-node-in-sys;
            IEnumerable<DesignerItem> selectedDesignerItems = overviewCanvas.Children.OfType<DesignerItem>().Where(designerItem => sys.ChildrenIds.Contains(designerItem.ID));
            // Connections are picked by their own ID in ChildrenIds, not by the items they join.
            IEnumerable<Connection> allConns = overviewCanvas.Children.OfType<Connection>().Where(conn => sys.ChildrenIds.Contains(conn.ID));

            XElement childNodeElement = DesignerItemHelper.SerializeDesignerItems(selectedDesignerItems);
            XElement connection = ConnectionHelper.SerializeConnections(allConns);
            // Root ends up with two children: the serialized items and then the serialized
            // connections.
            sys.Root.Add(childNodeElement);
            sys.Root.Add(connection);
        }


        private void OnSelectDiagramSourceClick(object sender, RoutedEventArgs e)
        {
            if (null == MainVM)
                MainVM = new MainVM();

            DataContext = MainVM;

            OpenFileDialog dlg = new OpenFileDialog()
            {
                Filter = " SuperChems Files (*.cor)|*.cor| Diagram Sources(*.diagram.xml)|*.diagram.xml"
            };

            if (dlg.ShowDialog() != true)
                return;

            MainVM.SourceFileName = dlg.FileName;

            // The match is a substring test, so "plant.diagram.xml" opens as XML and "plant.cor"
            // opens as a .cor file.
            if (MainVM.SourceFileName.Contains(".diagram.xml"))
            {
                MainVM.OpenXml(MainVM.SourceFileName);
            }
            else
            {
                MainVM.OpenCor(MainVM.SourceFileName);
            }
        }


        public void OnConvertToPngClick(object sender, RoutedEventArgs e)
        {
            // If Db exists but has an empty FileName, the name stays "?" and the output becomes
            // "?.png". Without a Db, an empty source name stops the export.
            string outputFileName = "?";
            if (SuperHelper.Db != null)
            {
                if (!string.IsNullOrEmpty(SuperHelper.Db.FileName))
                {
                    outputFileName = SuperHelper.Db.FileName;
                }
            }
            else
            {
                outputFileName = MainVM != null ? MainVM.SourceFileName : null;
            }

            if (string.IsNullOrEmpty(outputFileName))
                return;

            // The extension is appended, so "plant.cor" becomes "plant.cor.png".
            outputFileName += ".png";

            string filename = "";
            if (!string.IsNullOrEmpty(MainVM.OutputFolder))
            {
                if (!Directory.Exists(MainVM.OutputFolder))
                    Directory.CreateDirectory(MainVM.OutputFolder);

                // Only the file-name part is kept, so "data/plant.cor.png" with the folder "out"
                // becomes "out/plant.cor.png".
                filename = Path.Combine(MainVM.OutputFolder, Path.GetFileName(outputFileName));

            }
            else
            {
                filename = outputFileName;
            }

            DiagramConverter.ToPng(MainVM.OverviewCanvas, filename);

            if (ExitOnImageSaved) System.Environment.Exit(0);
        }

        public bool ExitOnImageSaved
        {
            get { return this.exitOnImageSaved; }
            set { exitOnImageSaved = value; }
        }

        /// <summary>
        /// Any exception from the automatic export is shown in a message box instead of ending the
        /// application.
        /// </summary>
        private void OnMainWindowLoaded(object sender, RoutedEventArgs e)
        {

            try
            {
                if (MainVM != null)
                    OnConvertToPngClick(this, null);
            }
            catch (Exception exp)
            {
                System.Windows.MessageBox.Show(exp.ToString(),
                                "Exception in OnMainWindowLoaded", MessageBoxButton.OK, MessageBoxImage.Error);

            }
        }

        private void OnSaveAsXml(object sender, RoutedEventArgs e)
        {

            if (MainVM != null)
                MainVM.SaveDiagramAsXML();
        }

        public MainVM MainVM
        {
            get;
            set;
        }
    }

}
