using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.IO;
using System.Data.Common;

namespace calnoVio.DBObj
{
  //
  // This class defines the interface to a Teal database such as Flare, Gaspro, etc.

  public class TealSql
  {
    //
    // Initialize class variables.
    private string _server_name, _user_name, _password;

    /// <summary>
    /// Holds the text of the last caught exception or failed check; it is never cleared, so read it
    /// only after a call reports failure.
    /// </summary>
    public string Message;
    private OdbcConnection _conn;
    /// <summary>
    /// Used only with a login name; a trusted connection names the server without a port.
    /// </summary>
    private int _port = 1433;
    private string ODBC_driver = "{ODBC Driver 17 for SQL Server}";

    // There is a default set of data tables defined below, but a client application
    // can set this to a different set of data tables.

    public string[] ObjectTypeList { get; set; } = { ".CHM", ".V", ".SC", ".SIT", ".SRF", ".TOX", ".THM", ".OP", ".SND",
      ".PID", ".RD", ".PRV", ".PSEG", ".CVL", ".CRD", ".PUMP", ".ORF", ".COMP", ".RXN", ".PFR", ".STR", ".PEV"};

    public TealSql()
    {
    } // TealSql()

    //
    // Getters for private class variables.
    public string Database
    {
      // Returns "" when nothing has connected yet, so callers need no null check.
      get
      {
        if (_conn == null)
          return "";
        else
          return _conn.Database;
      } // get
    } // Database

    //
    // Description:
    // Add a text value as a positional parameter of an SQL command.
    // Inputs:
    // command - the command that receives the parameter.
    // name - parameter name.
    // value - parameter value (null is sent as "").

    private static void AddTextParameter(OdbcCommand command, string name, string value)
    {
      // ODBC parameters are positional: the name is ignored and each value binds to the next "?"
      // in the order it is added. A null value is sent as an empty string, so it never becomes SQL
      // NULL.
      command.Parameters.Add(name, OdbcType.NVarChar).Value = value ?? "";
    } // AddTextParameter()

    //
    // Description:
    // Open a database so that that object tables can be accessed
    // Inputs:
    // database - specify this name of the database to open.
    // Note that it oes not have to be the same name as _server_name.
    // Returns:
    // True - the database is open.
    // False - the database could not be opened.

    public bool OpenDatabase(string database)
    {
      // Create a connection string using the supplied database.

      OdbcConnectionStringBuilder stringbuilder = new OdbcConnectionStringBuilder();
      stringbuilder.Add("Driver", ODBC_driver ?? "");
      // Both user name and password must be exactly "" to get a trusted connection; if either is
      // null, the login branch is used.
      if (_user_name == "" && _password == "")
      {
        stringbuilder.Add("server", _server_name ?? "");
        stringbuilder.Add("database", database ?? "");
        stringbuilder.Add("trusted_connection", "Yes");
        stringbuilder.Add("Encrypt", "Yes");
      }
      else
      {
        // SQL Server takes "name,port" to reach an explicit port, for example "host,1433".
        stringbuilder.Add("server", string.Format("{0},{1}", _server_name, _port));
        stringbuilder.Add("database", database ?? "");
        stringbuilder.Add("uid", _user_name ?? "");
        stringbuilder.Add("pwd", _password ?? "");
        stringbuilder.Add("trusted_connection", "No");
        stringbuilder.Add("Encrypt", "Yes");
      } //if

      // Close the connection if it is open (since you can only have one open at at time).

      if (_conn != null && _conn.State == ConnectionState.Open)
        _conn.Close();

      // Create the connection to the database using the supplied database name.

      try
      {
        // On failure the previous connection stays closed, and Message holds the reason.
        _conn = new OdbcConnection(stringbuilder.ConnectionString);
        _conn.Open();
      }
      catch (OdbcException e)
      {
        Message = e.Message;
        return false;
      }
      catch (Exception e)
      {
        Message = e.Message;
        return false;
      }
      // Open either succeeds or throws, so this reports whether the new connection ended up open.
      return _conn.State == ConnectionState.Open;
    } // OpenDatabase()

    //
    // Description:
    // Close the database opened by OpenDatabase to free up system resources.
    // Returns:
    // 0 for success.

    public int CloseDatabase()
    {
      // Leaves the connection object in place, so OpenDatabase or ConnectToServer can reuse the
      // stored credentials afterwards.
      if (_conn != null)
        _conn.Close();
      return 0;
    } // CloseDatabase()


    //
    // Description:
    // Connect to the database server.
    // Inputs:
    // server_name - network name of the server computer.
    // user_name - login name (leave as "" together with password for a trusted connection).
    // password - login password (leave as "" together with user_name for a trusted connection).
    // port - server port used with a login name.
    // Returns:
    // 0 for success.

