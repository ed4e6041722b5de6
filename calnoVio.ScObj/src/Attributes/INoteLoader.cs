/*
 * Declares a loader that fills a property of an object, found by reflection, as one string or a
 * list.
 */
using System.Reflection;

namespace calnoVio.ScObj.Attributes
{
    internal interface INoteLoader
    {
        void LoadString(object obj, string entryPattern, PropertyInfo info);
        void LoadList(object obj, string entryPattern, PropertyInfo info);
    }
}
