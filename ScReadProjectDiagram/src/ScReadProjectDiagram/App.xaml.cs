/*
 * Starts the application, reads -f, -d and -e from the command line, and loads a SuperChems .cor
 * export or a .diagram.xml source into a MainWindow and its MainVM. Without -e the window is shown
 * first and the file is then opened into it. With -e the file is read first, on a worker task for
 * .cor files, and the window is shown afterwards with ExitOnImageSaved set. When -f is missing, an
 * open-file dialog supplies the name, and the parsed values are kept in private fields exposed
 * through the properties.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

using calnoVio.ScUI.MainWindows;

namespace ScReadProjectDiagram
{
    /// <summary>Interaction logic for App.xaml</summary>
    public partial class App : Application
    {
        /// <summary>
        /// Source path from -f. In the GUI path the file dialog can also fill it, and it stays null
        /// until one of these sets it.
        /// </summary>
        private string corExportFileName=null;

        #region Public and Private Properties

        public string CorExportFileName
        {
            get { return corExportFileName; }
        }

        public bool AutomationMode
        {
            get { return automationMode; }
        }

        public string OutputDirectory
        {
            get { return outputDirectory; }
        }

        private bool automationMode = false;
        private string outputDirectory = null;

        #endregion

        #region Commandline Parsing

        /// <summary>
        /// Each argument must match exactly, with case. The value after -f or -d is taken only when
        /// it exists and does not start with '-', so "-f -e" leaves the name unset. A repeated
        /// option keeps its last value, and the method always returns 0.
        /// </summary>
        public int ParseCommandLine(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].Equals("-f"))
                {
                    if (i < args.Length - 1 && !(args[i + 1].StartsWith("-")))
                    {
                        corExportFileName = args[i + 1];
                    }
                }
                if (args[i].Equals("-d"))
                {
                    if (i < args.Length - 1 && !(args[i + 1].StartsWith("-")))
                    {
                        outputDirectory = args[i + 1];
                    }
                }
                if (args[i].Equals("-e"))
                {
                    automationMode = true;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the chosen path, or null when the user cancels or closes the dialog.
        /// </summary>
        public string SourceFileDialog()
        {
            string fileName = null;
            if (fileName == null)
            {
                Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.Filter = " SuperChems Files (*.cor)|*.cor"
                    + "| Diagram Sources(*.diagram.xml)|*.diagram.xml";
                bool? result = dlg.ShowDialog();
                if (result != true)
                    return null;
                fileName = dlg.FileName;
            }
            return fileName;
        }

        #endregion

        #region MainWindow

        public static MainWindow MainWin { get; private set; }

        /// <summary>
        /// Arguments are parsed before branching because AutomationMode is set only by
        /// ParseCommandLine. Exceptions thrown while starting either path are shown in a message
        /// box instead of ending the process.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            string cmdstring = "";
            foreach (var arg in e.Args)
            {
                cmdstring = cmdstring + arg.ToString() + " "; }
            ParseCommandLine(e.Args);
            try
            {
                if (AutomationMode)
                {
                    ReadSourceFileAndProduceDiagramImage_Auto();
                }
                else
                {
                    ReadSourceFileAndProduceDiagramImage_GUI();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), "Exception", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }


        /// <summary>
        /// Falls back to the dialog when -f was not given. With no name the warning is shown and
        /// the window still opens empty, because only the load at the end is skipped.
        /// </summary>
        public void ReadSourceFileAndProduceDiagramImage_GUI()
        {
            if (String.IsNullOrEmpty(corExportFileName))
                corExportFileName = SourceFileDialog();
            if (corExportFileName == null)
            {
                MessageBox.Show("No source file name provided ...", "Warning",
                    MessageBoxButton.OK, MessageBoxImage.Question);
            }
            MainWin = new MainWindow();
            MainWin.Show();
            MainWin.MainVM = new MainVM();
            // When this is reached from OnStartup, AutomationMode is false here, so the window
            // stays open after an image is saved.
            MainWin.ExitOnImageSaved = AutomationMode;
            MainWin.DataContext = MainWin.MainVM;
            MainWin.MainVM.SourceFileName = CorExportFileName;
            MainWin.MainVM.OutputFolder = OutputDirectory;
            if (CorExportFileName != null)
            {
                // The match can be anywhere in the path: "plant.diagram.xml" goes to OpenXml and
                // "plant.cor" goes to OpenCor.
                if (CorExportFileName.Contains(".diagram.xml"))
                {
                    MainWin.MainVM.OpenXml(CorExportFileName);

                }
                else
                {
                    MainWin.MainVM.OpenCor(CorExportFileName);
                }
            }

        }

        /// <summary>
        /// This runs as async void, so OnStartup returns at the first await while the .cor read
        /// continues. With no name the process exits with code 0.
        /// </summary>
        public async void ReadSourceFileAndProduceDiagramImage_Auto()
        {
            string fileName = "";
            // A name picked in the dialog goes only into fileName, which the load below uses.
            if (String.IsNullOrEmpty(corExportFileName))
                fileName = SourceFileDialog();
            else
                fileName = corExportFileName;

            if (fileName == null)
            {
                MessageBox.Show("No source file name provided ...", "Warning",
                    MessageBoxButton.OK, MessageBoxImage.Question);
                Environment.Exit(0);
            }

            MainWin = new MainWindow();
            if (MainWin.MainVM == null)
                MainWin.MainVM = new MainVM();

            if (MainWin.MainVM !=null)
            {
                MainWin.MainVM.SourceFileName = fileName;
                MainWin.MainVM.OutputFolder = OutputDirectory;
            }
            MainWin.ExitOnImageSaved = AutomationMode;

            if (fileName != null)
            {
                if (fileName.Contains(".diagram.xml"))
                {
                    MainWin.MainVM.OpenXml(fileName);

                }
                else
                {
                    // The .cor read runs on a thread-pool task. Its exceptions surface at the
                    // await and are reported in a message box, and the window is shown only after
                    // the read ends.
                    var taskReadCor = Task.Factory.StartNew(() => { MainWin.MainVM.OpenCorAuto(fileName); } );
                    try
                    {
                        await taskReadCor;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString(), "Exception", MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            MainWin.Show();
        }




        /// <summary>
        /// Loads through the window itself by calling SetupDB, SetupVM and LoadDiagram in that
        /// order, then shows it. MainVM is not created here, so SourceFileName is set only if the
        /// window already has one.
        /// </summary>
        public void ReadSourceFileAndProduceDiagramImage()
        {
            MessageBox.Show("ReadSourceFileAndProduceDiagramImage");
            string fileName = "";
            if (String.IsNullOrEmpty(corExportFileName))
                fileName = SourceFileDialog();
            else
                fileName = corExportFileName;
            if (fileName == null)
            {
                MessageBox.Show("No source file name provided ...", "Warning",
                    MessageBoxButton.OK, MessageBoxImage.Question);
                Environment.Exit(0);
            }
            MainWin = new MainWindow();
            if (MainWin.MainVM != null)
                MainWin.MainVM.SourceFileName = fileName;
            MainWin.ExitOnImageSaved = AutomationMode;
            MainWin.SetupDB(fileName);
            MainWin.SetupVM(fileName);
            MainWin.LoadDiagram();
            MainWin.Show();
        }

        #endregion

    }
}