    public int ConnectToServer(string server_name, string user_name, string password, int port = 1433)
    {
      // Save class variables for later use.

      _server_name = server_name;
      // These are stored before the connection is tried, so OpenDatabase uses them even if this
      // call fails.
      _user_name = user_name;
      _password = password;
      _port = port;

      OdbcConnectionStringBuilder stringbuilder = new OdbcConnectionStringBuilder();
      stringbuilder.Add("Driver", ODBC_driver ?? "");
      // The trusted branch sets no Encrypt keyword, unlike OpenDatabase.
      if (user_name == "" && password == "")
      {
        stringbuilder.Add("server", server_name ?? "");
        stringbuilder.Add("trusted_connection", "Yes");
      }
      else
      {
        stringbuilder.Add("server", string.Format("{0},{1}", server_name, port));
        stringbuilder.Add("uid", user_name ?? "");
        stringbuilder.Add("pwd", password ?? "");
        stringbuilder.Add("trusted_connection", "No");
        stringbuilder.Add("Encrypt", "Yes");
      } //if

      // Send connection information to the database server to open a connection to the server.
      // Don't open an actual database as a default.

      try
      {
        if (_conn != null && _conn.State == ConnectionState.Open)
          _conn.Close();
        // No database is named, so the server's default database for the login is used until
        // OpenDatabase is called.
        _conn = new OdbcConnection(stringbuilder.ConnectionString);
        _conn.Open();
      }
      catch (OdbcException e)
      {
        Message = e.Message;
        return -1;
      }
      catch (Exception e)
      {
        Message = e.Message;
        return -1;
      }
      return 0;
    } // ConnectToServer()

    //
    // Description:
    // Map the supplied object type (like ".CHM") to the database object table (like "chem").
    // Inputs:
    // object_type - the supplied object type (like ".CHM").
    // Returns:
    // The database object table (like "chem").

    private string GetObjectTableName(string object_type)
    {
      // Iterate through all predefined tables types.

      if (object_type == ".CHM")
        return "chem";
      else if (object_type == ".V")
        return "vessel";
      else if (object_type == ".SC")
        return "scenario";
      else if (object_type == ".SCD")
        return "scdata";
      else if (object_type == ".SIT")
        return "site";
      else if (object_type == ".SRF")
        return "ssurface";
      else if (object_type == ".TOX")
        return "toxic";
      else if (object_type == ".THM")
        return "thermal";
      else if (object_type == ".OP")
        return "overpressure";
      else if (object_type == ".SND")
        return "noise";
      else if (object_type == ".PID")
        return "pid";
      else if (object_type == ".RD")
        return "rd";
      else if (object_type == ".PRV")
        return "prv";
      else if (object_type == ".PSEG")
        return "pseg";
      else if (object_type == ".CVL")
        return "cvl";
      else if (object_type == ".CRD")
        return "crd";
      else if (object_type == ".PUMP")
        return "pump";
      else if (object_type == ".ORF")
        return "orf";
      else if (object_type == ".COMP")
        return "comp";
      else if (object_type == ".RXN")
        return "react";
      else if (object_type == ".PFR")
        return "pfrac";
      else if (object_type == ".STR")
        return "strm";
      else if (object_type == ".PEV")
        return "Protected Envelope Object";

      // Unrecognized type.

      return "";
    } // GetObjectTableName()

    //
    // Description:
    // Add an object to the appropriate database object table.
    // Inputs:
    // object_guid - the unique identifier for the object being saved.
    // object_name - object name.
    // object_type - object extention (like ".CHM" or "V").
    // object_desc - user supplied object description.
    // object_ods - path of the file that holds the OLE document stream.
    // author_name - name of the user that owns the object.
    // timedatestamp - the date and time to save in the database.
    // Returns:
    // 0 for success.

    public int AddObject(string object_guid, string object_name, string object_type, string object_desc, string object_ods,
      string author_name, string timedatestamp, string facility_name, string unit_name, string plant_locator_reference)
    {
      // Identify the database object table based on the IO file extention.

      string table_name = GetObjectTableName(object_type);
      // An unknown object type is refused before any file or SQL access is made.
      if (table_name == "")
        return -1;

      // Save the TDL file to the database object table using an SQL command string.

      try
      {
        // Create an SQL command string.

        string command_string = "insert into [" + table_name +
               "](object_guid, object_name, object_desc, object_ods, author_name, TimeStamp, facility_name, unit_name, plant_locator_reference) values(?, ?, ?, ?, ?, ?, ?, ?, ?)";

        // Add the values as explicit parameters (this is better than putting the data inline into the SQL command string).

        byte[] object_ods_array = File.ReadAllBytes(object_ods);
        // The parameters must be added in the same order as the columns in the insert. A duplicate
        // object_guid breaks the primary key, the insert throws, and the method returns -1.
        OdbcCommand command = new OdbcCommand(command_string);
        AddTextParameter(command, "object_guid", object_guid);
        AddTextParameter(command, "object_name", object_name);
        AddTextParameter(command, "object_desc", object_desc);
        command.Parameters.Add("object_ods", OdbcType.VarBinary);
        command.Parameters["object_ods"].Value = object_ods_array;
        AddTextParameter(command, "author_name", author_name);
        // The timestamp is sent as text and converted by the server into the datetime column, so
        // it must be in a format the server accepts.
        AddTextParameter(command, "TimeStamp", timedatestamp);
        AddTextParameter(command, "facility_name", facility_name);
        AddTextParameter(command, "unit_name", unit_name);
        AddTextParameter(command, "plant_locator_reference", plant_locator_reference);

        // Execute the command string to write the new record of the database object table.

        command.Connection = _conn;
        command.ExecuteNonQuery();
      }
      catch (OdbcException e)
      {
        Message = e.Message;
        return -1;
      }
      catch (Exception e)
      {
        Message = e.Message;
        return -1;
      }
      return 0;
    } // AddObject()

