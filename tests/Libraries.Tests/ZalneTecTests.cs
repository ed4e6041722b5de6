/*
 * Exercises the relief-device library and its import view models on their own databases. It checks
 * the manufacturer and device tables and the '--- No Filter ---' row that the lists open with. It
 * also checks the filtering that follows once a view model's source flag or chosen manufacturer is
 * set.
 */
using System.Linq;
using Xunit;
using zalneTec;
using zalneTec.App;

namespace Libraries.Tests
{
    public class ZalneTecTests
    {
        [Fact]
        public void Library_ReadsManufacturersFromItsDatabase()
        {
            var manufacturers = new Library().getManufacturerList(Library.DeviceType.PRV);

            Assert.Equal("--- No Filter ---", manufacturers.Rows[0]["Name"]);
            Assert.Contains("Address", manufacturers.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
        }

        [Fact]
        public void Library_GivesTheDeviceDataOfTheTypeAskedFor()
        {
            // An RD library is made first and thrown away; the PRV query after it must still
            // return PRV columns such as Inlet.
            new Library(true, type: Library.DeviceType.RD);

            var prv = new Library().getData("-1", "", 0, Library.DeviceType.PRV);

            Assert.Contains("Inlet", prv.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
        }

        [Theory]
        [InlineData(Library.DeviceType.PRV)]
        [InlineData(Library.DeviceType.RD)]
        public void ReliefDeviceImport_LoadsDevicesAndManufacturers(Library.DeviceType type)
        {
            var vm = new ReliefDeviceImportVM(type);

            Assert.Equal("--- No Filter ---", vm.Manufacturers.Rows[0]["Name"]);
            Assert.Equal("--- No Filter ---", vm.Models.Rows[0]["Model"]);
            // With no devices loaded, the count reads 0.
            Assert.Equal("Relief Devices: (0 found)", vm.Stats);
        }

        [Fact]
        public void RuptureDiskImport_ListsTheDisksOfTheChosenSource()
        {
            var vm = new ReliefDeviceImportVM(Library.DeviceType.RD);
            // DataTable.Clone copies the columns but no rows, so the table ends up holding only
            // this one disk.
            var disks = vm.Data.Clone();
            var disk = disks.NewRow();
            disk["ID"] = 1;
            disk["Manufacturer"] = 1;
            disk["ManID"] = 1;
            disk["Name"] = "Maker";
            disk["Model"] = "D1";
            foreach (var column in new[] { "Size", "Area", "Krg", "Krl", "Krgl", "CCF" })
                disk[column] = 1.0;
            disk["Phase"] = "g";
            disk["Source"] = "NB-18";
            disks.Rows.Add(disk);
            vm.Data = disks;

            // Setting the flag after Data is in place must bring the NB-18 disk into RDData.
            vm.IsNB18 = true;

            Assert.Equal("D1", Assert.Single(vm.RDData).Model);
        }

        [Fact]
        public void ImportPRVBackP_LoadsModelsAndCurves()
        {
            var vm = new ImportPRVBackPVM();

            Assert.Equal(0, vm.Models.Rows.Count);
            Assert.Contains("PercentBP", vm.Curves.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
        }

        [Fact]
        public void ImportPRVBackP_ListsTheModelsOfTheChosenManufacturer()
        {
            var vm = new ImportPRVBackPVM();
            // Each row sets only the Manufacturer column, 1 for the first row and 2 for the
            // second, and leaves every other column null.
            vm.Models.Rows.Add(vm.Models.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName == "Manufacturer" ? (object)1 : null).ToArray());
            vm.Models.Rows.Add(vm.Models.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName == "Manufacturer" ? (object)2 : null).ToArray());

            vm.SelectedManufacturer = 2;

            // Choosing manufacturer 2 leaves one row in ModelsList; the value goes through
            // ToString, so the check holds whatever the column's type is.
            Assert.Equal("2", Assert.Single(vm.ModelsList.Rows.Cast<System.Data.DataRow>())["Manufacturer"].ToString());
        }
    }
}
