using calnoVio.ioUnit;
using calnoVio.ScObj.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Documents;
using System.Windows.Markup;

namespace calnoVio.Report.Tools
{

    //This class is used to Wire general sizing object into xml
    //The xml will have format like below
    //<Paragraph>PW_Inlet: @PW_Inlet</Paragraph>
    //<Paragraph>NativeElevation: @:uElevationFall</Paragraph>
    //<Paragraph>CalculateElevation: @:dElevationFall:uProcessLen</Paragraph>
    //     PW_Inlet: 30 psia
    //     NativeElevation: ft
    //     CalculateElevation: 
    internal static class ObjectHelper
    {
        /// <summary>
        /// Pairs a replacement dictionary with a data object so both can travel in the walker's
        /// single Tag.
        /// </summary>
        private class DictObjectPair
        {
            public Dictionary<string, string> Dict { get; private set; }
            public object Data { get; private set; }

            public DictObjectPair(Dictionary<string, string> dict, object data)
            {
                this.Dict = dict;
                this.Data = data;
            }
        }

        /// <summary>
        /// Replaces only unit placeholders (@:u, @:d, @:t) in every Run under the element; values
        /// and dictionary keys are left as they are.
        /// </summary>
        public static void WireUnit<T>(this T textElm) where T : TextElement
        {
            DocumentWalker walker = new DocumentWalker();
            walker.ElementVisited += new ElementVisitedEventHandler(walker_UnitVisited);
            walker.Walk<T>(textElm);
        }

        public static void WireObject<T, T2>(this T txtElm, T2 data)
            where T : TextElement
            where T2 : ScObj.ReadonlyObject
        {
            var w = new DocumentWalker() { Tag = data };
            w.ElementVisited += new ElementVisitedEventHandler(walker_ElementVisitedWithObject);
            w.Walk<T>(txtElm);
        }

        public static void WireDict<T>(this T textElm, Dictionary<string, string> dict)
            where T : TextElement
        {
            var w = new DocumentWalker() { Tag = dict };
            w.ElementVisited += new ElementVisitedEventHandler(walker_ElementVisitedWithDict);
            w.Walk<T>(textElm);
        }

        public static void WireDictObject<T, T2>(this T textElm, Dictionary<string, string> dict, T2 data)
            where T : TextElement
            where T2 : ScObj.ReadonlyObject
        {
            var w = new DocumentWalker() { Tag = new DictObjectPair(dict, data) };
            w.ElementVisited += new ElementVisitedEventHandler(walker_ElementVisitedWithDictObject);
            w.Walk<T>(textElm);
        }


        /// <summary>
        /// Returning false from every handler is what all these visitors do, so nothing is cut
        /// short by a handler.
        /// </summary>
        static bool walker_UnitVisited(DocumentWalker sender, object visitedObject)
        {
            if (visitedObject is Run)
            {
                MatchUnit(visitedObject as Run);
            }

            return false;
        }


        /// <summary>
        /// The object pass runs before the unit pass, so "@:uX" is never read as a property: @(\w+)
        /// cannot match "@:" because ':' is not a word character.
        /// </summary>
        static bool walker_ElementVisitedWithObject(DocumentWalker sender, object visitedObject)
        {
            if (visitedObject is Run)
            {
                Run run = visitedObject as Run;

                //Handle Object
                MatchObject(sender.Tag, run);

                //Handle Unit
                MatchUnit(run);
            }

            return false;
        }

        /// <summary>
        /// A Run that gets any dictionary replacement skips unit handling, so units in that Run
        /// stay unexpanded.
        /// </summary>
        static bool walker_ElementVisitedWithDict(DocumentWalker sender, object visitedObject)
        {
            if (visitedObject is Run)
            {
                Run run = visitedObject as Run;
                if (MatchDict(sender.Tag as Dictionary<string, string>, run))
                {
                    return false;
                }

                //Handle Unit
                MatchUnit(run);
            }

            return false;
        }

        /// <summary>
        /// Runs without '@' are skipped early. Order is dictionary, then object, then unit, and the
        /// first step that reports a match ends the handling of that Run.
        /// </summary>
        static bool walker_ElementVisitedWithDictObject(DocumentWalker sender, object visitedObject)
        {
            if (visitedObject is Run)
            {
                Run run = visitedObject as Run;
                if (!run.Text.Contains('@'))
                { return false; }

                DictObjectPair pair = sender.Tag as DictObjectPair;

                //Handle Dict first
                if (MatchDict(pair.Dict, run))
                {
                    return false;
                }

                //After Dict, handle Object
                if (MatchObject(pair.Data, run))
                {
                    return false;
                }

                //At last, handle Unit
                MatchUnit(run);
            }

            return false;
        }