    //
    // Description:
    // Read a list of objects from the appropriate database object table.
    // Inputs:
    // object_list - after this methid fills this list, the client application can use it to retrieve the results.
    // object_type - the supplied object type (like ".CHM").
    // object_name - match this object_name pattern while searching if the value is not empty.
    // object_desc - match this object_desc pattern while searching if the value is not empty.
    // author_name - match this author_name pattern while searching if the value is not empty.
    // facility_name - match this facility_name pattern while searching if the value is not empty.
    // unit_name - match this unit_name pattern while searching if the value is not empty.
    // plant_locator_reference - match this plant_locator_reference pattern while searching if the value is not empty.
    // object_listing_filename - not currently used (leave this as "").
    // Returns:
    // 0 for success.

    public int GetObjectList(List<TealSqlRecord> object_list, string object_type, string object_name, string object_desc, string author_name,
      string facility_name, string unit_name, string plant_locator_reference, string object_listing_filename, bool wildCard)
    {
      // Identify the database object table based on the IO file extention.

      string table_name = GetObjectTableName(object_type);
      // Only types known to GetObjectTableName are searched; any other type returns -1 and leaves
      // object_list untouched.
      if (table_name == "")
        return -1;

      // Create an SQL command string that lists objects.

      string command_string = "select object_guid, object_name from [" + table_name + "]";

      // Build an array of fields to filter by if specified.

      List<string> matchList = new List<string>();
      // matchValues is kept parallel to matchList, so the values bind in the same order as the "?"
      // marks in the where clause.
      List<string> matchValues = new List<string>();
      // With wildCard set, SQL LIKE patterns apply; for example "P%" matches every name that
      // starts with P. Without it, only exact values match.
      string operand = wildCard ? "like" : "=";
      // Empty or null filters are skipped, so a call with no filters lists the whole table.
      if (!String.IsNullOrEmpty(object_name))
      {
        matchList.Add("object_name " + operand + " ?");
        matchValues.Add(object_name);
      }
      if (!String.IsNullOrEmpty(object_desc))
      {
        matchList.Add("object_desc " + operand + " ?");
        matchValues.Add(object_desc);
      }
      if (!String.IsNullOrEmpty(author_name))
      {
        matchList.Add("author_name " + operand + " ?");
        matchValues.Add(author_name);
      }
      if (!String.IsNullOrEmpty(facility_name))
      {
        matchList.Add("facility_name " + operand + " ?");
        matchValues.Add(facility_name);
      }
      if (!String.IsNullOrEmpty(unit_name))
      {
        matchList.Add("unit_name " + operand + " ?");
        matchValues.Add(unit_name);
      }
      if (!String.IsNullOrEmpty(plant_locator_reference))
      {
        matchList.Add("plant_locator_reference " + operand + " ?");
        matchValues.Add(plant_locator_reference);
      }

      // If there are any filters, then add them to the command string.

      if (matchList.Count > 0)
      {
        // Add filter fields to the command string.

        for (int i = 0; i < matchList.Count; i++)
        {
          // Filters are joined with "and", so a record must match every filter given.
          if (i == 0)
            command_string += " where ";
          else
            command_string += " and ";
          command_string += matchList[i];
        } //for

      } // if

      // Execute the command string and process each database record.

      using (OdbcCommand command = new OdbcCommand(command_string, _conn))
      {
        // The parameter names here are placeholders only; binding is by position.
        for (int i = 0; i < matchValues.Count; i++)
          AddTextParameter(command, "match" + i, matchValues[i]);

        // Database errors are not caught here and reach the caller as exceptions.
        using (OdbcDataReader reader = command.ExecuteReader())
        {
          while (reader.Read()) // Read each database record of the server file:
          {
            TealSqlRecord data = new TealSqlRecord();
            // GetString throws on NULL; this relies on both columns being NOT NULL in CreateTable.
            data.object_guid = reader.GetString(0);
            data.object_name = reader.GetString(1);
            // Results are appended, so records already in object_list are kept.
            object_list.Add(data);
          } // while
        } // reader
      } // command

      // No match still returns 0, with nothing added to the list.
      return 0;

    } // GetObjectList()

    //
    // Description:
    // Get an object from the appropriate database object table.
    // Inputs:
    // object_guid - the unique identifier for the object being saved.
    // object_type - the supplied object type (like ".CHM").
    // object_filename - save the downloaded object to this file.
    // Returns:
    // 0 for success.

