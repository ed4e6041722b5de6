/*
 * Describes one analysis model attached to a scenario: a model key plus a set of property flags.
 * Name turns these into a display label, and Save writes the flags back to the database as 0/1
 * entries. The owning ScenarioInfo builds each instance from the same stored entries, and
 * ProjectInfo.Save calls Save on every model.
 */
using calnoVio.DBObj;
using calnoVio.Report.Common;
using System;
using System.Linq;
using System.Text;

namespace calnoVio.Report.Model.Projects
{
    public class ModelInfo :AbstractInfo
    {
        public string Key { get; private set; }
        public ModelPropertyEnum ModelProperty { get; set; }

        public ScenarioInfo Parent { get; private set; }

        public ModelInfo(string key, ModelPropertyEnum prop, ScenarioInfo parent)
        {
            Key = key;
            ModelProperty = prop;
            Parent = parent;
        }

        /// <summary>
        /// Example: key "api2000" under a scenario named "Tank Inbreathing", with Required and
        /// Support set, gives "INBREATHING OF VESSELS (Required, Support)".
        /// </summary>
        public string Name
        {
            get
            {
                string name = null;
                
                // The api2000 label is matched on the parent scenario name, ignoring case.
                // "inbreath" is tested first, so a name holding both words gets the inbreathing
                // label.
                if (Key == "api2000")
                {
                    string scName = Parent.Name;
                    if(scName.ToLower().Contains("inbreath"))
                    {
                        name = "INBREATHING OF VESSELS";
                    }
                    else
                    if(scName.ToLower().Contains("outbreath"))
                    {
                        name = "OUTBREATHING OF VESSELS";
                    }
                    else
                    {
                        name = "INBREATHING/OUTBREATHING OF VESSELS";
                    }
                }
                else if (!Constants.Model_Name_Dict.TryGetValue(Key, out name))
                {
                    throw new ApplicationException("Unexpected model key: " + Key);
                }

                // Flags are appended in this fixed order, with a comma before each one after the
                // first.
                StringBuilder sb = new StringBuilder();
                if(ModelProperty.HasFlag(ModelPropertyEnum.Required))
                {
                    sb.Append(sb.Length == 0 ? "Required" : ", Required");
                }

                if(ModelProperty.HasFlag(ModelPropertyEnum.Capacity))
                {
                    sb.Append(sb.Length == 0 ? "Capacity" : ", Capacity");
                }

                if (ModelProperty.HasFlag(ModelPropertyEnum.Consequence))
                {
                    sb.Append(sb.Length == 0 ? "Consequence" : ", Consequence");
                }

                if (ModelProperty.HasFlag(ModelPropertyEnum.Stability))
                {
                    sb.Append(sb.Length == 0 ? "Stability" : ", Stability");
                }

                if (ModelProperty.HasFlag(ModelPropertyEnum.Support))
                {
                    sb.Append(sb.Length == 0 ? "Support" : ", Support");
                }

                // With no flags set the label is the bare name, with no empty parentheses.
                if(sb.Length == 0)
                    return name;

                return $"{name} ({sb.ToString()})";
            }
        }

        /// <summary>
        /// Slot 0 is always written as 0. Slots 1 to 5 hold Required, Capacity, Support,
        /// Consequence and Stability. ScenarioInfo.Models reads slot i back into bit i-1, so this
        /// slot order has to stay in step with the enum's bit values.
        /// </summary>
        public void Save(DBManager db)
        {
            string name = $"{Parent.Name}.scenario.{Key}.i.obj.0";
            db.SetVarEntry(name, 0, "Not Used. For Information Only");

            name = $"{Parent.Name}.scenario.{Key}.i.obj.1";
            db.SetVarEntry(name, ModelProperty.HasFlag(ModelPropertyEnum.Required) ? 1 : 0, "Required");

            name = $"{Parent.Name}.scenario.{Key}.i.obj.2";
            db.SetVarEntry(name, ModelProperty.HasFlag(ModelPropertyEnum.Capacity) ? 1 : 0, "Rated or Capacity");

            name = $"{Parent.Name}.scenario.{Key}.i.obj.3";
            db.SetVarEntry(name, ModelProperty.HasFlag(ModelPropertyEnum.Support) ? 1 : 0, "Supporting");

            name = $"{Parent.Name}.scenario.{Key}.i.obj.4";
            db.SetVarEntry(name, ModelProperty.HasFlag(ModelPropertyEnum.Consequence) ? 1 : 0, "Consequence and/or Risk Assessment");

            name = $"{Parent.Name}.scenario.{Key}.i.obj.5";
            db.SetVarEntry(name, ModelProperty.HasFlag(ModelPropertyEnum.Stability) ? 1 : 0, "Stability");
        }

        public bool Validate()
        {
            return Validate(true);
        }

        /// <summary>
        /// The argument is not used. A model is valid when at least one property flag is set.
        /// </summary>
        public override bool Validate(bool validateChild)
        {
            isValid = ModelProperty != ModelPropertyEnum.None;
            return isValid;
        }
    }
}
