/*
 * Represents one scenario of the project database. It reads its applicability and model list from
 * that database on first access and caches both. ProjectInfo.Load creates scenarios and places
 * them according to IsApplicable, and Validate and ProjectInfo.Save then go through Models.
 */
using calnoVio.DBObj;
using calnoVio.Report.Common;
using System;
using System.Collections.Generic;

namespace calnoVio.Report.Model.Projects
{
    public class ScenarioInfo : AbstractInfo,IComparable<ScenarioInfo>, INode, IExpandable
    {
        bool? isApplicable = null;
        DBManager db;
        List<ModelInfo> models;

        public string Name { get; private set; }
        public bool IsExpanded { get; set; }

        public GroupInfo Parent { get; set; }
        public int GroupId { get; set; } // Model Group Id

        /// <summary>
        /// Applicable only when the "{Name}.scenario.i.isNotApp" entry exists and equals 0. A
        /// missing entry counts as not applicable, and the answer is cached after the first read.
        /// </summary>
        public bool IsApplicable
        {
            get
            {
                if (isApplicable == null)
                {
                    var name = $"{Name}.scenario.i.isNotApp";
                    if (db.TryGetVarEntryVal(name, out double val))
                    {
                        isApplicable = val == 0;
                    }
                    else
                    {
                        isApplicable = false;
                    }
                }

                return isApplicable.Value;
            }
        }

        /// <summary>
        /// Built once, so later database changes are not reflected. A model key is included when
        /// its TimeStamp output entry exists.
        /// </summary>
        public List<ModelInfo> Models
        {
            get
            {
                if (models == null)
                {
                    models = new List<ModelInfo>();
                    foreach (var key in Constants.Model_Name_Dict.Keys)
                    {
                        var name = $"{Name}.scenario.{key}.o.TimeStamp";
                        if(db.HasVarEntry(name))
                        {
                            ModelPropertyEnum modelProp = ModelPropertyEnum.None;
                            // Slots obj.1 to obj.5 map to bits 0 to 4, because shift binds looser
                            // than subtraction. For example, obj.1 = 1 and obj.4 = 1 give 1 | 8 =
                            // 9. Only the exact value 1 sets a bit, and a missing slot leaves it
                            // clear.
                            for (int i = 1; i <= 5; i++)
                            {
                                name = $"{Name}.scenario.{key}.i.obj.{i}";
                                if (db.TryGetVarEntryVal(name, out var val))
                                {
                                    if(val == 1)
                                    {
                                        modelProp = (ModelPropertyEnum)((int)modelProp | (1 << i - 1));
                                    }
                                }
                            }

                            var model = new ModelInfo(key, modelProp, this);
                            models.Add(model);
                        }
                    }
                }

                return models;
            }
        }

        public ScenarioInfo(string scName, DBManager db)
        {
            this.Name = scName;
            this.db = db;
        }

        /// <summary>
        /// Orders by name, so sorted sets treat scenarios with equal names as one entry.
        /// </summary>
        public int CompareTo(ScenarioInfo other)
        {
            return Name.CompareTo(other.Name);
        }

        /// <summary>
        /// Counts models whose flags are exactly Required. A model with Required plus any other
        /// flag is not counted.
        /// </summary>
        public int RequiredCount
        {
            get
            {
                var count = 0;

                foreach (var model in Models)
                {
                    if (model.ModelProperty == ModelPropertyEnum.Required)
                    {
                        count++;
                    }
                }

                return count;
            }
        }

        public bool Validate()
        {
            return Validate(true);
        }

        /// <summary>
        /// The argument is ignored. Every model is checked, and then at most one Required-only
        /// model is allowed, so two such models make the scenario invalid.
        /// </summary>
        public override bool Validate(bool validateChild)
        {
            this.isValid = true;

            foreach (var item in Models)
            {
                if (!item.Validate())
                {
                    isValid = false;
                }
            }

            isValid = isValid && RequiredCount <= 1;
            return isValid;
        }
    }
}