    public int GetObject(string object_guid, string object_type, string object_filename)
    {
      // Get the database object table name from the object extension.

      string table_name = GetObjectTableName(object_type);

      // Read the object from the object table, get the IO file stream, and save it as a local file.

      string command_string =
        "select object_ods, object_name, object_desc, author_name, facility_name, unit_name, plant_locator_reference, timestamp" +
        " from [" + table_name + "] where object_guid = ?";
      // The table name is not checked first, so an unknown type reaches the server as an empty
      // table name and throws.
      using (OdbcCommand command = new OdbcCommand(command_string, _conn))
      {
        AddTextParameter(command, "object_guid", object_guid);
        using (OdbcDataReader reader = command.ExecuteReader())
        {
          // When no record matches, no file is written and 0 is still returned.
          if (reader.Read())
          {
            // The stream is read as a whole into memory before it is written to the file.
            byte[] file_data = (byte[])reader.GetValue(0);
            // Overwrites any existing file at object_filename.
            File.WriteAllBytes(object_filename, file_data);
            string object_name = reader.GetString(1);
          }
        } // reader
      } // command

      return 0;
    } // GetObject()


    //
    // Description:
    // Get an object lock from the appropriate database object table.
    // Inputs:
    // data is updated with these results.
    // Returns:
    // 0 for success.

    public int GetObjectLock(TealSqlRecord data)
    {
      // Get the database object table name from the object extension.

      string table_name = GetObjectTableName(data.object_type);

      // Read the object lock info from the object table.

      string command_string =
        "select locked, lock_user, lock_time, lock_duration" +
        " from [" + table_name + "] where object_guid = ?";
      // The caller must set data.object_type and data.object_guid before this call.
      using (OdbcCommand command = new OdbcCommand(command_string, _conn))
      {
        AddTextParameter(command, "object_guid", data.object_guid);
        using (OdbcDataReader reader = command.ExecuteReader())
        {
          if (reader.Read())
          {
            // A NULL locked column counts as unlocked (0).
            data.locked = reader.IsDBNull(0) ? 0 : reader.GetInt32(0);
            if (data.locked > 0)
            {
              // The lock fields are filled only while locked, so an unlocked record leaves any
              // earlier values in data unchanged.
              data.lock_user = reader.GetString(1);
              data.lock_time = reader.GetDateTime(2);
              data.lock_duration = reader.GetInt32(3);
            } //if
          }
          else
          {
            // -1 here means no record has this guid, not that the object is locked.
            return -1;
          } //if
        } // reader
      } // command

      return 0;
    } // GetObjectLock()

    //
    // Description:
    // Update an object in the appropriate database object table.
    // Inputs:
    // object_guid - the unique identifier for the object being saved.
    // object_name - object name.
    // object_type - object extention (like ".CHM" or "V").
    // object_desc - user supplied object description.
    // object_ods - path of the file that holds the OLE document stream ("" keeps the stored stream).
    // author_name - name of the user that owns the object.
    // timedatestamp - the date and time to save in the database.
    // Returns:
    // 0 for success.

    public int UpdateObject(string object_guid, string object_name, string object_type, string object_desc, string object_ods,
      string author_name, string timedatestamp,
      string facility_name, string unit_name, string plant_locator_reference)
    {
      // Identify the database object table based on the IO file extention.

      string table_name = GetObjectTableName(object_type);
      // The checks run in order: known type, existing table, then lock. The first one that fails
      // returns -1.
      if (table_name == "")
        return -1;

      // Verify that table exists.

      if (!TableExists(object_type))
      {
        // Message is set here, but not for an unknown type.
        Message = "Table does not exist";
        return -1;
      } //if

      // Verify that the object is not locked.

      if (CheckObjectLockStatus(object_guid, object_type) != 0)
      {
        // CheckObjectLockStatus has already put the lock holder and lock time into Message.
        return -1;
      } //if

      // Update the database object table record using an SQL command string.

      if (object_ods == "")
      {
        // Update other information.
        OdbcCommand command = new OdbcCommand("update [" + table_name + "] set object_name = ?" +
          ", object_desc = ?, author_name = ?, TimeStamp = ?" +
          ", facility_name = ?, unit_name = ?, plant_locator_reference = ?" +
          " where object_guid = ?");
        // The order must match the "?" marks in the update: six fields, then object_guid last for
        // the where clause.
        AddTextParameter(command, "object_name", object_name);
        AddTextParameter(command, "object_desc", object_desc);
        AddTextParameter(command, "author_name", author_name);
        AddTextParameter(command, "TimeStamp", timedatestamp);
        AddTextParameter(command, "facility_name", facility_name);
        AddTextParameter(command, "unit_name", unit_name);
        AddTextParameter(command, "plant_locator_reference", plant_locator_reference);
        AddTextParameter(command, "object_guid", object_guid);
        command.Connection = _conn;
        // A guid that matches no record updates nothing and still returns 0.
        command.ExecuteNonQuery();
      }
      else
      {
        // Create an SQL command string.

        string command_string = "update [" + table_name + "] set object_name = ?" +
          ", object_desc = ?, object_ods = ?, author_name = ?, TimeStamp = ?" +
          ", facility_name = ?, unit_name = ?, plant_locator_reference = ?" +
          " where object_guid = ?";

        // Add the values as explicit parameters (this is better than putting the data inline into the SQL command string).

        byte[] object_ods_array = File.ReadAllBytes(object_ods);
        // The order adds object_ods as the third parameter, matching its place in this update
        // statement.
        OdbcCommand command = new OdbcCommand(command_string);
        AddTextParameter(command, "object_name", object_name);
        AddTextParameter(command, "object_desc", object_desc);
        command.Parameters.Add("object_ods", OdbcType.VarBinary);
        command.Parameters["object_ods"].Value = object_ods_array;
        AddTextParameter(command, "author_name", author_name);
        AddTextParameter(command, "TimeStamp", timedatestamp);
        AddTextParameter(command, "facility_name", facility_name);
        AddTextParameter(command, "unit_name", unit_name);
        AddTextParameter(command, "plant_locator_reference", plant_locator_reference);
        AddTextParameter(command, "object_guid", object_guid);

        // Execute the command string to write the new record of the database object table.

        command.Connection = _conn;
        command.ExecuteNonQuery();
      } //if

      return 0;
    } // UpdateObject()

