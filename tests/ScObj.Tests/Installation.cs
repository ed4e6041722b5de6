using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ScObj.Tests
{
    /// <summary>
    /// An installation folder on this machine, named by the variables that are set at start: the
    /// engine stand-in as Bin64/ERUN.EXE, the WSUPER scripts and the two banks. The path holds no
    /// space: the script path reaches the engine unquoted.
    /// </summary>
    internal static class Installation
    {
        public static readonly string Root, Tpp, Id;

        static Installation()
        {
            Root = Path.Combine(Path.GetTempPath(), "scobj-" + Guid.NewGuid().ToString("N"));
            string app = Path.Combine(Root, "PSO", "SC12.0", "App");
            string bin = Path.Combine(app, "Bin64");
            Directory.CreateDirectory(Path.Combine(bin, "INC"));
            Directory.CreateDirectory(Path.Combine(app, "WSUPER"));
            string here = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(here, "ERUN.exe"), Path.Combine(bin, "ERUN.EXE"));
            foreach (string dll in new[] { "calnoVio.DBObj.dll", "log4net.dll" })
            {
                File.Copy(Path.Combine(here, dll), Path.Combine(bin, dll));
            }
            File.WriteAllText(Path.Combine(app, "WSUPER", "STREAMBUILDER.EAL"), "");
            Tpp = Path.Combine(Root, "SC6.TPP");
            Id = Path.Combine(Root, "SC6.ID");
            File.WriteAllBytes(Tpp, new byte[800 * 4]);
            File.WriteAllBytes(Id, new byte[464 * 4]);
            Environment.SetEnvironmentVariable("CALNOVIO_PSO_SC_120", app);
            Environment.SetEnvironmentVariable("CALNOVIO_PSO_BANKS_120", Root);
            Environment.SetEnvironmentVariable("CALNOVIO_PSO_BANKS_TPP_120", Tpp);
            Environment.SetEnvironmentVariable("CALNOVIO_PSO_BANKS_ID_120", Id);
        }

        public static string NewProjectPath()
        {
            return Path.Combine(Root, Guid.NewGuid().ToString("N") + ".COR");
        }
    }
}