        public static bool MatchObject(object obj, Run run)
        {
            string text = run.Text;
            // has_Matched is set before the lookup, so an unknown or null property still counts as
            // matched and stops later unit handling.
            bool has_Matched = false;

            //Find all patterns @paramter
            for (var mat = Regex.Match(text, @"@(\w+)"); mat.Success; mat = mat.NextMatch())
            {
                has_Matched = true;
                string indicator = mat.Value;
                string ph = mat.Groups[1].Value;

                //Find parameter in object
                var type = obj.GetType();
                // The lookup is by exact, case-sensitive name. A type with several public
                // properties of that name takes the first one listed.
                PropertyInfo prop = null;
                foreach (var p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (p.Name == ph)
                    { prop = p; break; }
                }
                if (prop == null)
                {
                    Messenger.Show($"Cannot find the property {ph} for type {type.Name}", true, true);
                    // A missing property shows a message and leaves a visible error marker in the
                    // text instead of throwing, so the rest of the report still builds.
                    run.Text = ReplaceToken(run.Text, indicator, "*** ERROR VALUE ***");
                    continue;
                }
                object val = prop.GetValue(obj, null);
                if (val == null)
                {
                    Messenger.Show($"The property {ph} of type {type.Name} is null", true, true);
                    run.Text = ReplaceToken(run.Text, indicator, "*** ERROR - NULL VALUE ***");
                    continue;
                }

                //First, try ScAttribute
                ScAttribute attrib = ScObj.ScBaseObject.GetAttrib(prop);
                if (attrib != null)
                {
                    run.Text = ReplaceToken(run.Text, indicator, attrib.ToStr(val));
                    continue;
                }

                //Second, try ScFormatAttribute
                ScFormatAttribute format = AttributeHelper.GetOnlyAttribute<ScFormatAttribute>(prop);
                if (format != null)
                {
                    run.Text = ReplaceToken(run.Text, indicator, format.ToStr(val));
                }
                else
                {
                    run.Text = ReplaceToken(run.Text, indicator, val.ToString());
                }
            }

            return has_Matched;
        }

        private static string ReplaceToken(string text, string token, string value)
        {
            return Regex.Replace(text, Regex.Escape(token) + @"(?!\w)", m => value);
        }

        public static bool MatchDict(Dictionary<string, string> dict, Run run)
        {
            string text = run.Text;
            Match mat = Regex.Match(text, @"@(\w+)");
            string val;
            bool has_Matched = false;
            for (; mat.Success; mat = mat.NextMatch())
            {
                // Replace swaps every occurrence of that placeholder, so a placeholder that
                // appears twice is handled by its first match.
                if (dict.TryGetValue(mat.Value, out val))
                {
                    text = ReplaceToken(text, mat.Value, val);
                    has_Matched = true;
                }
            }
            if (has_Matched)
            {
                run.Text = text;
            }
            return has_Matched;
        }

        //@:u{UnitTypeName} will be translated to the current unit(1 unit)
        //@:d{UnitTypeName1}:{UnitTypeName2} will be translated to the composite unit(2 unit)
        public static bool MatchUnit(Run run)
        {
            // The three forms are tried as separate passes, and once a pass matches the later
            // forms are not looked at. For "@:uP @:dMass:Time" only @:uP is expanded.
            string text = run.Text;

            //Get all unit type name @:uMass
            Match mat = Regex.Match(text, @"@:u(\w+)");
            bool has_Matched = false;
            while (mat.Success)
            {
                has_Matched = true;
                string ph = mat.Groups[1].Value;
                //Find unit type and set unit
                run.Text = ReplaceToken(run.Text, mat.Value, UnitHelper.GetCurrentUnitDisplay(ph));
                mat = mat.NextMatch();
            }

            if (has_Matched)
                return true;

            //Dual @:d{UnitTypeName1}:{UnitTypeName2} will be translated to the composite unit(2 unit)
            mat = Regex.Match(text, @"@:d(\w+):(\w+)");
            // Only the first @:d occurrence is replaced, and the replacement is applied to the
            // original text.
            if (mat.Success)
            {
                string result = UnitHelper.GetCompositeUnitDisplay(mat.Groups[1].Value, mat.Groups[2].Value);
                run.Text = text.Replace(mat.Value, result);
                return true;
            }

            mat = Regex.Match(text, @"@:t(\w+):(\w+):(\w+)");
            if (mat.Success)
            {
                string result = UnitHelper.GetTripleUnitDisplay(mat.Groups[1].Value, mat.Groups[2].Value, mat.Groups[3].Value);
                run.Text = text.Replace(mat.Value, result);
                return true;
            }

            return false;
        }