    //
    // Description:
    // Delete an object from the appropriate database object table.
    // Inputs:
    // object_guid - the unique identifier for the object being saved.
    // object_type - object extention (like ".CHM" or "V").
    // Returns:
    // 0 for success.

    public int DeleteObject(string object_guid, string object_type)
    {
      // Identify the database object table based on the IO file extention.

      string table_name = GetObjectTableName(object_type);
      // -1 covers an unknown type, a missing object, and a locked object alike; Message is set
      // only in the locked case.
      if (table_name == "")
        return -1;

      // Does the object exist?

      if (!ObjectExists(object_guid, object_type))
      {
        // It's ok that the object does not exist.
        return -1;
      }

      // Does somebody else have a lock on it?

      if (CheckObjectLockStatus(object_guid, object_type) != 0)
      {
        // It's ok that the object is locked by someone else.
        return -1;
      }

      // Create an SQL command string.

      string command_string = "delete from [" + table_name + "] where object_guid = ?";

      // Execute the command string to delete the record of the database object table.

      OdbcCommand command = new OdbcCommand(command_string);
      // The checks above and this delete run as separate commands, so the state can change between
      // them.
      AddTextParameter(command, "object_guid", object_guid);
      command.Connection = _conn;
      command.ExecuteNonQuery();
      return 0;
    } // DeleteObject()

    //
    // Description:
    // Lock an object in the appropriate database object table.
    // Inputs:
    // object_guid - the unique identifier for the object being saved.
    // object_type - object extention (like ".CHM" or "V").
    // number_of_days - this is the duration in days that the object will be locked.
    // user - name of the user applying the lock.
    // lock_time - YYYY-MM-DD HH:MM:SS string when the lock was applied.
    // Returns:
    // 0 for success.

    public int LockObject(string object_guid, string object_type, int number_of_days, string user, string lock_time)
    {
      // Identify the database object table based on the IO file extention.

      string table_name = GetObjectTableName(object_type);
      // The lock does not check for an existing lock; it overwrites lock_user, lock_time and
      // lock_duration.
      if (table_name == "")
        return -1;

      // Update the database object table record using an SQL command string.

      string command_string = string.Format("update [{0}] set locked = 1, lock_user = ?, lock_time = ?, lock_duration = ? where object_guid = ?",
        table_name);

      // Execute the command string to write the new record of the database object table.

      OdbcCommand command = new OdbcCommand(command_string);
      AddTextParameter(command, "lock_user", user);
      AddTextParameter(command, "lock_time", lock_time);
      // The duration is in whole days; CheckObjectLockStatus treats it as lock_time plus that many
      // days.
      command.Parameters.Add("lock_duration", OdbcType.Int).Value = number_of_days;
      AddTextParameter(command, "object_guid", object_guid);
      command.Connection = _conn;
      command.ExecuteNonQuery();
      return 0;
    } // LockObject()

    //
    // Description:
    // Unlock an object in the appropriate database object table.
    // Inputs:
    // object_guid - the unique identifier for the object being saved.
    // object_type - object extention (like ".CHM" or "V").
    // user - name of the user removing the lock.
    // Returns:
    // 0 for success.

    public int UnlockObject(string object_guid, string object_type, string user)
    {
      // Identify the database object table based on the IO file extention.

      string table_name = GetObjectTableName(object_type);
      // Any user can unlock; the user value is only written into lock_user.
      if (table_name == "")
        return -1;

      // Update the database object table record using an SQL command string.

      string command_string = "update [" + table_name + "] set locked = 0, lock_user = ?, lock_time = null, lock_duration = 0 where object_guid = ?";

      // Execute the command string to write the new record of the database object table.

      OdbcCommand command = new OdbcCommand(command_string);
      // lock_time becomes NULL and locked becomes 0, so later checks see the object as unlocked.
      AddTextParameter(command, "lock_user", user);
      AddTextParameter(command, "object_guid", object_guid);
      command.Connection = _conn;
      command.ExecuteNonQuery();
      return 0;
    } // Unlock Object()


