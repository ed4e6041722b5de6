using Microsoft.Win32;
using System;
using System.Data;
using System.IO;

namespace calnoVio.ScObj
{
    public class LicenseHelper
    {
        public LicenseHelper()
        {
            // Line 0 must parse as an integer, and lines 4, 6 and 7 give the key, the holder and
            // the e-mail. A file with fewer lines throws here.
            string infoFile = Path.Combine(calnoVio.Base.Path.LatestVersion().PSORootDirectory, "ioLicense", "info.dat");

            if (File.Exists(infoFile))
            {
                string[] arrayLines = File.ReadAllLines(infoFile);
                Int32.Parse(arrayLines.GetValue(0).ToString());
                LicenseKey = arrayLines.GetValue(4).ToString();
                LicensedTo = arrayLines.GetValue(6).ToString();
                EMail = arrayLines.GetValue(7).ToString();
            }
        }

        public static string LicensedTo { get; set; }
        public static string EMail { get; set; }
        public static string LicenseKey { get; set; }

        #region Product Info

        public static string productID { get; set; }

        #endregion

        #region Cloud Methods


        /// <summary>
        /// Works as a toggle on the "License" folder next to the root directory. If the marker file
        /// exists, it is removed together with the override file. If neither file exists, both are
        /// created. Any exception is swallowed.
        /// </summary>
        public static void CreateLicenseOverride()
        {
            try
            {
                string infoFile = Path.Combine(calnoVio.Base.Path.LatestVersion().PSORootDirectory, "ioLicense", "info.dat");
                if (File.Exists(infoFile))
                {
                    string[] arrayLines = File.ReadAllLines(infoFile);
                    // The parse result is discarded; it only makes a non-integer first line fail.
                    // Line 8 supplies the product id.
                    Int32.Parse(arrayLines.GetValue(0).ToString());
                    LicenseKey = arrayLines.GetValue(4).ToString();
                    LicensedTo = arrayLines.GetValue(6).ToString();
                    EMail = arrayLines.GetValue(7).ToString();
                    productID = arrayLines.GetValue(8).ToString();
                }

                DataSet ds = new DataSet();
                DataTable table = new DataTable();
                ds.DataSetName = "Override";
                table.TableName = "Override";
                table.TableName = "Override";
                ds.DataSetName = "Override";
                table.Columns.Add("ProductKey");
                table.Columns.Add("PCName");
                table.Columns.Add("Name");
                table.Columns.Add("EMail");
                table.Columns.Add("ExpiryDate");
                table.Columns.Add("ProductType");
                table.Columns.Add("PType");
                table.Columns.Add("PID");

                int ptype = 0;
                string strProductType = "SuperChems Expert";
                DataRow row = table.NewRow();
                row["ProductKey"] = LicenseKey;
                row["PCName"] = Environment.MachineName;
                row["EMail"] = EMail;
                // The override's expiry is two days from now, in local time.
                row["ExpiryDate"] = DateTime.Now.AddDays(2);
                row["ProductType"] = strProductType;
                row["Name"] = LicensedTo;
                row["PType"] = ptype;
                row["PID"] = productID;
                table.Rows.Add(row);
                ds.Tables.Add(table);

                string licenceDir = Path.Combine(Directory.GetParent(calnoVio.Base.Path.LatestVersion().PSORootDirectory).FullName, "License");
                string licensePath = Path.Combine(licenceDir, "license.override");
                string licenseSCUIPath = Path.Combine(licenceDir, "license.scui");

                // The "license.scui" marker decides the direction. An existing override with no
                // marker is left untouched.
                if (File.Exists(licenseSCUIPath))
                {
                    File.Delete(licenseSCUIPath);
                    if (File.Exists(licensePath))
                    {
                        File.Delete(licensePath);
                    }
                }
                else if (!File.Exists(licensePath))
                {
                    // The marker is written before the override, so the next call removes both.
                    File.WriteAllText(licenseSCUIPath, "");
                    WriteEncryptedDS(ds, licensePath);
                }
            }
            catch (Exception)
            {
            }
        }



        /// <summary>
        /// Removes the marker and override pair, then deletes info.dat. Each step swallows its own
        /// exceptions, so a failure in the first step does not stop the second.
        /// </summary>
        public static void RemoveLicenseOverride()
        {
            try
            {
                string licenceDir = Path.Combine(Directory.GetParent(calnoVio.Base.Path.LatestVersion().PSORootDirectory).FullName, "License");
                string licensePath = Path.Combine(licenceDir, "license.override");
                string licenseSCUIPath = Path.Combine(licenceDir, "license.scui");

                if (File.Exists(licenseSCUIPath))
                {
                    File.Delete(licenseSCUIPath);
                    if (File.Exists(licensePath))
                    {
                        File.Delete(licensePath);
                    }
                }
            }
            catch (Exception)
            {
            }

            try
            {
                string infoFile = Path.Combine(calnoVio.Base.Path.LatestVersion().PSORootDirectory, "ioLicense", "info.dat");
                if (File.Exists(infoFile))
                {
                    File.Delete(infoFile);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes the data set as plain XML, and errors are ignored.
        /// </summary>
        public static void WriteEncryptedDS(DataSet dataSet, string filePath)
        {
            try
            {
                DataSet tsDataSet = new DataSet();
                dataSet.WriteXml(filePath);
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
