/*
 * Estimates the installed Visio major version from the Open command registered for
 * Visio.Drawing.11 under HKEY_CLASSES_ROOT by looking for Office or Visio folder markers in that
 * command; negative results mark which lookup step failed.
 */
using Microsoft.Win32;
using System;
using System.Linq;

namespace calnoVio.VisioConverter
{
    internal static class RegistryHelper
    {
        /// <summary>
        /// Entries are written under Program's logger.
        /// </summary>
        private static log4net.ILog log = log4net.LogManager.GetLogger(typeof(Program));

        //http://support.microsoft.com/kb/256986
        //try to parse Computer\HKEY_CLASSES_ROOT\Visio.Drawing.11\shell\Open\command
        internal static int CheckVisioVersion()
        {
            RegistryKey dcBranch = Registry.ClassesRoot;

            var subkeyPath = @"Visio.Drawing.11\shell\Open\command";
            RegistryKey regKey = dcBranch.OpenSubKey(subkeyPath);

            if(regKey == null)
            {
                // -1: the command key is not registered.
                return -1;
            }

            object value = regKey.GetValue("");
            if (value == null)
            {
                // -2: the key has no default value; GetValue("") reads the default value.
                return -2;
            }

            var regValue = value.ToString().ToUpper();//example : C:\PROGRA~1\MICROS~1\Office15\VISIO.EXE
            // Upper-casing makes the markers case-insensitive: "...\Office15\VISIO.EXE" gives 15;
            // only 11 and 12 also accept a VISIO marker, and -3 means no marker matched.
            if (regValue.Contains(@"OFFICE11") || regValue.Contains(@"VISIO11"))
            {
                return 11;
            }
            else if (regValue.Contains(@"OFFICE12") || regValue.Contains(@"VISIO12"))
            {
                return 12;
            }
            else if (regValue.Contains(@"OFFICE14"))
            {
                return 14;
            }
            else if (regValue.Contains(@"OFFICE15"))
            {
                return 15;
            }
            else if (regValue.Contains(@"OFFICE16"))
            {
                return 16;
            }
            
            return -3;
        }

        
    }
}
