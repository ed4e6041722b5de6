/*
 * Holds a named, sorted set of scenarios belonging to a system and decides whether that set is
 * valid. AddScenario moves a scenario out of its previous group, so scenarios moved this way leave
 * their old group's set. Remove sends every scenario to the default group of the project's default
 * unselected system. It then drops the group from its system, unless it is that system's default
 * group. Validate caches its result in isValid, which IsValid later reports.
 */
using calnoVio.Report.Common;
using System;
using System.Collections.Generic;

namespace calnoVio.Report.Model.Projects
{
    public class GroupInfo : AbstractInfo,IComparable<GroupInfo>, INode, IExpandable
    {
        public string Name { get; set; }

        public SortedSet<ScenarioInfo> Scenarios { get; private set; }

        public bool IsExpanded { get; set; }

        public SystemInfo Parent { get; set; }

        public int Id { get; set; }

        public GroupType GroupType { get; set; }

        public GroupInfo(string name, SystemInfo parent)
        {
            Name = name;
            Parent = parent;
            Scenarios = new SortedSet<ScenarioInfo>();
        }

        public String Dispaly
        {
            get
            {
                if(GroupType == null)
                {
                    return Name;
                }
                else
                {
                    return String.Format("{0} ({1})", Name, GroupType.ShortName);
                }
            }
        }

        public void AddScenario(ScenarioInfo scInfo)
        {
            // Without this check, the scenario would be added and then removed from this same set
            // by the Remove call below.
            if (scInfo.Parent == this)
                return;
            this.Scenarios.Add(scInfo);
            if (scInfo.Parent != null)
            {
                scInfo.Parent.Scenarios.Remove(scInfo);
            }
            scInfo.Parent = this;
        }

        public void Remove()
        {
            ProjectInfo project = Parent.Parent;
            // Iterates over a copy because AddScenario removes each item from this group's
            // Scenarios, and a SortedSet cannot change during enumeration.
            var items = new List<ScenarioInfo>(Scenarios);
            foreach (var item in items)
            {
                project.DefaultUnselectedSystem.DefaultGroup.AddScenario(item);
            }

            // A system's default group is only emptied, never removed.
            if(this != Parent.DefaultGroup)
            {
                Parent.Groups.Remove(this);
            }
        }

        /// <summary>
        /// "[Default Group]" sorts before every other name. For example, comparing "Alpha" with
        /// "[Default Group]" returns 1, and two default groups compare equal.
        /// </summary>
        public int CompareTo(GroupInfo other)
        {
            if (Name == "[Default Group]")
            {
                if (other.Name != "[Default Group]")
                {
                    return -1;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                if (other.Name == "[Default Group]")
                {
                    return 1;
                }
            }

            return Name.CompareTo(other.Name);
        }

        public override bool Validate(bool validateChild)
        {
            // An empty group is valid even without a GroupType.
            if (Scenarios.Count == 0)
            {
                isValid = true;
                return isValid;
            }

            int total = 0;
            isValid = (GroupType != null);
            // Without child validation, a missing GroupType fails at once. With child validation,
            // the loop still runs so every scenario's own validity is refreshed.
            if (!validateChild && !isValid)
            {
                return false;
            }

            // In child mode, every scenario is validated and totals are summed fully. Otherwise
            // the cached IsValid values are read and the loop stops at the first failure. For
            // example, required counts 1 and 1 give a total of 2, which is invalid in both modes.
            foreach (var scItem in Scenarios)
            {
                if (validateChild)
                {
                    if (!scItem.Validate(true))
                    {
                        isValid = false;
                    }
                    total += scItem.RequiredCount;
                }
                else
                {
                    if (!scItem.IsValid)
                    {
                        isValid = false;
                        break;
                    }
                    else
                    {
                        total += scItem.RequiredCount;
                        if (total > 1)
                        {
                            isValid = false;
                            break;
                        }
                    }
                }
            }

            if (validateChild && isValid)
            {
                isValid = (total <= 1);
            }

            return isValid;
        }

        public ScenarioGroup ToSc()
        {
            return null;
        }
    }
}
