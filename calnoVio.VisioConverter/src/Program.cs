/*
 * Command-line entry point: it checks the input file and output folder, determines the Visio
 * version from config or the registry, and dispatches to one of three Converter methods chosen by
 * an optional third argument. Failures are only logged; Main returns void, so the process exit
 * code is 0 either way.
 */
using log4net;
using System;
using System.Configuration;
using System.Linq;
using System.IO;

[assembly: log4net.Config.XmlConfigurator]

namespace calnoVio.VisioConverter
{
    class Program
    {
        static ILog log = LogManager.GetLogger(typeof(Program));
        
        static void Main(string[] args)
        {
            //args:input_filename output_dir_name
            if (args.Length != 2 && args.Length != 3)
            {
                // Any argument count other than 2 or 3 only logs and returns.
                log.Error("Arguments length is not 2!");
            }
            else
            {
                var inFile = args[0];
                var outDir = args[1];
                bool iologic = false;
                bool pfd = false;
                if (args.Length > 2)
                {
                    // The mode is compared case-insensitively; a missing third argument or any
                    // other value selects SaveImages.
                    iologic = args[2].ToString().ToLower() == "iologic";
                    pfd = args[2].ToString().ToLower() == "pfd";
                }

                // Relative paths resolve against the current working directory.
                inFile = Path.GetFullPath(inFile);
                if (!File.Exists(inFile))
                {
                    var error = String.Format("Input Visio file <{0}> does not exist!", inFile);
                    log.Error(error);
                    return;
                }

                outDir = Path.GetFullPath(outDir);
                if (!Directory.Exists(outDir))
                {
                    var error = String.Format("Output directory <{0}> does not exist!", outDir);
                    log.Error(error);
                    return;
                }

                //always needs to know which version of visio is installed
                var visioVersion = -4;

                // A VisioVersion key in appSettings overrides registry detection; -5 and -6 mark a
                // value that could not be read, -7 a registry failure, alongside RegistryHelper's
                // own -1 to -3.
                if (ConfigurationManager.AppSettings.AllKeys.Contains("VisioVersion"))
                {
                    //get visio version from config file
                    try
                    {
                        if (!Int32.TryParse(ConfigurationManager.AppSettings["VisioVersion"], out visioVersion))
                        {
                            visioVersion = -5;
                        }
                    }
                    catch
                    {
                        visioVersion = -6;
                    }
                }
                else
                {
                    //check visio version by read registry
                    try
                    {
                        visioVersion = RegistryHelper.CheckVisioVersion();
                    }
                    catch
                    {
                        visioVersion = -7;
                    }
                }

                // A negative version is only logged and conversion still runs; in Converter it
                // skips package conversion and the raster export settings.
                if (visioVersion < 0)
                {
                    log.Error("Cannot detect Visio version! Please specify it in the config file.");
                }

                log.InfoFormat("Visio version {0}", visioVersion.ToString());

                var errorStr = "";
                //convert Visio to images
                if (iologic)
                {
                    errorStr = Converter.SaveioLogicImages(inFile, outDir, visioVersion);
                }
                else if (pfd)
                {
                    errorStr = Converter.SaveioPFDImages(inFile, outDir, visioVersion);
                }
                else
                {
                    errorStr = Converter.SaveImages(inFile, outDir, visioVersion);
                }

                // Converter methods return null on success and a message otherwise.
                if (errorStr != null)
                {
                    log.Error(errorStr);
                    return;
                }
            }
        }   
    }
}
