/*
 * Callback that receives the DocumentWalker and the object it visited, and returns a bool.
 */
namespace calnoVio.Report.Tools
{
    public delegate bool ElementVisitedEventHandler(DocumentWalker sender, object visitedObject);
}
