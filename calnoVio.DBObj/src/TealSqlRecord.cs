using System;

namespace calnoVio.DBObj
{
	/// <summary>
	/// One row of a TealSql object table.
	/// </summary>
	public class TealSqlRecord
	{
		public string object_guid;
		public string object_name;
		public string object_type;
		public string lock_user;
		public int locked;
		public int lock_duration;
		public DateTime lock_time;
	}
}
