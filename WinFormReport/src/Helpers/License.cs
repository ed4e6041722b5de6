/*
 * Checks the product licence by running the external ioLicense.exe under the latest version's PSO
 * root directory and reading its exit code. callioLicense passes "SuperChems", the product code 8
 * and the method name. CheckLicense accepts only the exit codes for success or the Enterprise
 * edition and stores the accepted code in licenseType.
 */
using System;
using System.IO;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Security.Cryptography;
using calnoVio.Base;

namespace WinFormReport.Helpers
{
    static class License
    {
        public static string productName = "ioReport";
        public static string strProductName = "";

        public const UInt16 ioReport = 8;

        /// <summary>
        /// Set by CheckLicense to the accepted exit code, either 0 or 30.
        /// </summary>
        public static int licenseType = 0;

        public enum ioLicenseMethod
        {
            Register = 1,
            Verify = 2,
            UnRegister = 3,
            VerifyLocal = 4,
            VerifyLocalAndOnline = 5,
            getTrialDays = 6,
            getModules = 7,
            getUsageCount = 8,
            LockKey = 9,
            UnlockKey = 10,
            KeepLicenseLocally = 11,
            getLocalLicenseExpiry = 12,
            RemoveLocalLicense = 13,
            getClientID = 14,
            recordUsage = 15,
            getConcurrency = 16,
            CheckSCLicense = 17,
            getRemainingUsageCount = 18
        }
        public enum Edition
        {
            Expert = 0,
            Diers = 11,
            DiersLite = 10,
            Enterprise = 30,
        }
        public enum ReturnCode
        {
            Success = 0,
            Failed = 1,
            UnableToConnect = 2,
            NeedConnection = 3,
            HWLicenseFailed = 4,
            NotLicensedProduct = 5
        }

        public static  string wsAgent = "DorviVex";
        public static string wsAuthU = "ioLicensing";
        public static string wsAuthP = "<LICENSING_SERVICE_PASSWORD>";
        
        public static bool CheckLicense()
        {

            int ret = callioLicense(ioLicenseMethod.CheckSCLicense);

            // The exit code is compared against both ReturnCode and Edition values. So 0 (Success)
            // and 30 (Enterprise) pass, while 1 for failure, any other edition number or any other
            // code fails.
            switch(ret)
            {
                case (int)ReturnCode.Success:
                case (int)Edition.Enterprise:
                    licenseType = ret;
                    return true;
                default:
                    return false;
            }

        }

        private static string getiOiQ_PSO()
        {
            return System.IO.Path.Combine(calnoVio.Base.Path.LatestVersion().PSORootDirectory, "ioLicense", "ioLicense.exe");
        }

        public static int callioLicense(ioLicenseMethod method)
        {
            // ret starts at 1, ReturnCode.Failed, so a tool that cannot be found or started counts
            // as a failed check.
            int ret = 1;

            try
            {
                Process p = new Process();
                string cmdFile = getiOiQ_PSO();
                p.StartInfo.FileName = cmdFile;
                // Interpolating the enum writes its name, not its number: "CheckSCLicense", not
                // 17.
                p.StartInfo.Arguments = string.Join(" ", new string[] { "SuperChems", $"{ioReport}", $"{method}" });
                p.Start();
                p.WaitForExit();
                ret = p.ExitCode;
            }
            catch
            {
                return ret;
            }
            return ret;

        }

    }
}
