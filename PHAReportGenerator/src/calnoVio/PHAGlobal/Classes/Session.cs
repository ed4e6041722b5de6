/*
 * Holds one session's date, start time, duration and attendee list, and formats its date and time
 * as display text.
 */
using System;
using System.Collections.Generic;

namespace calnoVio.PHAGlobal.Classes
{
	public class Session
	{
		public DateTime SessionDate { get; set; }

        public TimeSpan SessionTime { get; set; }
			
		public long SessionTimeticks { get; set; }

		public int Duration { get; set; }

        public List<SessionAttendance> Attendees { get; set; }

		public string SessionDateString { get; set; }

		public Session()
        {
			Attendees = new List<SessionAttendance>();
        }

		public string DisplayString()
		{
			// Wrapping the TimeSpan in a DateTime lets the 12-hour "hh:mm:ss tt" format apply, so
			// 14:30 gives "02:30:00 PM"; a negative SessionTime would throw.
			return SessionDateString + " " + new DateTime(this.SessionTime.Ticks).ToString("hh:mm:ss tt");
		}

		public override string ToString()
		{
			return this.SessionDate.ToShortDateString() + " " + new DateTime(this.SessionTime.Ticks).ToString("hh:mm:ss tt");
		}
	}
}