        //This method uses the first row of the given TableRowGroup as a template.
        //In this row, there should be fields such as "@flowLoss", "@velLen".
        //For each row, we need to get a list of flowLoss together with a list of velLen.
        //Then, we put corresponding values in each row, and finally we clear the whole TableRowGroup.
        //After clearing the TableRowGroup, we put back the modified rows.
        public static void WireList(TableRowGroup trg, object obj, int count, List<string> formatList)
        {
            // Throws if trg has no rows. The first row is serialized to XAML so each copy can be
            // rebuilt by string substitution.
            TableRow row_Template = trg.Rows[0];
            string template = XamlWriter.Save(row_Template);

            //Remove the template
            trg.Rows.Clear();

            //Cache to avoid reflection every time
            List<Tuple<string, object>> nameValList = new List<Tuple<string, object>>();

            //Process each variable, and extract the corresponding list.
            Type type = obj.GetType();
            // The placeholder "@flowLoss" reads the property "flowLossList". A missing property
            // throws, unlike MatchObject, which marks the error and goes on.
            for (Match mat = Regex.Match(template, @"@(\w+)"); mat.Success; mat = mat.NextMatch())
            {
                //mat.Value will be like "@flowLoss".
                //We only need "flowLoss", so extract it.
                string indicator = mat.Value;
                string ph = mat.Groups[1].Value + "List";

                //Find parameter in sizing output object
                PropertyInfo prop = null;
                foreach (var p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public))
                {
                    if (p.Name == ph)
                    { prop = p; break; }
                }
                if (prop == null)
                { throw new ApplicationException(string.Format("Cannot find the property {0} for type {1}", ph, type.Name)); }
                object val = prop.GetValue(obj, null);
                // If a placeholder appears twice in the template, it is added twice, and the
                // second Replace finds nothing left to replace.
                nameValList.Add(Tuple.Create(indicator, val));
            }

            //Add specified number of rows, using the template
            for (int i = 0; i < count; i++)
            {
                string temp_SingleRow = template;

                // formatList is used in placeholder order, and the index moves on only when a
                // value is written. For row i, a short list takes no format, so later columns
                // shift onto earlier formats.
                int index_Format = 0;

                foreach (var tup in nameValList)
                {
                    string indicator = tup.Item1;
                    object val = tup.Item2;

                    if (val is List<double>)
                    {
                        List<double> list = val as List<double>;
                        if (list.Count > i)
                            temp_SingleRow = ReplaceToken(temp_SingleRow, indicator, list[i].ToString(formatList[index_Format++]));
                        else
                            //NOTE: if the list is not long enough, we do not throw an exception.
                            temp_SingleRow = ReplaceToken(temp_SingleRow, indicator, "");
                    }
                    else if (val is List<Quantity>)
                    {
                        List<Quantity> list = val as List<Quantity>;
                        if (list.Count > i)
                            temp_SingleRow = ReplaceToken(temp_SingleRow, indicator, list[i].Val.ToString(formatList[index_Format++]));
                        else
                            //NOTE: if the list is not long enough, we do not throw an exception.
                            temp_SingleRow = ReplaceToken(temp_SingleRow, indicator, "");
                    }
                    else
                    {
                        throw new ApplicationException(string.Format("From WireList: Parameter {0} is not valid!", indicator));
                    }
                }

                //Re-generate the row from the new string
                row_Template = XamlReader.Parse(temp_SingleRow) as TableRow;
                trg.Rows.Add(row_Template);
            }
        }

        //This method uses the first row of the given TableRowGroup as a template.
        //In this row, there should be fields such as "@flowLoss", "@velLen".
        //For each row, we get the corresponding values from the dict (with keys like "@flowLoss", "@velLen", ...)
        public static void WireList(TableRowGroup trg, Dictionary<string, List<string>> dataDict, int count)
        {
            TableRow row_Template = trg.Rows[0];
            string template = XamlWriter.Save(row_Template);

            //Remove the template
            trg.Rows.Clear();

            List<string> keysInTemplate = new List<string>();
            for (Match mat = Regex.Match(template, @"@(\w+)"); mat.Success; mat = mat.NextMatch())
            {
                //mat.Value will be like "@flowLoss".
                string indicator = mat.Value;

                keysInTemplate.Add(indicator);
            }

            //Add specified number of rows, using the template
            for (int i = 0; i < count; i++)
            {
                string temp_SingleRow = template;
                foreach (string k in keysInTemplate)
                {
                    List<string> list;
                    if (!dataDict.TryGetValue(k, out list))
                    {
                        throw new ApplicationException(string.Format("From ObjectHelper.WireList: cannot find {0} in dict!", k));
                    }

                    if (list.Count > i)
                        temp_SingleRow = ReplaceToken(temp_SingleRow, k, System.Security.SecurityElement.Escape(list[i]));
                    else
                        //NOTE: if the list is not long enough, we do not throw an exception.
                        temp_SingleRow = ReplaceToken(temp_SingleRow, k, "");
                }

                //Re-generate the row from the new string
                row_Template = XamlReader.Parse(temp_SingleRow) as TableRow;
                trg.Rows.Add(row_Template);
            }
        }
    }
}
