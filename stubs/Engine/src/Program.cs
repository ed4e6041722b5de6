// STAND-IN for the calculation engine: the ERUN.EXE / TEAL.EXE programs that the installation's
// Bin* folder holds and that SuperHelper starts with "-C <project.cor> -E <script.eal> ...".
// The engine is a whole host program and is not rebuilt here. This plain stand-in opens the
// project named by -C through DBManager, does the bookkeeping that the scripts' callers read
// back, and saves the project:
//   STREAMBUILDER.EAL  makes each stream listed under "streambuilder." and sets streambuilder.Error;
//   STREAMCREATOR.EAL  makes the stream given under "streamcreator." and sets streamcreator.Error;
//   any other script   sets "<script>.Error" to -1 with a message that it was not run.
// A stream made here holds its inputs only: no flash or property calculation is done.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using calnoVio.DBObj;

namespace EngineStandIn
{
    internal static class Program
    {
        /// <summary>
        /// Input names as the engine files them under "&lt;stream&gt;.strm.".
        /// </summary>
        private static readonly Dictionary<string, string> StreamNames = new Dictionary<string, string>
        {
            { "stream", "Name" }, { "desc", "Desc" }, { "mixture", "Chem" },
            { "Temp", "temp" }, { "Pres", "pres" }, { "Area", "area" }, { "massfrac", "mass" },
        };

        private static int Main(string[] args)
        {
            string cor = Argument(args, "-C");
            string eal = Argument(args, "-E");
            if (cor == null || eal == null)
            {
                Console.Error.WriteLine("usage: ERUN -C <project.cor> -E <script.eal> [-H his] [-O lst] [-R cor] [-I instance] [-W mode] [-Q TRUE]");
                return 1;
            }
            if (!File.Exists(eal))
            {
                Console.Error.WriteLine("The script " + eal + " does not exist.");
                return 2;
            }
            DBManager db = new DBManager(cor);
            string script = Path.GetFileNameWithoutExtension(eal);
            string error = null;
            if (script.Equals("STREAMBUILDER", StringComparison.OrdinalIgnoreCase))
            {
                int count = db.GetInt("streambuilder.count", 0);
                for (int n = 0; n < count && error == null; n++)
                {
                    error = MakeStream(db, "streambuilder.", "." + n);
                }
                db.SetVarEntry("streambuilder.Error", error == null ? 0 : -1, error ?? "");
            }
            else if (script.Equals("STREAMCREATOR", StringComparison.OrdinalIgnoreCase))
            {
                error = MakeStream(db, "streamcreator.", "");
                db.SetVarEntry("streamcreator.Error", error == null ? 0 : -1, error ?? "");
            }
            else
            {
                db.SetVarEntry(script + ".Error", -1, "The script " + script + " is not run by the engine stand-in.");
            }
            db.SaveFile();
            Console.WriteLine(error ?? script + " done");
            return 0;
        }

        private static string Argument(string[] args, string name)
        {
            int i = Array.FindIndex(args, a => a.Equals(name, StringComparison.OrdinalIgnoreCase));
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        }

        /// <summary>
        /// Files the inputs "&lt;prefix&gt;&lt;i|o&gt;.&lt;entry&gt;&lt;suffix&gt;" as the stream object
        /// "&lt;name&gt;.STR" with its entries "&lt;name&gt;.strm.&lt;i|o&gt;.&lt;entry&gt;"; lists
        /// are outputs. Returns an error message, or null.
        /// </summary>
        private static string MakeStream(DBManager db, string prefix, string suffix)
        {
            Func<string, string> input = key => key.Substring(prefix.Length, key.Length - prefix.Length - suffix.Length);
            Func<string, bool> isInput = key => (key.StartsWith(prefix + "i.") || key.StartsWith(prefix + "o."))
                && key.EndsWith(suffix) && key.Length > prefix.Length + 2 + suffix.Length;
            Dictionary<string, VarEntry> vars = db.MemoryDB.Where(e => isInput(e.Key)).ToDictionary(e => Target(input(e.Key)), e => e.Value);
            VarEntry name, chem;
            if (!vars.TryGetValue("i.Name", out name) || string.IsNullOrEmpty(name.Desc))
            {
                return "No stream name given under " + prefix + "i." + suffix;
            }
            if (!vars.TryGetValue("i.Chem", out chem) || !db.HasVarEntry(chem.Desc + ".CHM"))
            {
                return string.Format("The mixture {0} of stream {1} does not exist.", chem?.Desc, name.Desc);
            }
            db.SetVarEntry(name.Desc + ".STR", 0, name.Desc);
            foreach (var v in vars)
            {
                db.SetVarEntry(name.Desc + ".strm." + v.Key, v.Value.Val, v.Value.Desc);
            }
            foreach (var a in db.ArrayDB.Where(e => isInput(e.Key)).ToList())
            {
                db.SetArray(name.Desc + ".strm.o." + Target(input(a.Key)).Substring(2), new List<double>(a.Value.ValList), a.Value.Desc);
            }
            return null;
        }

        /// <summary>
        /// "i.Temp" gives "i.temp": the input's side and its name as the engine files it.
        /// </summary>
        private static string Target(string input)
        {
            int dot = input.IndexOf('.');
            string entry = input.Substring(dot + 1);
            string filed;
            return input.Substring(0, dot + 1) + (StreamNames.TryGetValue(entry, out filed) ? filed : entry);
        }
    }
}
