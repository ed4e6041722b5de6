/*
 * Records one team member's attendance text for a study node.
 */
namespace calnoVio.PHAGlobal.Classes
{
    public class SessionAttendance
	{
		public StudyNode Node { get; set; }
		
		public TeamMember Member { get; set; }
		
		public string Attendance { get; set; }
	}
}
