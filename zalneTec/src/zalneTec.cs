/*
 * Encrypts and decrypts files and strings with Rijndael, and loads valve and rupture-disk
 * reference data from an embedded SQLite resource. For files, a fresh random key is wrapped by
 * CEncryption's fixed-key TripleDES layer and stored in the file header. Library writes the
 * resource bytes to a temporary file, copies that file into an in-memory SQLite database and
 * deletes it, then fills static DataTables that its nested PRV, RD, Manuf and BackP classes filter
 * with DataView. Functions creates one Library and one Crypto on first use and hands out those
 * same instances afterwards. RegistryHelper reads the Windows registry for an installed
 * application's version, and ViszalneTec runs that check in its constructor and exposes the
 * results as properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Data;
using System.Data.SQLite;
using Microsoft.Win32;
using calnoVio;
using PRb = calnoVio.Base;


namespace zalneTec
{
    /// <summary>
    /// File and string encryption using Rijndael (key size 256 bits, block size 256 bits for files).
    /// </summary>
    public class Crypto
    {
        /// <summary>
        /// Encrypt file. The password is not used.
        /// </summary>
        /// <param name="inFile"></param>
        /// <param name="outFile"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public bool Encrypt(string inFile, string outFile, string pwd)
        {
            // The pwd argument is dropped; the key comes from random generation in the
            // two-argument overload, so the same input encrypts differently on every call.
            return Encrypt(inFile, outFile);
        }

        /// <summary>
        /// Returns true once the whole input has been streamed through the encryptor, and false if
        /// any step throws. The header written before the ciphertext lets Decrypt recover the
        /// random key without any password.
        /// </summary>
        public bool Encrypt(string inFile, string outFile)
        {
            // Declared outside the try so the finally block can close whichever streams were
            // opened before a failure.
            FileStream fw = null;
            CryptoStream cs = null;
            FileStream fsOld = null;
            try
            {
                //Provide the encrypt key
                CEncryption cryp = new CEncryption();
                // A new RijndaelManaged instance creates a random key and IV the first time they
                // are read, and later reads of the same instance return the same values; the
                // header therefore has to carry both.
                RijndaelManaged ndlRijndael = new RijndaelManaged();
                // These settings must match Decrypt exactly; a 256-bit block size makes the IV 32
                // bytes rather than the usual 16.
                ndlRijndael.KeySize = 256;
                ndlRijndael.BlockSize = 256;
                ndlRijndael.Mode = CipherMode.CBC;
                ICryptoTransform encryptor = ndlRijndael.CreateEncryptor(); //encrypt

                // The 32-byte key is wrapped by TripleDES with PKCS7 padding, which adds a full
                // 8-byte block to an input that is already a multiple of 8, giving 40 bytes.
                byte[] bKey = cryp.encrypt(ndlRijndael.Key);

                // These four-byte arrays are replaced by the BitConverter results below; only
                // their length is implied here.
                byte[] bLenKey = new byte[4];
                byte[] bLenIV = new byte[4];

                int keyLength = bKey.Length;
                // BitConverter uses the machine's byte order, and Decrypt reads the value back
                // with BitConverter.ToInt32, so both sides agree on the same machine type.
                bLenKey = BitConverter.GetBytes(keyLength);

                int ivLength = ndlRijndael.IV.Length;
                bLenIV = BitConverter.GetBytes(ivLength);

                // FileMode.Create truncates any existing output file, so a failed run leaves a
                // partial or header-only file behind.
                fw = new FileStream(outFile, FileMode.Create);

                // Header order is key length, IV length, wrapped key, IV. With a 40-byte wrapped
                // key and 32-byte IV the header is 4+4+40+32 = 80 bytes, and Decrypt reads it in
                // this same order.
                fw.Write(bLenKey, 0, 4);
                fw.Write(bLenIV, 0, 4);
                fw.Write(bKey, 0, keyLength);
                fw.Write(ndlRijndael.IV, 0, ivLength);

                //write enrypt file to stream
                //format: 4 byte of key length (KL), 4 byte of
                //IV length(VL), KL bytes of key, VL bytes of IV, Rest are the encrypted file.
                cs = new CryptoStream(fw, encryptor, CryptoStreamMode.Write);

                int count = 0;
                int offset = 0;
                // 256 / 8 = 32 bytes per read; this sets only the chunk size, because CryptoStream
                // buffers and pads independently of it.
                int blockSizeBytes = ndlRijndael.BlockSize / 8;
                byte[] data = new byte[blockSizeBytes];
                int bytesRead = 0;

                fsOld = new FileStream(inFile, FileMode.Open, FileAccess.Read);

                // The loop ends on the first Read that returns 0; that last pass writes zero
                // bytes, which changes nothing. offset ends as the total input length.
                do
                {
                    count = fsOld.Read(data, 0, blockSizeBytes);
                    offset += count;
                    cs.Write(data, 0, count);
                    bytesRead += blockSizeBytes;
                } while (count > 0);

                return true;
            }
            catch
            {
                string str = String.Format("Encryption from <{0}> to <{1}> failed!", inFile, outFile);
                return false;
            }
            finally
            {
                // Closes the input first, then writes the final padded block through cs before the
                // file stream closes. This happens after the try has already chosen its return
                // value.
                if (fsOld != null)
                    fsOld.Close();
                if (cs != null)
                {
                    // FlushFinalBlock appends the PKCS7 padding; without it the last partial block
                    // would never reach the file and Decrypt would fail.
                    cs.FlushFinalBlock();
                    cs.Close();
                }
                if (fw != null)
                    fw.Close();
            }

        }




        /// <summary>
        /// Decrypt file. The password is not used.
        /// </summary>
        /// <param name="inFile"></param>
        /// <param name="outFile"></param>
        /// <param name="pwd"></param>
        /// <returns></returns>
        public bool Decrypt(string inFile, string outFile, string pwd)
        {
            // Ignores pwd; the key is read from the file header instead.
            return Decrypt(inFile, outFile);
        }


        /// <summary>
        /// Decrypt file
        /// </summary>
        /// <param name="inFile"></param>
        /// <param name="outFile"></param>
        /// <returns></returns>
        public bool Decrypt(string inFile, string outFile)
        {
            // Reverses the two-argument Encrypt: it reads the header, unwraps the key with
            // CEncryption, and streams the remaining bytes through a decryptor into outFile.
            // Returns false and deletes nothing if any step throws.
            FileStream fr = null;
            FileStream fsDencrypt = null;
            CryptoStream cs = null;
            try
            {
                CEncryption cryp = new CEncryption();
                RijndaelManaged ndlRijndael = new RijndaelManaged();
                ndlRijndael.KeySize = 256;
                ndlRijndael.BlockSize = 256;
                ndlRijndael.Mode = CipherMode.CBC;
                byte[] bLenKey = new byte[4];
                byte[] bLenIV = new byte[4];
                // The first eight bytes hold the key and IV lengths written by Encrypt, in the
                // same byte order.
                fr = new FileStream(inFile, FileMode.Open, FileAccess.Read);
                fr.Read(bLenKey, 0, 4);
                fr.Read(bLenIV, 0, 4);
                int keyLength = BitConverter.ToInt32(bLenKey, 0);
                int ivLength = BitConverter.ToInt32(bLenIV, 0);
                // For a file made by Encrypt this is 40 + 32 + 8 = 80, the offset where the
                // ciphertext begins.
                int startC = keyLength + ivLength + 8;
                long lnFull = fr.Length;
                byte[] key = new byte[keyLength];
                byte[] IV = new byte[ivLength];
                // After these two reads the stream sits at the first ciphertext byte, so the loop
                // below reads only ciphertext.
                fr.Read(key, 0, keyLength);
                fr.Read(IV, 0, ivLength);
                // The length buffer is reused to hold the unwrapped 32-byte key. If the wrapped
                // key was not produced by the same TripleDES key, padding removal throws and the
                // catch returns false.
                bLenKey = cryp.decrypt(key);
                // The key and IV are passed explicitly; the 256-bit block size set above must
                // match the 32-byte IV or CreateDecryptor throws.
                ICryptoTransform decryptor = ndlRijndael.CreateDecryptor(bLenKey, IV);
                //Now decrypt the rest of the file.
                fsDencrypt = new FileStream(outFile, FileMode.Create);
                int count = 0;
                int offset = 0;
                int blockSizeBytes = ndlRijndael.BlockSize / 8;
                byte[] data = new byte[blockSizeBytes];
                // Decryption writes into the output file, so plaintext appears there as whole
                // blocks are processed.
                cs = new CryptoStream(fsDencrypt, decryptor, CryptoStreamMode.Write);
                do
                {
                    count = fr.Read(data, 0, blockSizeBytes);
                    offset += count;
                    cs.Write(data, 0, count);
                } while (count > 0);
                // Strips the padding and throws if the ciphertext is not a whole number of 32-byte
                // blocks or the padding is malformed.
                cs.FlushFinalBlock();
            }
            catch (Exception e)
            {
                // writeLog discards its text, so the reason for the failure is lost and only the
                // false return remains.
                writeLog(String.Format("Decryption from <{0}> to <{1}> failed! {2}", inFile, outFile, e.Message));
                return false;
            }
            finally
            {
                if (cs != null)
                {
                    // Close may throw again after a failed flush; swallowing it lets the remaining
                    // streams still be closed.
                    try { cs.Close(); } catch { }
                }
                if (fsDencrypt != null)
                    fsDencrypt.Close();

                if (fr != null)
                    fr.Close();
            }

            // Reached only when the try finished without an exception.
            return true;
        }


        /// <summary>
        /// Log sink; currently writes nothing.
        /// </summary>
        /// <param name="text"></param>
        static void writeLog(string text)
        {
        }






        #region "String encryption"

        /// <summary>
        /// Encrypt string with a key and IV derived from the password
        /// </summary>
        /// <param name="inputData"></param>
        /// <param name="pwd"></param>
        /// <param name="bits">Not used.</param>
        /// <returns></returns>
        public string EncryptStr(string inputData, string pwd, int bits)
        {
            // UTF-16 bytes; DecryptStr decodes with the same encoding, so any other decoder would
            // garble the result.
            byte[] data = Encoding.Unicode.GetBytes(inputData);
            // With a fixed salt, the same password always yields the same key and IV, so equal
            // plaintexts give equal ciphertexts. GetBytes continues one output stream: the first
            // 32 bytes become the key and the next 16 the IV, and DecryptStr must request them in
            // that same order and size.
            PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(pwd, new byte[]
            {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
            });
            // A 32-byte key gives 256-bit Rijndael; Rijndael.Create keeps the default 128-bit
            // block, which is why the IV is 16 bytes here and 32 for files.
            return Convert.ToBase64String(Encrypt(data, passwordDeriveBytes.GetBytes(32), passwordDeriveBytes.GetBytes(16)));
        }

        /// <summary>
        /// Overload chosen by its byte-array parameters, separate from the file Encrypt. Closing
        /// the CryptoStream flushes the padded final block into memoryStream, and ToArray still
        /// works on a closed MemoryStream. Example: a 5-character string is 10 bytes, padded to 16,
        /// which gives a 24-character Base64 result.
        /// </summary>
        private byte[] Encrypt(byte[] inputData, byte[] pwd, byte[] value)
        {
            MemoryStream memoryStream = new MemoryStream();
            Rijndael rijndael = Rijndael.Create();
            rijndael.Key = pwd;
            rijndael.IV = value;
            CryptoStream cryptoStream =
                new CryptoStream(memoryStream, rijndael.CreateEncryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(inputData, 0, inputData.Length);
            cryptoStream.Close();
            return memoryStream.ToArray();
        }


        /// <summary>
        /// Decrypt string with a key and IV derived from the password
        /// </summary>
        /// <param name="str"></param>
        /// <param name="pwd"></param>
        /// <param name="bits">Not used.</param>
        /// <returns></returns>
        public string DecryptStr(string str, string pwd, int bits)
        {
            // Invalid Base64 throws FormatException here, and nothing in this method catches it.
            byte[] data = Convert.FromBase64String(str);
            PasswordDeriveBytes passwordDeriveBytes = new PasswordDeriveBytes(pwd, new byte[]
            {
            0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
            });
            // Repeats the derivation from EncryptStr, so the key and IV match only when pwd
            // matches.
            byte[] bytes = Decrypt(data, passwordDeriveBytes.GetBytes(32), passwordDeriveBytes.GetBytes(16));

            return Encoding.Unicode.GetString(bytes);
        }

        /// <summary>
        /// The padding is checked and removed when the stream closes; a wrong key usually fails
        /// there with an exception rather than returning bytes.
        /// </summary>
        private byte[] Decrypt(byte[] outputData, byte[] pwd, byte[] value)
        {
            MemoryStream memoryStream = new MemoryStream();
            Rijndael rijndael = Rijndael.Create();
            rijndael.Key = pwd;
            rijndael.IV = value;
            CryptoStream cryptoStream =
                new CryptoStream(memoryStream, rijndael.CreateDecryptor(), CryptoStreamMode.Write);
            cryptoStream.Write(outputData, 0, outputData.Length);
            cryptoStream.Close();
            return memoryStream.ToArray();

        }

        #endregion



    }


    /// <summary>
    /// Wraps data with TripleDES in ECB mode, keyed from the MD5 hash of a constant password. Every
    /// instance therefore has the same key, so a key wrapped by one instance unwraps with any
    /// other, and each call builds a fresh transform.
    /// </summary>
    public class CEncryption
    {
        private System.Security.Cryptography.TripleDESCryptoServiceProvider des;
        private System.Security.Cryptography.MD5CryptoServiceProvider hashmd5;
        /// <summary>
        /// buff is shared by the string overloads of one instance; the byte-array overloads use
        /// their parameter named buff instead.
        /// </summary>
        private byte[] pwdhash, buff;
        private string password;
        public CEncryption()
        {
            password = "YOUR-ENCRYPTION-PASSWORD";
            hashmd5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // The MD5 hash is 16 bytes, which TripleDES takes as a two-part key.
            pwdhash = hashmd5.ComputeHash(System.Text.Encoding.ASCII.GetBytes(password));
            // The hasher is needed only to build pwdhash and is released here.
            hashmd5 = null;
            des = new System.Security.Cryptography.TripleDESCryptoServiceProvider();
            des.Key = pwdhash;
            // ECB needs no IV, so the same input block always wraps to the same output.
            des.Mode = System.Security.Cryptography.CipherMode.ECB;
        }
        /// <summary>
        /// Inverse of encrypt(string): Base64 decode, decrypt, then read as ASCII.
        /// </summary>
        public string decrypt(string encrypted)
        {
            buff = Convert.FromBase64String(encrypted);
            return System.Text.Encoding.ASCII.GetString(des.CreateDecryptor().TransformFinalBlock(buff, 0, buff.Length));
        }

        public byte[] decrypt(byte[] buff)
        {
            return des.CreateDecryptor().TransformFinalBlock(buff, 0, buff.Length);

        }
        /// <summary>
        /// ASCII encoding turns non-ASCII characters into '?', so they do not survive a round trip
        /// through decrypt(string).
        /// </summary>
        public string encrypt(string original)
        {
            buff = System.Text.Encoding.ASCII.GetBytes(original);
            return Convert.ToBase64String(des.CreateEncryptor().TransformFinalBlock(buff, 0, buff.Length));
        }
        /// <summary>
        /// PKCS7 padding always adds 1 to 8 bytes, so a 32-byte input returns 40 bytes.
        /// </summary>
        public byte[] encrypt(byte[] buff)
        {
            return des.CreateEncryptor().TransformFinalBlock(buff, 0, buff.Length);
        }

    }


    /// <summary>
    /// The data tables and the connection are static, so every Library instance and the nested PRV,
    /// RD, Manuf and BackP classes share one cache; reloading for one caller replaces it for all.
    /// </summary>
    public class Library
    {
        static DataTable dtManuf;
        static DataTable dtDevice;
        static DataTable dtData;
        static DataTable dtRuptureDisk;
        static DataTable dtBackpressure;
        static SQLiteConnection dbConnection;
        /// <summary>
        /// Records which device type dtData was filled for; getData reloads when a different type
        /// is asked for.
        /// </summary>
        static DeviceType dataType;
        DeviceType Type;

        public enum DeviceType
        {
            PRV, RD
        }



        /// <summary>
        /// With all flags false, as Functions.library passes them, LoadData does nothing and tables
        /// load later on first use.
        /// </summary>
        public Library(bool loadAll = false, bool loadMan = false, bool loadDevice = false, DeviceType type = DeviceType.PRV)
        {
            LoadData(loadAll, loadMan, loadDevice, -1, -1, type);
        }



        /// <param name="DeviceID">Default id is -1</param>
        private static void LoadData(bool loadAll, bool loadMan, bool loadDevice, double DeviceID = -1, int sourcefilter = -1, DeviceType type = DeviceType.PRV)
        {
            // Any true flag reloads dtData and dtBackpressure as well; loadMan and loadDevice
            // choose only which of the other tables are refilled.
            if (loadAll || loadMan || loadDevice)
            {
                string appPath = PRb.Path.GetFolder();

                string dbPath;
                string sql;

                //Make sure to have unique DB file name so multiple users can use this at the same time from the same instance of EXE
                Guid g = Guid.NewGuid();
                // The path has no extension; the ".en" sibling receives the resource bytes first.
                dbPath = Path.Combine(appPath, g.ToString());

                // A freshly generated name never exists, so the resource is always written, then
                // copied to dbPath, and only the copy is opened by SQLite.
                if (!File.Exists(dbPath))
                    File.WriteAllBytes(dbPath + ".en", zalneTec.Properties.Resources.Data); 
                File.Copy(dbPath + ".en", dbPath, true);
                // SafeDelete ignores failures, so a leftover file does not stop loading.
                SafeDelete(dbPath + ".en");

                var diskConn = new SQLiteConnection(string.Format("Data Source={0}", dbPath)); // pointing to the source file
                diskConn.Open();

                // Every query below runs against this in-memory copy, not the disk file.
                dbConnection = new SQLiteConnection("Data Source=:memory:"); //Setup for memory
                dbConnection.Open();
                //Copy the content of the database into the Memory of this application
                diskConn.BackupDatabase(dbConnection, "main", "main", -1, null, 0);
                diskConn.Close();

                // Safe to delete only after diskConn is closed; until then the file may still be
                // held open.
                SafeDelete(dbPath); // Remove the DB

                // An always-true condition, so appended " AND ..." clauses stay valid SQL.
                sql = " 1 = 1 ";


                SQLiteCommand comm = new SQLiteCommand();
                comm.Connection = dbConnection;
                // The enum value is the Type filter, with PRV as 0 and RD as 1, so for RD the
                // clause reads "WHERE Type = 1 AND 1 = 1".
                comm.CommandText = "SELECT * FROM Manufacturer WHERE Type = " + ((int)type).ToString() + " AND " + sql + "  COLLATE NOCASE  ORDER BY Name"; 

                SQLiteDataAdapter da = new SQLiteDataAdapter();
                da.SelectCommand = comm;

                if (loadAll || loadMan)
                {
                    dtManuf = new DataTable();
                    da.Fill(dtManuf);
                    // Adds a synthetic first row with ID -1; getData treats manID "-1" and model
                    // "--- No Filter ---" as no filter, matching this row.
                    DataRow dr = dtManuf.NewRow();
                    dr["Name"] = "--- No Filter ---";
                    dr["ID"] = -1;
                    dtManuf.Rows.InsertAt(dr, 0);
                }

                if (loadAll || loadDevice)
                {
                    comm = new SQLiteCommand();
                    comm.Connection = dbConnection;
                    // With DeviceID -1 the second test is "-1 = -1", so all rows load; with 12
                    // only the row whose ID is 12 loads.
                    comm.CommandText = "SELECT * FROM Device WHERE ID = " + DeviceID.ToString() + " OR -1 = " + DeviceID.ToString();



                    da = new SQLiteDataAdapter();
                    da.SelectCommand = comm;
                    dtDevice = new DataTable();
                    da.Fill(dtDevice);


                    comm = new SQLiteCommand();
                    comm.Connection = dbConnection;
                    // Same ID rule for rupture disks; dtRuptureDisk is always filled together with
                    // dtDevice.
                    comm.CommandText = "SELECT * FROM RuptureDisk WHERE ID = " + DeviceID.ToString() + " OR -1 = " + DeviceID.ToString();
                    da = new SQLiteDataAdapter();
                    da.SelectCommand = comm;
                    dtRuptureDisk = new DataTable();
                    da.Fill(dtRuptureDisk);
                }

                // PRV reads Data sorted by Name and Model; RD reads RDData sorted by Model.
                if (type == DeviceType.PRV)
                    comm = new SQLiteCommand() { Connection = dbConnection, CommandText = "SELECT * FROM Data ORDER BY Name, Model" };
                else
                    comm = new SQLiteCommand() { Connection = dbConnection, CommandText = "SELECT * FROM RDData ORDER BY Model" };


                da = new SQLiteDataAdapter();
                da.SelectCommand = comm;
                dtData = new DataTable();
                da.Fill(dtData);
                dataType = type;


                comm = new SQLiteCommand();
                comm.Connection = dbConnection;
                comm.CommandText = "SELECT * FROM Backpressure";
                da = new SQLiteDataAdapter();
                da.SelectCommand = comm;
                dtBackpressure = new DataTable();
                da.Fill(dtBackpressure);

                // The filled DataTables keep their rows after the connection closes, because the
                // adapter has already copied them.
                dbConnection.Close();
            }
        }

        /// <summary>
        /// Get all model backpressure data.
        /// </summary>
        /// <returns></returns>
        internal DataTable GetPRVModelsBackP()
        {
            // Builds a fresh in-memory copy of the database in the same way as LoadData and
            // replaces the shared dbConnection, which stays open. The cached static tables are
            // left unchanged.
            string appPath = PRb.Path.GetFolder();

            string dbPath;

            //Make sure to have unique DB file name so multiple users can use this at the same time from the same instance of EXE
            Guid g = Guid.NewGuid();
            dbPath = Path.Combine(appPath, g.ToString());

            if (!File.Exists(dbPath))
                File.WriteAllBytes(dbPath + ".en", zalneTec.Properties.Resources.Data);
            File.Copy(dbPath + ".en", dbPath, true);

            SafeDelete(dbPath + ".en");

            var diskConn = new SQLiteConnection(string.Format("Data Source={0}", dbPath)); // pointing to the source file
            diskConn.Open();

            dbConnection = new SQLiteConnection("Data Source=:memory:"); //Setup for memory
            dbConnection.Open();

            //Copy the content of the database into the Memory of this application
            diskConn.BackupDatabase(dbConnection, "main", "main", -1, null, 0);
            diskConn.Close();

            SafeDelete(dbPath); // Remove the DB



            // Grouped by model, with rows from fully open down and back-pressure percentage rising
            // within each opening.
            SQLiteCommand comm = new SQLiteCommand() { Connection = dbConnection, CommandText = "SELECT * FROM ModelBackPressure ORDER BY Model, FractionOpen DESC, PercentBP ASC" };
            SQLiteDataAdapter da = new SQLiteDataAdapter();
            da.SelectCommand = comm;
            var dtModels = new DataTable();
            da.Fill(dtModels);

            return dtModels;
        }


        /// <summary>
        /// Get all models.
        /// </summary>
        /// <returns></returns>
        internal DataTable GetPRVModels()
        {
            // Same database setup as GetPRVModelsBackP; it reads only the Model table and also
            // leaves the new connection open.
            string appPath = PRb.Path.GetFolder();

            string dbPath;

            //Make sure to have unique DB file name so multiple users can use this at the same time from the same instance of EXE
            Guid g = Guid.NewGuid();
            dbPath = Path.Combine(appPath, g.ToString());

            if (!File.Exists(dbPath))
                File.WriteAllBytes(dbPath + ".en", zalneTec.Properties.Resources.Data);
            File.Copy(dbPath + ".en", dbPath, true);

            SafeDelete(dbPath + ".en");

            var diskConn = new SQLiteConnection(string.Format("Data Source={0}", dbPath)); // pointing to the source file
            diskConn.Open();

            dbConnection = new SQLiteConnection("Data Source=:memory:"); //Setup for memory
            dbConnection.Open();

            //Copy the content of the database into the Memory of this application
            diskConn.BackupDatabase(dbConnection, "main", "main", -1, null, 0);
            diskConn.Close();

            SafeDelete(dbPath); // Remove the DB



            SQLiteCommand comm = new SQLiteCommand() { Connection = dbConnection, CommandText = "SELECT * FROM Model ORDER BY  Description" };
            SQLiteDataAdapter da = new SQLiteDataAdapter();
            da.SelectCommand = comm;
            var dtModels = new DataTable();
            da.Fill(dtModels);

            return dtModels;
        }










        /// <summary>
        /// Any exception, such as a locked file, is swallowed, and the method returns silently.
        /// </summary>
        static void SafeDelete(string dbpath)
        {
            try
            {
                if (File.Exists(dbpath))
                    File.Delete(dbpath);
            }
            catch { }

        }



        /// <summary>
        /// The type is used only when the cache is empty; once loaded, the same manufacturer table
        /// is returned whatever type is passed.
        /// </summary>
        public DataTable getManufacturerList(DeviceType type)
        {
            if (dtManuf == null)
                LoadData(false, true, false, -1, -1, type);

            return dtManuf;
        }


        public DataTable GetDevicesList()
        {
            // A table filled for a single DeviceID holds at most one row, so fewer than two rows
            // triggers a full reload with PRV defaults.
            if (dtDevice == null)
                LoadData(false, false, true);
            else
            {
                if (dtDevice.Rows.Count < 2)
                    LoadData(false, false, true);
            }


            return dtDevice;
        }


        public DataTable getManufacturerDevicesList(string ID)
        {
            if (dtDevice == null)
                LoadData(false, false, true);
            else
            {
                if (dtDevice.Rows.Count < 2)
                    LoadData(false, false, true);
            }

            DataView dv = new DataView(dtDevice);
            // Numeric comparison, so ID must be numeric text; "5" gives "Manufacturer = 5".
            // ToTable returns a copy, leaving the cache unchanged.
            dv.RowFilter = "Manufacturer = " + ID;
            return dv.ToTable();
        }


        /// <summary>
        /// If no row matches the id, the returned object keeps default values apart from what
        /// loadDescription sets.
        /// </summary>
        public PRV getDevice(double id)
        {
            PRV device = new PRV() { ID = id };
            device.Load();
            return device;
        }



        public RD getRD(double id)
        {
            RD device = new RD() { ID = id };
            device.Load();
            return device;
        }


        public DataTable getData(string manID, string model, int source = -1, DeviceType type = DeviceType.PRV)
        {
            // On a reload the whole dtData is returned and manID and model are ignored for that
            // call; only the else branch filters.
            if (dtData == null || dataType != type)
            {
                LoadData(true, false, false, -1, source, type);
            }
            else
            {
                DataView dv = new DataView(dtData);
                dv.RowFilter = " 1 = 1 ";

                // Example: manID "3" and model "A'B" build " 1 = 1  AND Manufacturer = 3 AND
                // Model='A''B'", with the quote doubled for DataView syntax.
                if (!String.IsNullOrEmpty(manID) && manID != "-1")
                    dv.RowFilter = dv.RowFilter + " AND Manufacturer = " + manID;

                if (!String.IsNullOrEmpty(model) && model != "--- No Filter ---")
                    dv.RowFilter = dv.RowFilter + " AND Model='" + model.Replace("'", "''") + "'";




                return dv.ToTable();
            }
            // Type is set only on the reload path.
            this.Type = type;
            return dtData;
        }


        /// <summary>
        /// One back-pressure point; Device is the key used to find all points for a valve.
        /// </summary>
        public class BackP
        {
            public string Device;
            public double FractionOpen;
            public double PercentBP;



            /// <summary>
            /// Uses the shared dbConnection, so a prior load must have assigned it; the values go
            /// in as parameters rather than as concatenated text.
            /// </summary>
            internal void Save()
            {
                SQLiteCommand add = new SQLiteCommand();
                add.Connection = dbConnection;
                add.CommandText = "INSERT INTO BackPressure(Device, FractionOpen, PercentBP) VALUES(@Device, @FractionOpen, @PercentBP)";
                add.Parameters.AddWithValue("@Device", this.Device);
                add.Parameters.AddWithValue("@FractionOpen", this.FractionOpen);
                add.Parameters.AddWithValue("@PercentBP", this.PercentBP);


                dbConnection.Open();
                add.ExecuteNonQuery();
                dbConnection.Close();
            }


            /// <summary>
            /// Filters the cached dtBackpressure. Device is inserted unquoted, so it must be
            /// numeric text such as "12". The returned items carry only PercentBP and FractionOpen,
            /// and their Device stays null.
            /// </summary>
            internal List<BackP> Load()
            {
                DataView dv = new DataView(dtBackpressure);
                dv.RowFilter = "Device = " + Device;

                DataTable dt = dv.ToTable();



                var results = from myRow in dt.AsEnumerable()
                              select new BackP() { PercentBP = Convert.ToDouble(myRow["PercentBP"]), FractionOpen = Convert.ToDouble(myRow["FractionOpen"]) };
                return results.ToList();
            }
        }

        public class PRV
        {
            public List<BackP> BackPressure { get; set; }
            public List<double> BackPressureFraction { get; set; }
            public List<double> BackPressurePct { get; set; }

            public String manuf { get; set; }
            public string Source { get; set; }
            public string ManID { get; set; }
            public bool certG { get; set; }
            public bool certL { get; set; }
            public bool certS { get; set; }
            public bool certS1 { get; set; }
            public bool certS4 { get; set; }
            public bool certS8 { get; set; }
            public string Model { get; set; }
            public string Inlet { get; set; }
            public string Outlet { get; set; }
            public string Area { get; set; }
            public string Orifice { get; set; }
            public string Lift { get; set; }


            public int SourceRow { get; set; }
            public string DesignType { get; set; }
            public string Remarks { get; set; }
            public string Reference { get; set; }

            public double Cd { get; set; }
            public double KLiq { get; set; }
            public double KGas { get; set; }

            public string FlowBasis { get; set; }
            public double ID { get; set; }
            public string Description { get; set; }

            /// <summary>
            /// Joins Reference and Remarks with ", ", so "R1" and "N" give "R1, N"; when both are
            /// empty, Description keeps its old value.
            /// </summary>
            void loadDescription()
            {
                string remark = "";
                if (!String.IsNullOrEmpty(Reference))
                {
                    remark = Reference;
                }

                if (!String.IsNullOrEmpty(Remarks))
                {
                    if (String.IsNullOrEmpty(remark))
                    {
                        remark = Remarks;
                    }
                    else
                    {
                        remark = remark + ", " + Remarks;
                    }

                }


                if (!String.IsNullOrEmpty(remark))
                    Description = remark;

            }


            public void Load()
            {
                // Loads the full device list if nothing is cached; if the cache holds fewer than
                // two rows it reloads only this ID, which leaves a single row again.
                if (dtDevice == null)
                    LoadData(false, false, true);
                else
                {
                    if (dtDevice.Rows.Count < 2)
                        LoadData(false, false, true, this.ID);
                }


                DataView dv = new DataView(dtDevice);
                // Quoted text compared against the ID column, for example "ID = '12'"; DataView
                // converts it to the column's type.
                dv.RowFilter = "ID = '" + this.ID.ToString() + "'";
                DataTable dt = dv.ToTable();


                // Fields are filled only on exactly one match; otherwise they stay as they were,
                // yet loadDescription still runs.
                if (dt.Rows.Count == 1)
                {
                    DataRow dr = dt.Rows[0];
                    // Text that is not a whole number makes Convert.ToInt64 throw FormatException.
                    this.ID = Convert.ToInt64(dr["ID"].ToString());
                    this.Model = dr["Model"].ToString();
                    this.Inlet = dr["Inlet"].ToString();
                    this.Outlet = dr["Outlet"].ToString();
                    this.Orifice = dr["Orifice"].ToString();
                    this.Area = dr["Area"].ToString();

                    this.KLiq = Convert.ToDouble(dr["KLiq"].ToString());
                    this.KGas = Convert.ToDouble(dr["KGas"].ToString());
                    this.FlowBasis = dr["FlowBasis"].ToString();


                    // Codes are compared in lower case; an unknown or empty code becomes
                    // "Conventional", the same as "c".
                    switch (dr["Type"].ToString().ToLower())
                    {
                        case "b": this.DesignType = "Bellows"; break;
                        case "c": this.DesignType = "Conventional"; break;
                        case "p": this.DesignType = "Pilot"; break;
                        case "t": this.DesignType = "T and P vent"; break;
                        case "pv": this.DesignType = "Pressure vent"; break;
                        case "v": this.DesignType = "Vacuum vent"; break;

                        default: this.DesignType = "Conventional"; break;
                    }

                    double num;

                    double.TryParse(dr["Cd"].ToString(), out num);
                    this.Cd = num;


                    // Only the exact text "1" sets a flag; "true" or "1.0" leave it false. certS1,
                    // certS4 and certS8 read the Cert1, Cert4 and Cert8 columns.
                    this.certG = dr["CertG"].ToString() == "1" ? true : false;
                    this.certS = dr["CertS"].ToString() == "1" ? true : false;
                    this.certL = dr["CertL"].ToString() == "1" ? true : false;
                    this.certS1 = dr["Cert1"].ToString() == "1" ? true : false;
                    this.certS4 = dr["Cert4"].ToString() == "1" ? true : false;
                    this.certS8 = dr["Cert8"].ToString() == "1" ? true : false;

                    this.Remarks = dr["Notes"].ToString();
                    this.Reference = dr["Reference"].ToString();

                    // Manuf.Load may load the manufacturer table with PRV defaults if it is not
                    // cached yet.
                    Manuf manuf = new Manuf() { ID = dr["Manufacturer"].ToString() };
                    manuf.Load();

                    this.manuf = manuf.Name;


                    // ID has already been converted to a whole number above, so the filter text is
                    // something like "12".
                    BackP backp = new BackP() { Device = this.ID.ToString() };
                    this.BackPressure = backp.Load();

                    // Parallel lists in the same order as BackPressure, so index i in each list
                    // refers to the same point.
                    this.BackPressureFraction = new List<double>();
                    this.BackPressurePct = new List<double>();

                    for (int i = 0; i < this.BackPressure.Count; i++)
                    {
                        this.BackPressureFraction.Add(this.BackPressure[i].FractionOpen);
                        this.BackPressurePct.Add(this.BackPressure[i].PercentBP);
                    }





                }



                // Runs even when no device row matched.
                this.loadDescription();
            }
        }

        public class Manuf
        {
            public string ID;
            public String Name;
            public String Address;



            /// <summary>
            /// Loads the manufacturer table with PRV defaults if needed and takes the first match;
            /// with no match, Name and Address stay null.
            /// </summary>
            internal void Load()
            {
                if (dtManuf == null)
                    LoadData(false, true, false);

                DataView dv = new DataView(dtManuf);
                dv.RowFilter = "ID = '" + ID + "'";


                DataTable dt = dv.ToTable();


                if (dt.Rows.Count > 0)
                {
                    Name = dt.Rows[0]["Name"].ToString();
                    Address = dt.Rows[0]["Address"].ToString();
                }
            }
        }


        public class RD
        {
            public String manuf { get; set; }

            public string ManID { get; set; }
            public double ID { get; set; }
            public string Model { get; set; }
            public double Size { get; set; }
            public double Area { get; set; }
            public double Krg { get; set; }
            public double Krl { get; set; }
            public double Krgl { get; set; }
            public string Phase { get; set; }
            public string Material { get; set; }
            public double CCF { get; set; }
            public string Comment { get; set; }
            public string Source { get; set; }
            public long SourceRow { get; set; }



            /// <summary>
            /// Uses the RD type when loading, but decides whether to load by checking dtDevice,
            /// which is filled together with dtRuptureDisk.
            /// </summary>
            public void Load()
            {
                if (dtDevice == null)
                    LoadData(false, false, true, -1, -1, DeviceType.RD);
                else
                {
                    if (dtDevice.Rows.Count < 2)
                        LoadData(false, false, true, ID, -1, DeviceType.RD);
                }


                DataView dv = new DataView(dtRuptureDisk);
                dv.RowFilter = "ID = '" + this.ID.ToString() + "'";
                DataTable dt = dv.ToTable();


                if (dt.Rows.Count == 1)
                {
                    DataRow dr = dt.Rows[0];
                    this.ID = Convert.ToInt64(dr["ID"].ToString());
                    this.Model = dr["Model"].ToString();
                    this.Material = dr["Material"].ToString();
                    this.Phase = dr["Phase"].ToString();
                    // Built from the model and the raw Size text, for example "X/2.5".
                    this.Comment = this.Model + "/" + dr["Size"].ToString();
                    this.Source = dr["Source"].ToString();

                    double num;

                    // On a failed parse the property is not assigned and keeps its previous value,
                    // 0 for a new object; the same applies to each TryParse below.
                    if (double.TryParse(dr["Area"].ToString(), out num))
                    {
                        this.Area = num;
                    }
                    if (double.TryParse(dr["Size"].ToString(), out num))
                    {
                        this.Size = num;
                    }

                    if (double.TryParse(dr["Krg"].ToString(), out num))
                    {
                        this.Krg = num;
                    }



                    if (double.TryParse(dr["Krl"].ToString(), out num))
                    {
                        this.Krl = num;
                    }


                    if (double.TryParse(dr["Krgl"].ToString(), out num))
                    {
                        this.Krgl = num;
                    }

                    if (double.TryParse(dr["CCF"].ToString(), out num))
                    {
                        this.CCF = num;
                    }




                    // The manufacturer name is null when no manufacturer row matches.
                    Manuf manuf = new Manuf() { ID = dr["Manufacturer"].ToString() };
                    manuf.Load();

                    this.manuf = manuf.Name;
                }
            }
        }
    }



    /// <summary>
    /// Holds one shared Library and one Crypto, each created on first access.
    /// </summary>
    public static class Functions
    {
        static Library _library;
        static Crypto _encryptor;


        public static Library library
        {
            get
            {
                if (_library == null)
                {
                    // All flags are false, so creating the Library loads no data.
                    _library = new Library(false, false, false);
                }
                return _library;
            }
        }


        public static Crypto Encryptor
        {
            get
            {
                if (_encryptor == null)
                {
                    _encryptor = new Crypto();
                }


                return _encryptor;
            }
        }
    }



    /// <summary>
    /// Registry access helper.
    /// Returns Visio version number, -1 for failure (e.g. not registered) or -2 if the command has no value.
    /// Installation type (32 or 64-bit) returned using output parameter is64bit.
    /// Any technical errors produced are returned with output parameter lastError.
    /// </summary>
    ///
    internal static class RegistryHelper
    {



        /// <summary>
        /// Returns Visio version number, -1 for failure (e.g. not registered) or -2 if the command has no value.
        /// Installation type (32 or 64-bit) returned using output parameter is64bit.
        /// Any technical errors produced are returned with output parameter lastError.
        /// </summary>
        /// <param name="is64bit"></param>
        /// <param name="lastError"></param>
        /// <returns></returns>
        internal static int CheckVisioVersion(out bool is64bit, out string lastError)
        {
            // Both outputs are set first, so every return path leaves them defined.
            is64bit = false;
            lastError = "";

            try
            {
                // ClassesRoot is the access point to the HKEY_CLASSES_ROOT registry key on the current machine.
                RegistryKey shell = Registry.ClassesRoot;

                // Build target key name with subkeys
                string key = "Visio.Drawing.11\\shell\\Open\\command";

                // OpenSubKey is readonly (if the element does not exist, it returns a null reference)
                RegistryKey subKey = shell.OpenSubKey(key);

                // A missing key means the application is not registered, so -1 is returned.
                if (subKey == null)
                    return -1;

                // Passing "" reads the key's default value, which holds the open command path; a
                // key with no value gives -2.
                object o = subKey.GetValue("");
                if (o == null)
                    return -2;

                //We have found the registry for Visio.drawing
                //Now extract the version from the registered command path:
                string path = o.ToString().ToUpper();

                // The path is upper-cased first, so matching ignores case; the first matching
                // token decides the version number returned.
                if (path.Contains("OFFICE11") || path.Contains("VISIO11"))
                    return 2003;

                if (path.Contains("OFFICE12") || path.Contains("VISIO12"))
                    return 2007;

                if (path.Contains("OFFICE14"))
                {

                    // is64bit turns true only if opening or reading the 32-bit registry keys
                    // throws. Missing keys give null, ?. skips the read, and the flag stays false;
                    // on a 32-bit operating system it is never changed.
                    if (Environment.Is64BitOperatingSystem){
                        // Check whether Visio is 32 or 64

                        try
                        {
                            RegistryKey key32on64 = Registry.LocalMachine;
                            RegistryKey healthCheckSubKey32 = key32on64.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Office\Visio", false);

                            if (healthCheckSubKey32 == null)
                                healthCheckSubKey32 = key32on64.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Visio", false);

                            var res = healthCheckSubKey32?.GetValueNames().Length;

                            is64bit = false;
                        }
                        catch
                        {
                            is64bit = true;
                        }
                    }
                    return 2010;
                }

                if (path.Contains("OFFICE16"))
                {
                    // Same 32/64-bit test as the branch above.
                    if (Environment.Is64BitOperatingSystem)
                    {
                        // Check whether Visio is 32 or 64
                        try
                        {
                            RegistryKey key32on64 = Registry.LocalMachine;
                            RegistryKey healthCheckSubKey32 = key32on64.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Office\Visio", false);

                            if (healthCheckSubKey32 == null)
                                healthCheckSubKey32 = key32on64.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Visio", false);

                            var res = healthCheckSubKey32?.GetValueNames().Length;

                            is64bit = false;
                        }
                        catch
                        {
                            is64bit = true;
                        }
                    }
                    return 2016;
                }

                if (path.Contains("OFFICE15"))
                {
                    // Same 32/64-bit test as the branches above.
                    if (Environment.Is64BitOperatingSystem)
                    {
                        // Check whether Visio is 32 or 64
                        try
                        {
                            RegistryKey key32on64 = Registry.LocalMachine;
                            RegistryKey healthCheckSubKey32 = key32on64.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Office\Visio", false);

                            if (healthCheckSubKey32 == null)
                                healthCheckSubKey32 = key32on64.OpenSubKey(@"SOFTWARE\Wow6432Node\Microsoft\Visio", false);

                            var res = healthCheckSubKey32?.GetValueNames().Length;

                            is64bit = false;
                        }
                        catch
                        {
                            is64bit = true;
                        }
                    }

                    return 2013;
                }

                // The key exists but no known token matched.
                return -1;
            }
            catch (Exception ex)
            {
                // Exceptions outside the inner tries, such as registry access errors, report -1
                // and put their message in lastError.
                lastError = ex.Message;
                return -1;
            }
        }

    }
    


    /// <summary>
    /// The call-in class providing methods to check Visio version in the Registry and report accordingly.
    /// </summary>
    public class ViszalneTec
    {
        private string lastError;
        private int visioVersion;
        private string visioPlatform;

        public string LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }

        public int VisioVersion
        {
            get { return visioVersion; }
            set { visioVersion = value; }
        }

        public string VisioPlatform
        {
            get { return visioPlatform; }
            set { visioPlatform = value; }
        }

        public bool HasVisio
        {
            // Only a positive version counts, so the -1 and -2 failure codes both give false.
            get { return visioVersion > 0; }
        }

        public ViszalneTec()
        {
            lastError = "";
            visioVersion = -1;
            visioPlatform = "";

            bool is64bit;
            // The registry check runs every time an instance is constructed, and its results are
            // stored in the fields.
            visioVersion = RegistryHelper.CheckVisioVersion(out is64bit, out lastError);
            // Reports "32-bit" whenever is64bit is false, which includes a failed lookup.
            VisioPlatform = is64bit ? "64-bit" : "32-bit";

        }
    }
}