    //
    // Description:
    // Find out if an object exists in the appropriate database object table.
    // Inputs:
    // object_guid - the unique identifier for the object being saved.
    // object_type - object extention (like ".CHM" or "V").
    // Returns:
    // True if the requested object exists.

    public bool ObjectExists(string object_guid, string object_type)
    {
      // Identify the database object table based on the IO file extention.

      string table_name = GetObjectTableName(object_type);
      // An unknown type reports false instead of throwing.
      if (table_name == "")
        return false;

      // Create an SQL command string that queries the database object table.

      string command_string = "select 1 from [" + table_name + "] where object_guid = ?";

      // Execute the command string; any returned record means the object exists.

      using (OdbcCommand command = new OdbcCommand(command_string, _conn))
      {
        AddTextParameter(command, "object_guid", object_guid);
        using (OdbcDataReader reader = command.ExecuteReader())
        {
          // One row is enough; the primary key allows at most one row per guid.
          if (reader.Read()) // Read each server file record:
            return true;
        } // reader
      } // command
      return false;
    } // ObjectExists()

    //
    // Description:
    // Create default object tables.
    // Returns:
    // 0 for success.

    public int CreateObjectTables()
    {
      // All the object types that need to be supported.

      if (CreateObjectTable(".CHM") != 0) return -1;
      // The first failure stops the loop, so tables created before it stay in place. Running it
      // again fails on the first table that already exists.
      if (CreateObjectTable(".V") != 0) return -1;
      if (CreateObjectTable(".SC") != 0) return -1;
      if (CreateObjectTable(".SIT") != 0) return -1;
      if (CreateObjectTable(".SRF") != 0) return -1;
      if (CreateObjectTable(".TOX") != 0) return -1;
      if (CreateObjectTable(".THM") != 0) return -1;
      if (CreateObjectTable(".OP") != 0) return -1;
      if (CreateObjectTable(".SND") != 0) return -1;
      if (CreateObjectTable(".PID") != 0) return -1;
      if (CreateObjectTable(".RD") != 0) return -1;
      if (CreateObjectTable(".PRV") != 0) return -1;
      if (CreateObjectTable(".PSEG") != 0) return -1;
      if (CreateObjectTable(".CVL") != 0) return -1;
      if (CreateObjectTable(".CRD") != 0) return -1;
      if (CreateObjectTable(".PUMP") != 0) return -1;
      if (CreateObjectTable(".ORF") != 0) return -1;
      if (CreateObjectTable(".COMP") != 0) return -1;
      if (CreateObjectTable(".RXN") != 0) return -1;
      if (CreateObjectTable(".PFR") != 0) return -1;
      if (CreateObjectTable(".STR") != 0) return -1;
      if (CreateObjectTable(".PEV") != 0) return -1;
      return 0;
    } // CreateObjectTables()

    //
    // Description:
    // Delete default object tables.
    // Returns:
    // 0 for success.

    public int DeleteObjectTables()
    {
      // All the object types that need to be supported.

      if (DeleteObjectTable(".CHM") != 0) return -1;
      // The first missing table stops the loop, so the remaining tables are left undropped.
      if (DeleteObjectTable(".V") != 0) return -1;
      if (DeleteObjectTable(".SC") != 0) return -1;
      if (DeleteObjectTable(".SIT") != 0) return -1;
      if (DeleteObjectTable(".SRF") != 0) return -1;
      if (DeleteObjectTable(".TOX") != 0) return -1;
      if (DeleteObjectTable(".THM") != 0) return -1;
      if (DeleteObjectTable(".OP") != 0) return -1;
      if (DeleteObjectTable(".SND") != 0) return -1;
      if (DeleteObjectTable(".PID") != 0) return -1;
      if (DeleteObjectTable(".RD") != 0) return -1;
      if (DeleteObjectTable(".PRV") != 0) return -1;
      if (DeleteObjectTable(".PSEG") != 0) return -1;
      if (DeleteObjectTable(".CVL") != 0) return -1;
      if (DeleteObjectTable(".CRD") != 0) return -1;
      if (DeleteObjectTable(".PUMP") != 0) return -1;
      if (DeleteObjectTable(".ORF") != 0) return -1;
      if (DeleteObjectTable(".COMP") != 0) return -1;
      if (DeleteObjectTable(".RXN") != 0) return -1;
      if (DeleteObjectTable(".PFR") != 0) return -1;
      if (DeleteObjectTable(".STR") != 0) return -1;
      if (DeleteObjectTable(".PEV") != 0) return -1;
      return 0;
    } // DeleteObjectTables()


    //
    // Description:
    // Create an object table for a specific object type.
    // Inputs:
    // object_type - the supplied object type (like ".CHM").
    // Returns:
    // 0 for success.

    public int CreateObjectTable(string object_type)
    {
      // Identify the database object table based on the IO file extention.

      string table_name = GetObjectTableName(object_type);

      // Create one table.

      return CreateTable(table_name);
    } // CreateObjectTable()

