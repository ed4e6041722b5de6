using System.Collections.Generic;
using calnoVio.ioUnit;
using calnoVio.ScObj;
using System;
using System.Xml.Serialization;

using calnoVio.ScObj.Attributes;

namespace calnoVio.Report.Model
{
    /// <summary>
    /// Base for items whose free-text notes are read from the database the first time NoteList is
    /// accessed.
    /// </summary>
    public abstract class NoteListBase : ReadonlyObject
    {
        private List<string> noteList = null;

        /// <summary>
        /// Default Constructor for NoteListBase class.
        /// This Note class is used to return any notes associated with the passed wrkObj.
        /// </summary>
        /// <param name="name">name of the passed wrkObj</param>
        /// <param name="load">whether to load from database or not.</param>
        protected NoteListBase (string name, bool load)
            : base(name, load)
        {
        }

        /// <summary>
        /// Gets all the notes associated with the passed wrkObj.
        /// </summary>
        public List<string> NoteList
        {
            get
	        {
                // Built once on first access and then cached, so later database changes are not
                // picked up.
                if (noteList == null)
                {
                    noteList = new List<string>();

                    // Reads indices upward from 0 and stops at the first missing entry, so a gap
                    // ends the list. For example, notes 0, 1 and 3 yield two lines.
                    for (int i = 0; true; i++)
                    {
                        // For name "C1" with Key "comp" the first entry is "C1.comp.i.note.0".
                        String vName = $"{Name}.{Key}.i.note.{i}";
                        string noteLine;
                        if (!db.TryGetVarEntryDesc(vName, out noteLine))
                        {
                            break;
                        }
                        noteList.Add(noteLine);
                    }


                    // Drops trailing blank lines only; blank lines before the last text line stay.
                    // If every line is blank, the list ends up empty, never null.
                    for (int i = noteList.Count - 1; i >= 0; i--)
                    {
                        if (noteList[i].Trim() == "")
                        {
                            noteList.RemoveAt(i);
                        } 
                        else
                        {
                            break;
                        }
                    }
                }

                return noteList;
	        }
        }
    }
}
