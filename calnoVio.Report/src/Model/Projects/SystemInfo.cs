/*
 * A system node in the project tree. It owns a sorted set of groups that always starts with its
 * own default group, and it sits in one of ProjectInfo's two system sets. Scenarios added directly
 * land in the default group, and a named group moved in through AddGroup leaves its old system.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace calnoVio.Report.Model.Projects
{
    public class SystemInfo : AbstractInfo,IComparable<SystemInfo>, INode,IExpandable
    {
        public string Name { get; set; }

        public SortedSet<GroupInfo> Groups  { get; private set; }
        public GroupInfo DefaultGroup { get; private set; }

        public bool IsExpanded { get; set; }

        public ProjectInfo Parent { get; set; }
        public int Id { get; set; }

        public SystemInfo(string name, ProjectInfo parent)
        {
            this.Name = name;
            this.Parent = parent;
            Groups = new SortedSet<GroupInfo>();
            // The default group is created and added here, so Groups holds at least one group
            // right after construction.
            DefaultGroup = new GroupInfo(ProjectInfo.Default_Group_Name, this);
            DefaultGroup.IsExpanded = true;
            Groups.Add(DefaultGroup);
        }

        public void AddScenario(ScenarioInfo scInfo)
        {
            DefaultGroup.AddScenario(scInfo);
        }

        public void AddGroup(GroupInfo info)
        {
            if (info.Parent == this)
                return;

            // Special case
            if (info.Name == ProjectInfo.Default_Group_Name)
            {
                // A default group is never moved; instead its scenarios are merged into this
                // system's default group. The loop ends only if each AddScenario call takes the
                // scenario out of info.Scenarios.
                while(info.Scenarios.Count > 0)
                {
                    AddScenario(info.Scenarios.ElementAt(0));
                }
            }
            else
            {
                // A named group joins this set, leaves its previous system's set, and then points
                // at this system.
                Groups.Add(info);
                if (info.Parent != null)
                {
                   info.Parent.Groups.Remove(info);
                }
                info.Parent = this;
            }
        }

        public void Remove()
        {
            // The default system is never removed. Removal tries the selected set first, then the
            // unselected one. Because the sets compare by name, it removes whichever entry has
            // this name.
            if (Name != ProjectInfo.Default_System_Name)
            {
                if(!Parent.SelectedSystems.Remove(this))
                {
                    Parent.UnselectedSystems.Remove(this);
                }
            }
        }

        public int CompareTo(SystemInfo other)
        {
            // The default system sorts before every other; the rest compare by name, so "[Default
            // System]" comes before "Alpha", which comes before "Beta".
            if (this.Name == ProjectInfo.Default_System_Name)
            {
                if (other.Name == ProjectInfo.Default_System_Name)
                {
                    return 0;
                }
                return -1;
            }

            if (other.Name == ProjectInfo.Default_System_Name)
                return 1;

            return this.Name.CompareTo(other.Name);
        }

        public bool HasGroupName(string name)
        {
            foreach(var grp in Groups)
            {
                if (grp.Name == name)
                    return true;
            }

            return false;
        }

        public override bool Validate(bool validateChild)
        {
            this.isValid = true;

            // With validateChild, every group is revalidated without stopping early. Otherwise
            // cached IsValid values are read and the first invalid group ends the loop.
            foreach (var grp in Groups)
            {
                if (validateChild)
                {
                    if (!grp.Validate(true))
                    {
                        isValid = false;
                    }
                }
                else if (!grp.IsValid)
                {
                    isValid = false;
                    break;
                }
            }

            return isValid;
        }

        public ScSystem ToSc()
        {
            var sys = new ScSystem();
            foreach(var g in Groups)
            {
                sys.ScenarioGroupList.Add(g.ToSc());
            }
            return sys;
        }
    }
}
