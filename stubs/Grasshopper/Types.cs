// Stand-in for Grasshopper's data types (the host program, not to be had here): goo wrappers and data structures.
using System.Collections.Generic;
using System.Globalization;
using Rhino.Geometry;

namespace Grasshopper.Kernel.Types
{
    public interface IGH_Goo
    {
        bool IsValid { get; }
        string TypeName { get; }
        string TypeDescription { get; }
        IGH_Goo Duplicate();
    }

    public abstract class GH_Goo<T> : IGH_Goo
    {
        protected T m_value;
        public virtual T Value { get => m_value; set => m_value = value; }
        public abstract bool IsValid { get; }
        public abstract string TypeName { get; }
        public abstract string TypeDescription { get; }
        public abstract IGH_Goo Duplicate();
        public override string ToString() => m_value?.ToString() ?? "";
    }

    public class GH_Simple<T> : GH_Goo<T>
    {
        public GH_Simple(T value) { m_value = value; }
        public override bool IsValid => true;
        public override string TypeName => typeof(T).Name;
        public override string TypeDescription => typeof(T).Name;
        public override IGH_Goo Duplicate() => (IGH_Goo)MemberwiseClone();
        public override string ToString() => System.Convert.ToString(m_value, CultureInfo.InvariantCulture);
    }

    public class GH_String : GH_Simple<string> { public GH_String(string value) : base(value) { } }
    public class GH_Number : GH_Simple<double> { public GH_Number(double value) : base(value) { } }
    public class GH_Integer : GH_Simple<int> { public GH_Integer(int value) : base(value) { } }
    public class GH_Boolean : GH_Simple<bool> { public GH_Boolean(bool value) : base(value) { } }
    public class GH_Point : GH_Simple<Point3d> { public GH_Point(Point3d value) : base(value) { } }
    public class GH_Line : GH_Simple<Line> { public GH_Line(Line value) : base(value) { } }
    public class GH_ObjectWrapper : GH_Simple<object> { public GH_ObjectWrapper(object value) : base(value) { } }
}

namespace Grasshopper.Kernel.Data
{
    /// <summary>
    /// This is a flat list with no branches or paths, unlike Grasshopper's GH_Structure, which is a
    /// tree keyed by GH_Path.
    /// </summary>
    public class GH_Structure<T>
    {
        private readonly List<T> _items = new();
        public GH_Structure() { }
        public GH_Structure(IEnumerable<T> items) { _items.AddRange(items); }
        public int DataCount => _items.Count;
        public void Append(T item) => _items.Add(item);
        public void Clear() => _items.Clear();
        public List<T> FlattenData() => new List<T>(_items);
    }
}