    //
    // Description:
    // CreateObjectTable recode - insert an object table into the database.
    // Inputs:
    // table_name - the table name is needed to create this table.
    // Returns:
    // 0 for success.

    private int CreateTable(string table_name)
    {
      // Any failure, including a table that already exists, returns -1 with the reason in Message.
      try
      {
        // Copy size limits from the client application.

        int OBJECT_GUID_SIZE = 128;
        // Every text column except object_guid shares this length of 128 characters.
        int FIELD_SIZE = 128;

        // Create an SQL command string for the new database object table.

        string command_string = "CREATE TABLE [" + table_name + "]";
        command_string += string.Format(" (object_guid nvarchar({0}) NOT NULL", OBJECT_GUID_SIZE);
        command_string += string.Format(", object_name nvarchar({0}) NOT NULL", FIELD_SIZE);
        command_string += string.Format(", object_desc nvarchar({0})", FIELD_SIZE);
        // varbinary(max) holds the whole document stream of any size in one column.
        command_string += ", object_ods varbinary(max)";
        command_string += string.Format(", author_name nvarchar({0})", FIELD_SIZE);
        command_string += string.Format(", facility_name nvarchar({0})", FIELD_SIZE);
        command_string += string.Format(", unit_name nvarchar({0})", FIELD_SIZE);
        command_string += string.Format(", plant_locator_reference nvarchar({0})", FIELD_SIZE);
        // The lock columns allow NULL. Readers treat NULL locked as unlocked.
        command_string += ", locked int";
        command_string += ", lock_time datetime";
        command_string += ", lock_duration int";
        command_string += string.Format(", lock_user nvarchar({0})", FIELD_SIZE);
        command_string += ", TimeStamp datetime)";

        // Create the new database object table.

        OdbcCommand command = new OdbcCommand(command_string);
        command.Connection = _conn;
        // The table is created first and the primary key added second; if the key step fails, the
        // table remains without a key.
        command.ExecuteNonQuery();

        // Create an SQL command string for a primary key.

        string command_string2 = "ALTER TABLE [" + table_name + "] ADD CONSTRAINT [PK_" +
          table_name + "] PRIMARY KEY (object_guid)";

        // Create the primary key.

        command.CommandText = command_string2;
        // The key makes object_guid unique, which the single-row reads by guid rely on.
        command.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        Message = e.Message;
        return -1;
      }
      return 0;
    } // CreateTable()

    //
    // Description:
    // Delete an object table from the database.
    // Inputs:
    // object_type - the object type of the table (like ".CHM").
    // Returns:
    // 0 for success.

    public int DeleteObjectTable(string object_type)
    {
      // Verify that Table exists.

      if (!TableExists(object_type))
      {
        // The check uses the schema of the open connection, so a closed connection also reports
        // "does not exist".
        Message = "Table " + object_type + " does not exist";
        return -1;
      } //if

      // Identify the database object table based on the IO file extention.

      string table_name = GetObjectTableName(object_type);

      // Drop/Delete one table.

      return DeleteTable(table_name);
    } // DeleteObjectTable()


    //
    // Description:
    // DeleteObjectTable recode - remove an object table from the database.
    // Inputs:
    // table_name - the table name is needed to delete this table.
    // Returns:
    // 0 for success.

    public int DeleteTable(string table_name)
    {
      // Unlike CreateTable, this escapes "]" in the name so it stays a single bracketed
      // identifier.
      try
      {
        // Create an SQL command string for the table.

        string command_string = "DROP TABLE [" + table_name.Replace("]", "]]") + "]";

        // Drop/Erase the database object table.

        OdbcCommand command = new OdbcCommand(command_string);
        // DeleteTable is public and takes a raw table name, not an object type.
        command.Connection = _conn;
        command.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        Message = e.Message;
        return -1;
      }
      return 0;
    } // DeleteTable()

    //
    // Description:
    // Execute a shaped SQL execution statement such as an insert or delete operation.
    // Inputs:
    // command - SQL text to execute.
    // Returns:
    // >= 0 - successful execution provides the number of records affected.
    // -1 Execution failed.

    public int ExecuteCommand(string sql_string)
    {
      try
      {
        OdbcCommand command = new OdbcCommand(sql_string);
        command.Connection = _conn;
        // Returns the affected row count; statements that affect no rows may return -1, which
        // looks the same as a failure.
        return command.ExecuteNonQuery();
      }
      catch (OdbcException e)
      {
        Message = e.Message;
        return -1;
      }
      catch (Exception e)
      {
        Message = e.Message;
        return -1;
      }
    } // ExecuteCommand()


    //
    // Description:
    // Execute a shaped SQL query statement such as a select operation.
    // Inputs:
    // command - SQL text to execute.
    // Returns:
    // A data reader for the results, or null if execution failed.

    public DbDataReader ExecuteReader(string sql_string)
    {
      try
      {
        OdbcCommand command = new OdbcCommand(sql_string);
        command.Connection = _conn;
        // The caller owns the reader and must dispose it. While it is open, the shared connection
        // may refuse other commands.
        return command.ExecuteReader();
      }
      catch (OdbcException e)
      {
        Message = e.Message;
        // null means failure; the reason is in Message.
        return null;
      }
      catch (Exception e)
      {
        Message = e.Message;
        return null;
      }
    } // ExecuteReader()


