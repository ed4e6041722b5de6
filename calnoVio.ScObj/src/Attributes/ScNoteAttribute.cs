/*
 * Fills a string or List<string> property from a run of numbered database entries. The entry name
 * passed to Read is a format pattern whose {0} is replaced by a counter. The IntLoader chosen
 * through the Loader property starts the counter at 0 or 1 and stops at the first number with no
 * entry. It either drops or keeps entries whose trimmed description is empty. The string form
 * joins the descriptions as lines, and the list form keeps one item per entry.
 */
using calnoVio.DBObj;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace calnoVio.ScObj.Attributes
{
    /// <summary>
    /// Attribute  is used for indicated usage of lists in ScObj
    /// </summary>
    public class ScNoteAttribute : ScAttribute
    {
        #region fields
        /// <summary>
        /// One shared loader per NoteEnum value; a Loader value missing from this table makes Read
        /// throw KeyNotFoundException.
        /// </summary>
        static readonly Dictionary<NoteEnum, INoteLoader> dict = new Dictionary<NoteEnum, INoteLoader>()
        {
            { NoteEnum.IntLoader0,new IntLoader(0) },
            { NoteEnum.IntLoader0KeepEmpty, new IntLoader(0,true) },
            { NoteEnum.IntLoader1, new IntLoader(1) },
            { NoteEnum.IntLoader1KeepEmpty, new IntLoader(1, true) },
        };

        NoteEnum loader;
        #endregion

        #region properties
        public NoteEnum Loader
        {
            get { return loader; }
            set { loader = value; }
        }

        /// <summary>
        /// some loader has this entry to indicate when to stop
        /// </summary>
        public string MaxEntry { get; set; }

        public int BeginIndex { get; set; }
        #endregion

        #region methods
        public ScNoteAttribute() : base() { }
        /// <summary>
        /// ctor with entryName
        /// </summary>
        /// <param name="entryName"></param>
        /// <param name="isOut"></param>
        public ScNoteAttribute(string entryName, bool isOut = false)
            : base(entryName, isOut, true) { }
        public override void Read(object obj, string entryPattern, PropertyInfo info)
        {
            INoteLoader loader = dict[this.Loader];
            if (info.PropertyType == typeof(string))
            {
                loader.LoadString(obj, entryPattern, info);
            }
            else if (info.PropertyType == typeof(List<string>))
            {
                loader.LoadList(obj, entryPattern, info);
            }
            else
            {
                throw new ApplicationException(string.Format("ScNoteAttribute is used for data type {0}, entry name is {1}.",
                    info.PropertyType, entryPattern));
            }
        }
        #endregion
    }

    /// <summary>
    /// internal 
    /// </summary>
    class IntLoader : INoteLoader
    {
        int beginIndex;
        bool keepEmpty;

        internal IntLoader(int beginIndex = 0, bool keepEmpty = false)
        {
            this.beginIndex = beginIndex;
            this.keepEmpty = keepEmpty;
        }
        public void LoadString(object obj, string entryPattern, PropertyInfo info)
        {
            int i = beginIndex;
            StringBuilder sb = new StringBuilder();
            while (true)
            {
                // With the pattern "Note{0}" and a begin index of 1, the loader asks for Note1,
                // Note2 and so on; a gap ends the run, so entries after it are never read.
                string entry = string.Format(entryPattern, i);
                string desc;
                if (SuperHelper.Db.TryGetVarEntryDesc(entry, out desc) == false)
                {
                    break;
                }
                // Descriptions are trimmed first, so one holding only spaces counts as empty.
                desc = desc.Trim();
                if (keepEmpty)
                {
                    sb.AppendLine(desc);
                }
                else
                {
                    if (desc.Length > 0)
                    {
                        sb.AppendLine(desc);
                    }
                }
                ++i;
                // The property is set after each entry found, so when the first entry is already
                // missing it keeps its old value; with descriptions "a", "" and "b" and keepEmpty
                // false, the final text is "a" and "b", each followed by a line break.
                info.SetValue(obj, sb.ToString(), null);
            }
        }

        public void LoadList(object obj, string entryPattern, PropertyInfo info)
        {
            int i = beginIndex;
            List<string> list = new List<string>();
            while (true)
            {
                string entry = string.Format(entryPattern, i);
                string desc;
                if (SuperHelper.Db.TryGetVarEntryDesc(entry, out desc) == false)
                {
                    break;
                }
                desc = desc.Trim();
                if (keepEmpty)
                {
                    list.Add(desc);
                }
                else
                {
                    if (desc.Length > 0)
                    {
                        list.Add(desc);
                    }
                }
                ++i;
                // The same list object is assigned on every pass, so the property ends up holding
                // all items; with no first entry it is left untouched.
                info.SetValue(obj, list, null);
            }
        }
    }
}
