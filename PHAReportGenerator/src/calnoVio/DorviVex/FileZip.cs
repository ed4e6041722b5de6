/*
 * Zip helpers built on Ionic.Zip: a per-product temp folder, packing a list of files into one
 * archive, and extracting an archive either into a new randomly numbered temp folder or into a
 * given folder. Both extract methods run each entry through IsInsideFolder and skip any entry
 * whose resolved path would land outside the target folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace calnoVio.DorviVex
{
    public static class FileZip
    {
        #region Utilities

        /// <summary>
        /// To get temporary path
        /// </summary>
        /// <returns></returns>
        public static string getTemporaryPath()
        {
            // The folder sits under the system temp path and is named after the application's
            // product name; any error while creating it is swallowed, so the path is returned
            // whether or not it exists.
            string ps_Path = Path.Combine(System.IO.Path.GetTempPath(), Application.ProductName);
            try
            {
                if (System.IO.Directory.Exists(ps_Path))
                {
                }
                else
                {
                    Directory.CreateDirectory(ps_Path);
                }
            }
            catch(Exception e){
            }

            return ps_Path;
        }

        public static void ZipAll(List<string> files, string path, string fileName)
        {
            var zipFile = new Ionic.Zip.ZipFile();
            for (int i = 0; i < files.Count; i++)
            {
                // An empty directory name places every file at the archive root, dropping its
                // source folders.
                zipFile.AddFile(files[i], "");
            }

            zipFile.Save(fileName);
        }

        public static DirectoryInfo UnZip(string fileName)
        {
            Random random = new Random();
            int folderNumber = random.Next();
            string fileNamepath = System.IO.Path.GetTempPath();

            // GetTempPath ends with a separator, so appending the random number gives a direct
            // subfolder of temp.
            System.IO.DirectoryInfo di = Directory.CreateDirectory(fileNamepath + folderNumber.ToString());

            using (Ionic.Zip.ZipFile zip1 = Ionic.Zip.ZipFile.Read(fileName))
            {
                // here, we extract every entry, but we could extract conditionally
                // based on entry name, size, date, checkbox status, etc.  
                foreach (Ionic.Zip.ZipEntry e in zip1)
                {
                    if (!IsInsideFolder(fileNamepath + folderNumber.ToString(), e.FileName))
                    {
                        continue;
                    }
                    e.Extract(fileNamepath + folderNumber.ToString(), Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                }
            }
            return di;
        }

        public static void UnZip(string fileName, string outputDirectory)
        {
            // Any failure while reading or extracting ends the method silently, and entries
            // already written stay on disk.
            try
            {
            using (Ionic.Zip.ZipFile zip1 = Ionic.Zip.ZipFile.Read(fileName))
            {
                // here, we extract every entry, but we could extract conditionally
                // based on entry name, size, date, checkbox status, etc.  
                foreach (Ionic.Zip.ZipEntry e in zip1)
                {
                    if (!IsInsideFolder(outputDirectory, e.FileName))
                    {
                        continue;
                    }
                    e.Extract(outputDirectory, Ionic.Zip.ExtractExistingFileAction.OverwriteSilently);
                }
            }
        }
            catch (Exception e)
            { }
        }

        private static bool IsInsideFolder(string baseFolder, string entryName)
        {
            // An empty base folder means the current directory.
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
            // The trailing separator stops a sibling such as "out2" from passing as inside "out".
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string targetPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            // Entries like "..\x" resolve above the base and fail this case-insensitive prefix
            // test.
            return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        #endregion Utilities
    }
}
