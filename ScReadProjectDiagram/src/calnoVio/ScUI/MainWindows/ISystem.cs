/*
 * Contract for a named system with a read-only description and class ID.
 */
namespace calnoVio.ScUI.MainWindows
{
	public interface ISystem
	{
		string Name { get; set; }
		string Description { get; }
		double ClassID { get; }
	}
}
