// Stand-in for Grasshopper's special objects (the host program, not to be had here): value list, boolean toggle
// and button, each a document object and a param that makes its own data.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Special
{
    public enum GH_ValueListMode { CheckList, DropDown, Sequence, Cycle }

    public class GH_ValueListItem
    {
        public GH_ValueListItem(string name, string expression) { Name = name; Expression = expression; }
        public string Name { get; set; }
        public string Expression { get; set; }
        public bool Selected { get; set; }

        // the value of the expression: a quoted text, a number, a boolean or else the text itself
        public IGH_Goo Value
        {
            get
            {
                var e = Expression.Trim();
                if (e.Length >= 2 && e.StartsWith("\"") && e.EndsWith("\"")) return new GH_String(e.Substring(1, e.Length - 2));
                if (double.TryParse(e, NumberStyles.Any, CultureInfo.InvariantCulture, out var d)) return new GH_Number(d);
                if (bool.TryParse(e, out var b)) return new GH_Boolean(b);
                return new GH_String(e);
            }
        }
    }

    public class GH_ValueList : GH_Param<IGH_Goo>
    {
        public GH_ValueList() : base(new GH_InstanceDescription("Value List", "List", "Provides a list of preset values to choose from", "Params", "Input")) { }

        public GH_ValueListMode ListMode { get; set; } = GH_ValueListMode.DropDown;
        public List<GH_ValueListItem> ListItems { get; } = new();
        public override Guid ComponentGuid => new Guid("00027467-0d24-4fa7-b178-8dc0ac5f42ec");

        public void SelectItem(int index)
        {
            for (int i = 0; i < ListItems.Count; i++)
                ListItems[i].Selected = i == index;
        }

        protected override IEnumerable<IGH_Goo> LocalData()
        {
            if (ListMode == GH_ValueListMode.CheckList)
                return ListItems.Where(i => i.Selected).Select(i => i.Value);
            var item = ListItems.FirstOrDefault(i => i.Selected) ?? ListItems.FirstOrDefault();
            return item == null ? Enumerable.Empty<IGH_Goo>() : new[] { item.Value };
        }
    }

    public class GH_BooleanToggle : GH_Param<GH_Boolean>
    {
        public GH_BooleanToggle() : base(new GH_InstanceDescription("Boolean Toggle", "Toggle", "Boolean (true/false) toggle", "Params", "Input")) { }

        public bool Value { get; set; }
        public override Guid ComponentGuid => new Guid("2e78987b-9dfb-42a2-8b76-3923ac8bd91a");
        protected override IEnumerable<IGH_Goo> LocalData() => new[] { new GH_Boolean(Value) };
    }

    public class GH_ButtonObject : GH_Param<GH_Boolean>
    {
        private bool _down;

        public GH_ButtonObject() : base(new GH_InstanceDescription("Button", "Button", "Button object with two values", "Params", "Input")) { }

        public override Guid ComponentGuid => new Guid("a8b97322-2d53-47cd-905e-b932c3ccd74e");

        // host side: pressing or releasing the button; each change starts a solution, as a click does
        public bool ButtonDown
        {
            get => _down;
            set { _down = value; ExpireSolution(true); }
        }

        protected override IEnumerable<IGH_Goo> LocalData() => new[] { new GH_Boolean(_down) };
    }
}
