// Stands in for the suite's (Teamplan's) ribbon: tabs, groups and macro buttons kept in memory while the host runs.
using System.Collections;
using System.Collections.Generic;
using Teamplan;

namespace TeamplanHost
{
    /// <summary>
    /// A command bar, ribbon tab, ribbon group or button.
    /// </summary>
    public class HostRibbonItem : CommandBar, RibbonTab, RibbonGroup, CommandBarControl
    {
        readonly HostRibbonList children;

        public HostRibbonItem(string childKind) => children = new HostRibbonList(childKind);

        public string Name { get; set; }
        public bool Visible { get; set; }
        public string Caption { get; set; }
        public string DescriptionText { get; set; }
        public string TooltipText { get; set; }
        public string Parameter { get; set; }
        public string IconFile { get; private set; }
        public RibbonTabs RibbonTabs => children;
        public RibbonGroups RibbonGroups => children;
        public CommandBarControls Controls => children;

        public void SetIconFromFile(string path) => IconFile = path;
    }

    public class HostRibbonList : CommandBars, RibbonTabs, RibbonGroups, CommandBarControls
    {
        readonly List<HostRibbonItem> items = new List<HostRibbonItem>();
        readonly string kind;

        public HostRibbonList(string kind) => this.kind = kind;

        public int Count => items.Count;
        public IEnumerator GetEnumerator() => items.GetEnumerator();

        /// <summary>
        /// The application has one command bar, index 0; tabs, groups and buttons count from 1.
        /// </summary>
        HostRibbonItem At(int index)
        {
            if (kind == "CommandBar" && items.Count == 0) Add(null);
            return items[kind == "CommandBar" ? index : index - 1];
        }

        HostRibbonItem Add(object position)
        {
            HostRibbonItem item = new HostRibbonItem(kind == "CommandBar" ? "RibbonTab" : kind == "RibbonTab" ? "RibbonGroup" : "CommandBarControl");
            items.Insert(position is int i && i >= 0 && i <= items.Count ? i : items.Count, item);
            return item;
        }

        CommandBar CommandBars.Item(int index) => At(index);
        RibbonTab IRibbonTabs.Item(int index) => At(index);
        RibbonGroup IRibbonGroups.Item(int index) => At(index);
        CommandBarControl ICommandBarControls.Item(int index) => At(index);
        RibbonTab IRibbonTabs.Add(object position) => Add(position);
        RibbonGroup IRibbonGroups.Add(object position) => Add(position);

        public CommandBarControl AddMacroButton(ppMacroButtonType macrotype, string macrocommand, object position)
        {
            HostRibbonItem button = Add(position);
            button.Parameter = macrocommand;
            return button;
        }
    }
}
