/*
 * Checks the databank layer against a throwaway installation. The static constructor builds a temp
 * folder tree, writes zero-filled TPP and ID bank files and points the CALNOVIO_PSO_* variables at
 * them before any test touches the class. One test reads the installation back through
 * Path.LatestVersion. The other two write a record through a manager built without a path, then
 * read it back through a manager opened on the bank file by name.
 */
using System;
using System.IO;
using System.Linq;
using calnoVio.Databanks;
using Xunit;

namespace Base.Tests
{
    public class BankTests
    {
        // The installation variables are set before Path is first used, as they would be at start.
        static BankTests()
        {
            // The folder name keeps only the letters of a fresh GUID, so each run gets its own
            // tree and the name holds no digits.
            var root = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "bank-" + new string(Guid.NewGuid().ToString("N").Where(char.IsLetter).ToArray()));
            // LatestVersion is expected to report version "12.0" and a DEFAULTS.COR path under
            // this App folder's Bin64\INC.
            var app = System.IO.Path.Combine(root, "PSO", "SC 12.0", "App");
            Directory.CreateDirectory(app);
            Tpp = System.IO.Path.Combine(root, "SC6.TPP");
            Id = System.IO.Path.Combine(root, "SC6.ID");
            // Both banks start zero-filled; the index test below expects two entries listed from
            // the 928-byte ID file.
            File.WriteAllBytes(Tpp, new byte[800 * 2]);
            File.WriteAllBytes(Id, new byte[464 * 2]);
            // These variables must hold before calnoVio.Base.Path is first used, which the static
            // constructor guarantees.
            Environment.SetEnvironmentVariable("CALNOVIO_PSO_SC_120", app);
            Environment.SetEnvironmentVariable("CALNOVIO_PSO_BANKS_120", root);
            Environment.SetEnvironmentVariable("CALNOVIO_PSO_BANKS_TPP_120", Tpp);
            Environment.SetEnvironmentVariable("CALNOVIO_PSO_BANKS_ID_120", Id);
        }

        static readonly string Tpp, Id;

        [Fact]
        public void InstallationIsFoundFromTheProcessEnvironment()
        {
            var latest = calnoVio.Base.Path.LatestVersion();
            Assert.Equal(Tpp, latest.TppPath);
            Assert.Equal(Id, latest.IdPath);
            Assert.Equal("12.0", latest.VersionNumber);
            Assert.EndsWith(System.IO.Path.Combine("App", "Bin64", "INC", "DEFAULTS.COR"), latest.DefaultFilex64);
        }

        [Fact]
        public void CompoundRecordWrittenByTheBankIsReadBack()
        {
            var writer = new CompoundBankManager();
            // The parameterless manager finds the TPP bank through the environment; reading it
            // back through Tpp shows both name the same file.
            var c = writer.CompoundAt(1);
            c.Pcp[0].Val = 18.015;
            c.Pcp[0].PropertyCode = 7;
            c.Tdp[2].Equation = 3;
            c.Tdp[2].Constants[1] = -2.5;
            writer.UpdateCompound(1);

            var read = new CompoundBankManager(Tpp).CompoundAt(1);
            // Doubles are compared to 3 and 6 decimal places rather than exactly.
            Assert.Equal(18.015, read.Pcp[0].Val, 3);
            Assert.Equal(7, (int)read.Pcp[0].PropertyCode);
            Assert.Equal(3, (int)read.Tdp[2].Equation);
            Assert.Equal(-2.5, read.Tdp[2].Constants[1], 6);
        }

        [Fact]
        public void IndexRecordEncodedByTheBankIsDecodedBack()
        {
            var writer = new IndexBankManager();
            var index = writer.IndexAt(0);
            index.Name = "WATER";
            index.Formula = "H2O";
            writer.UpdateIndex(0);

            // The raw file does not hold the name's first letter at byte 4, so the name is stored
            // encoded; the list below decodes it.
            Assert.NotEqual((byte)'W', File.ReadAllBytes(Id)[4]);
            var list = new IndexBankManager(Id).IndexList;
            Assert.Equal(2, list.Count);
            // Trailing NULs and spaces are trimmed because names come back padded.
            Assert.Equal("WATER", list[0].Name.Trim('\0', ' '));
            Assert.Equal("H2O", list[0].Formula.Trim('\0', ' '));
        }
    }
}