    //
    // Description:
    // Description: Create a new database. Be sure to drop/delete any existing logins for the program or the create
    // database operation will fail. See SQL specification for argument details.
    // Inputs:
    // database_name - the name of a database to create.
    // Returns:
    // 0 for success.

    public int CreateDatabase(string database_name)
    {
      try
      {
        // Create an SQL command string for the new database.

        string command_string = "CREATE DATABASE [" + database_name.Replace("]", "]]") + "]";

        // Create the new database.

        OdbcCommand command = new OdbcCommand(command_string);
        // Runs on the current connection, so the login must have rights to create a database.
        command.Connection = _conn;
        command.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        Message = e.Message;
        return -1;
      }
      return 0;
    } // CreateDatabase()

    //
    // Description:
    // Delete a database from the list of databases that may be managed by the current database.
    // Inputs:
    //  database_name - see SQL specification for argument details.
    // Returns:
    // 0 for success.

    public int DeleteDatabase(string database_name)
    {
      try
      {
        // Create an SQL command string for the database to drop/delete.

        string command_string = "DROP DATABASE [" + database_name.Replace("]", "]]") + "]";

        // Drop/Erase the database.

        OdbcCommand command = new OdbcCommand(command_string);
        // Fails while the database is in use, including when this connection has it open.
        command.Connection = _conn;
        command.ExecuteNonQuery();
      }
      catch (Exception e)
      {
        Message = e.Message;
        return -1;
      }
      return 0;
    } // DeleteDatabase()

    //
    // Description:
    // Search for object table with a given type.
    // Inputs:
    // object_type - the object_type of an object table that we would like to query.
    // Returns:
    // True if the requested object table exists.

    public bool TableExists(string object_type)
    {
      // Verify that database is open.

      if (_conn != null && _conn.State == ConnectionState.Open)
      {
        // Identify the database object table based on the IO file extention.

        string table_name = GetObjectTableName(object_type);

        // Look at all tables.

        DataTable tables = _conn.GetSchema(System.Data.Odbc.OdbcMetaDataCollectionNames.Tables);
        // Walks every table the connection reports, so the cost grows with the number of tables.
        foreach (DataRow row in tables.Rows)
        {
          // Table names are compared case insensitively.
          if (String.Compare(table_name, row["table_name"].ToString(), true) == 0)
          {
            return true;
          } //if
        } //foreach
      } //if
        
      return false;
    } // TableExists()

    //
    // Description:
    // Check if the specified object is locked.
    // Inputs:
    // object_guid - the unique identifier for the object being saved.
    // object_type - object extention (like ".CHM" or "V").
    // Returns:
    // 0 if object is not locked.
    // -1 if object is locked.

    public int CheckObjectLockStatus(string object_guid, string object_type)
    {
      // Search the object table.
      string table_name = GetObjectTableName(object_type);
      // The type is not validated; an unknown type throws instead of returning -1.
      string command_string = "select locked, lock_user, lock_time, lock_duration, object_name from [" +
        table_name + "] where object_guid = ?";
      using (OdbcCommand command = new OdbcCommand(command_string, _conn))
      {
        AddTextParameter(command, "object_guid", object_guid);
        using (OdbcDataReader reader = command.ExecuteReader())
        {
          if (reader.Read())
          {
            // A NULL locked column counts as unlocked.
            int object_locked = reader.IsDBNull(0) ? 0 : (int)reader.GetValue(0);
            if (object_locked > 0)
            {
              string user = (string)reader.GetValue(1);
              DateTime lock_time = (DateTime)reader.GetValue(2);
              int lock_duration = (int)reader.GetValue(3);

              // Check how long the object has been locked.
              DateTime now_time = DateTime.UtcNow;
              // lock_time is compared with UtcNow, so stored lock times must be in UTC.
              TimeSpan diff_time = now_time.Subtract(lock_time);
              // Example: with lock_duration 3 and a lock set 2 days ago, 2 < 3 and the object
              // stays locked. At 3 days plus one tick it counts as free.
              TimeSpan lock_time_span = new TimeSpan(lock_duration, 0, 0, 0);
              // An expired lock is only ignored here; the columns are not cleared, so
              // GetObjectLock still reports it.
              if (diff_time > lock_time_span)
              {
                // Lock time has expired for the object, the lock does not exist.
                return 0;

              }
              else
              {
                // Lock time has not expired.
                string formatted_time = lock_time.ToString();
                // The object name is read only to build the message.
                string object_name = reader.GetString(4);
                // Message is set only on this path, which returns -1.
                Message = $"Object {object_name} is locked by user {user} for {lock_duration} days since {formatted_time}";
                return -1;
              } //if
            } //if
          }
        } // reader
      } // command
      // Object is not locked.
      return 0;
    } // CheckObjectLockStatus()

  } //TealSql
} // calnoVio.DBObj
