// Stand-in for the Grasshopper kernel (the host program, not to be had here): document objects, parameters and
// components, the data access of a solution, and the document that wires, expires and solves them. Plain, but it
// does what the plug-in relies on: data flows from sources to inputs, SolveInstance runs once per item, an
// exception in it becomes an Error runtime message, and ExpireSolution(true) during a solution schedules one more.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Parameters;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper
{
    public static class Instances
    {
        public static GH_ComponentServer ComponentServer { get; } = new GH_ComponentServer();
    }

    public class GH_ComponentServer
    {
        private readonly Dictionary<string, Bitmap> _icons = new();
        private readonly Dictionary<string, char> _symbols = new();
        public List<Type> ObjectProxies { get; } = new();

        public void AddCategoryIcon(string category, Bitmap icon) => _icons[category] = icon;
        public void AddCategorySymbolName(string category, char symbol) => _symbols[category] = symbol;
        public Bitmap GetCategoryIcon(string category) => _icons.TryGetValue(category, out var icon) ? icon : null;
        public char GetCategorySymbolName(string category) => _symbols.TryGetValue(category, out var c) ? c : '\0';

        // host side: loads a plug-in assembly as Grasshopper does
        public GH_AssemblyInfo LoadAssembly(Assembly assembly)
        {
            var types = assembly.GetTypes().Where(t => !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null).ToList();
            foreach (var t in types.Where(t => typeof(GH_AssemblyPriority).IsAssignableFrom(t)))
                if (((GH_AssemblyPriority)Activator.CreateInstance(t)).PriorityLoad() != GH_LoadingInstruction.Proceed)
                    return null;
            ObjectProxies.AddRange(types.Where(t => typeof(IGH_DocumentObject).IsAssignableFrom(t)));
            return types.Where(t => typeof(GH_AssemblyInfo).IsAssignableFrom(t)).Select(t => (GH_AssemblyInfo)Activator.CreateInstance(t)).FirstOrDefault();
        }
    }
}

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess { item, list, tree }
    public enum GH_ParamKind { floating, input, output }
    public enum GH_DocumentContext { Unknown, Open, Loaded, Unloaded, Close }
    public enum GH_RuntimeMessageLevel { Remark, Warning, Error }
    public enum GH_LoadingInstruction { Proceed, Abort }

    [Flags]
    public enum GH_Exposure
    {
        hidden = -1,
        primary = 2,
        secondary = 4,
        tertiary = 8,
        quarternary = 16,
        obscure = 65536
    }

    public abstract class GH_AssemblyInfo
    {
        public virtual string Name => "";
        public virtual Bitmap Icon => null;
        public virtual string Description => "";
        public virtual Guid Id => Guid.Empty;
        public virtual string AuthorName => "";
        public virtual string Version => "";
        public virtual string AuthorContact => "";
    }

    public abstract class GH_AssemblyPriority
    {
        public abstract GH_LoadingInstruction PriorityLoad();
    }

    public interface IGH_InstanceDescription
    {
        string Name { get; set; }
        string NickName { get; set; }
        string Description { get; set; }
        string Category { get; set; }
        string SubCategory { get; set; }
    }

    public class GH_InstanceDescription : IGH_InstanceDescription
    {
        public GH_InstanceDescription(string name, string nickname, string description, string category, string subcategory = "")
        {
            Name = name; NickName = nickname; Description = description; Category = category; SubCategory = subcategory;
        }
        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
    }

    public interface IGH_Attributes
    {
        RectangleF Bounds { get; set; }
        PointF Pivot { get; set; }
        IGH_DocumentObject DocObject { get; }
        void PerformLayout();
        void RenderToCanvas(GUI.Canvas.GH_Canvas canvas, Graphics graphics, GUI.Canvas.GH_CanvasChannel channel);
        GUI.Canvas.GH_ObjectResponse RespondToMouseDown(GUI.Canvas.GH_Canvas sender, GUI.GH_CanvasMouseEvent e);
        GUI.Canvas.GH_ObjectResponse RespondToMouseUp(GUI.Canvas.GH_Canvas sender, GUI.GH_CanvasMouseEvent e);
        GUI.Canvas.GH_ObjectResponse RespondToMouseMove(GUI.Canvas.GH_Canvas sender, GUI.GH_CanvasMouseEvent e);
    }

    public interface IGH_DocumentObject : IGH_InstanceDescription
    {
        IGH_Attributes Attributes { get; set; }
        Guid ComponentGuid { get; }
        GH_Exposure Exposure { get; }
        Bitmap Icon_24x24 { get; }
        void CreateAttributes();
        GH_Document OnPingDocument();
        void ExpireSolution(bool recompute);
        void AddedToDocument(GH_Document document);
        bool Write(GH_IWriter writer);
        bool Read(GH_IReader reader);
    }

    public interface IGH_ActiveObject : IGH_DocumentObject
    {
        bool Locked { get; set; }
        bool Expired { get; }
        IList<string> RuntimeMessages(GH_RuntimeMessageLevel level);
    }

    public interface IGH_Param : IGH_ActiveObject
    {
        bool Optional { get; set; }
        GH_ParamAccess Access { get; set; }
        GH_ParamKind Kind { get; set; }
        IGH_Component OwnerComponent { get; set; }
        IList<IGH_Param> Sources { get; }
        IList<IGH_Param> Recipients { get; }
        List<IGH_Goo> PersistentData { get; }
        GH_Structure<IGH_Goo> VolatileData { get; }
        void AddSource(IGH_Param source);
        void CollectData();
    }

    public interface IGH_Component : IGH_ActiveObject
    {
        GH_ComponentParamServer Params { get; }
    }

    public class GH_ComponentParamServer
    {
        public List<IGH_Param> Input { get; } = new();
        public List<IGH_Param> Output { get; } = new();
    }

    public abstract class GH_DocumentObject : IGH_DocumentObject
    {
        protected IGH_Attributes m_attributes;
        internal GH_Document Document;

        protected GH_DocumentObject(IGH_InstanceDescription description)
        {
            Name = description.Name; NickName = description.NickName; Description = description.Description;
            Category = description.Category; SubCategory = description.SubCategory;
        }

        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        public string SubCategory { get; set; }
        public IGH_Attributes Attributes { get => m_attributes; set => m_attributes = value; }
        public abstract Guid ComponentGuid { get; }
        public virtual GH_Exposure Exposure => GH_Exposure.primary;
        protected virtual Bitmap Icon => null;
        public Bitmap Icon_24x24 => Icon;

        public virtual void CreateAttributes() => m_attributes = new GH_FloatingAttributes(this);
        public virtual GH_Document OnPingDocument() => Document;
        public virtual void ExpireSolution(bool recompute) { }
        /// <summary>
        /// Does nothing in this stub; in Grasshopper it raises the object's display-expired event
        /// so that the canvas is redrawn.
        /// </summary>
        public void OnDisplayExpired(bool redraw) { }
        public virtual void AddedToDocument(GH_Document document) { }
        /// <summary>
        /// Only the nick name is stored here, and Read restores only that; Grasshopper's document
        /// objects also write their instance id.
        /// </summary>
        public virtual bool Write(GH_IWriter writer) { writer.SetString("NickName", NickName); return true; }
        public virtual bool Read(GH_IReader reader) { var nickName = NickName; reader.TryGetString("NickName", ref nickName); NickName = nickName; return true; }
    }

    public abstract class GH_ActiveObject : GH_DocumentObject, IGH_ActiveObject
    {
        private readonly List<(GH_RuntimeMessageLevel level, string text)> _messages = new();

        protected GH_ActiveObject(IGH_InstanceDescription description) : base(description) { }

        public bool Locked { get; set; }
        public bool Expired { get; internal set; } = true;

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
        {
            lock (_messages) _messages.Add((level, text));
        }

        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level)
        {
            lock (_messages) return _messages.Where(m => m.level == level).Select(m => m.text).ToList();
        }

        protected void ClearRuntimeMessages()
        {
            lock (_messages) _messages.Clear();
        }

        // host side: the objects whose data this one reads, and the computation of its own data
        internal abstract IEnumerable<IGH_Param> UpstreamSources();
        internal abstract void ComputeData();
    }

    public abstract class GH_Param<T> : GH_ActiveObject, IGH_Param where T : class, IGH_Goo
    {
        protected GH_Param(IGH_InstanceDescription description) : base(description) { }

        public bool Optional { get; set; }
        public GH_ParamAccess Access { get; set; } = GH_ParamAccess.item;
        public GH_ParamKind Kind { get; set; }
        public IGH_Component OwnerComponent { get; set; }
        public IList<IGH_Param> Sources { get; } = new List<IGH_Param>();
        public IList<IGH_Param> Recipients { get; } = new List<IGH_Param>();
        public List<IGH_Goo> PersistentData { get; } = new();
        public GH_Structure<IGH_Goo> VolatileData { get; } = new();

        public override GH_Document OnPingDocument() => OwnerComponent?.OnPingDocument() ?? base.OnPingDocument();

        public void AddSource(IGH_Param source)
        {
            Sources.Add(source);
            source.Recipients.Add(this);
            ExpireSolution(false);
        }

        // the data of a param without sources: its persistent data (value lists, toggles and buttons make their own)
        protected virtual IEnumerable<IGH_Goo> LocalData() => PersistentData;

        /// <summary>
        /// All source data is flattened into one list, and each goo stays as its source made it.
        /// Grasshopper keeps the paths of the data tree and casts incoming data to the parameter's
        /// type. Here, any conversion waits until TryCast in GH_DataAccess.
        /// </summary>
        public void CollectData()
        {
            VolatileData.Clear();
            foreach (var goo in Sources.Count > 0 ? Sources.SelectMany(s => s.VolatileData.FlattenData()) : LocalData())
                VolatileData.Append(goo);
        }

        public override void ExpireSolution(bool recompute)
        {
            if (Kind == GH_ParamKind.input && OwnerComponent != null)
            {
                OwnerComponent.ExpireSolution(recompute);
                return;
            }
            Expired = true;
            ClearRuntimeMessages();
            VolatileData.Clear();
            foreach (var recipient in Recipients.ToList())
                recipient.ExpireSolution(false);
            if (recompute)
                OnPingDocument()?.NewSolution(false);
        }

        internal override IEnumerable<IGH_Param> UpstreamSources() => Sources;

        internal override void ComputeData()
        {
            Expired = false;
            CollectData();
        }
    }

    public abstract class GH_Component : GH_ActiveObject, IGH_Component
    {
        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(new GH_InstanceDescription(name, nickname, description, category, subCategory))
        {
            RegisterInputParams(new GH_InputParamManager(this));
            RegisterOutputParams(new GH_OutputParamManager(this));
        }

        public GH_ComponentParamServer Params { get; } = new();

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);

        public override void CreateAttributes() => m_attributes = new GH_ComponentAttributes(this);

        public override void ExpireSolution(bool recompute)
        {
            if (!Expired)
            {
                Expired = true;
                ClearRuntimeMessages();
                foreach (var output in Params.Output)
                    output.VolatileData.Clear();
                ExpireDownStreamObjects();
            }
            if (recompute)
                OnPingDocument()?.NewSolution(false);
        }

        protected virtual void ExpireDownStreamObjects()
        {
            foreach (var output in Params.Output)
                output.ExpireSolution(false);
        }

        protected virtual void AppendAdditionalComponentMenuItems(ToolStripDropDown menu) { }

        // host side: the context menu of the component
        public bool AppendMenuItems(ToolStripDropDown menu)
        {
            AppendAdditionalComponentMenuItems(menu);
            return true;
        }

        internal override IEnumerable<IGH_Param> UpstreamSources() => Params.Input.SelectMany(p => p.Sources);

        internal override void ComputeData()
        {
            Expired = false;
            foreach (var input in Params.Input)
                input.CollectData();
            foreach (var output in Params.Output)
                output.VolatileData.Clear();

            var missing = Params.Input.FirstOrDefault(p => !p.Optional && p.VolatileData.DataCount == 0);
            if (missing != null)
            {
                AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"Input parameter {missing.NickName} failed to collect data");
                return;
            }

            // Runs once per item of the longest item-access input, counted over flattened data.
            // Grasshopper also matches data by branch, so there, list or tree inputs with several
            // branches give one run per branch; this stub never does that.
            int iterations = Math.Max(1, Params.Input.Where(p => p.Access == GH_ParamAccess.item).Select(p => p.VolatileData.DataCount).DefaultIfEmpty(1).Max());
            for (int i = 0; i < iterations; i++)
            {
                try
                {
                    SolveInstance(new GH_DataAccess(this, i));
                }
                catch (Exception ex)
                {
                    AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Solution exception:" + ex.Message);
                    break;
                }
            }
        }

        public class GH_InputParamManager
        {
            private readonly GH_Component _owner;
            internal GH_InputParamManager(GH_Component owner) { _owner = owner; }

            public IGH_Param this[int index] => _owner.Params.Input[index];

            public int AddParameter(IGH_Param param, string name, string nickname, string description, GH_ParamAccess access)
            {
                param.Name = name; param.NickName = nickname; param.Description = description; param.Access = access;
                param.Kind = GH_ParamKind.input;
                param.OwnerComponent = _owner;
                _owner.Params.Input.Add(param);
                return _owner.Params.Input.Count - 1;
            }

            private int Add(IGH_Param param, string name, string nickname, string description, GH_ParamAccess access, IGH_Goo defaultValue)
            {
                if (defaultValue != null) param.PersistentData.Add(defaultValue);
                return AddParameter(param, name, nickname, description, access);
            }

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_String(), name, nickname, description, access, null);
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string defaultValue) => Add(new Param_String(), name, nickname, description, access, new GH_String(defaultValue));
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_Number(), name, nickname, description, access, null);
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double defaultValue) => Add(new Param_Number(), name, nickname, description, access, new GH_Number(defaultValue));
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_Integer(), name, nickname, description, access, null);
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int defaultValue) => Add(new Param_Integer(), name, nickname, description, access, new GH_Integer(defaultValue));
            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool defaultValue) => Add(new Param_Boolean(), name, nickname, description, access, new GH_Boolean(defaultValue));
            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_GenericObject(), name, nickname, description, access, null);
        }

        public class GH_OutputParamManager
        {
            private readonly GH_Component _owner;
            internal GH_OutputParamManager(GH_Component owner) { _owner = owner; }

            public int AddParameter(IGH_Param param, string name, string nickname, string description, GH_ParamAccess access)
            {
                param.Name = name; param.NickName = nickname; param.Description = description; param.Access = access;
                param.Kind = GH_ParamKind.output;
                param.OwnerComponent = _owner;
                _owner.Params.Output.Add(param);
                return _owner.Params.Output.Count - 1;
            }

            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_String(), name, nickname, description, access);
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_Number(), name, nickname, description, access);
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_Integer(), name, nickname, description, access);
            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_Boolean(), name, nickname, description, access);
            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => AddParameter(new Param_GenericObject(), name, nickname, description, access);
        }
    }

    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo;
        bool SetData(int index, object data);
        bool SetDataList(int index, IEnumerable data);
    }

    internal class GH_DataAccess : IGH_DataAccess
    {
        private readonly GH_Component _component;
        private readonly int _iteration;

        public GH_DataAccess(GH_Component component, int iteration) { _component = component; _iteration = iteration; }

        private List<IGH_Goo> Input(int index) => _component.Params.Input[index].VolatileData.FlattenData();

        public bool GetData<T>(int index, ref T destination)
        {
            var items = Input(index);
            if (items.Count == 0 || !TryCast(items[Math.Min(_iteration, items.Count - 1)], out T value)) return false;
            destination = value;
            return true;
        }

        public bool GetDataList<T>(int index, List<T> list)
        {
            var items = Input(index);
            foreach (var goo in items)
                if (TryCast(goo, out T value)) list.Add(value);
            return items.Count > 0;
        }

        public bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo
        {
            // Puts every item of the input into one flat structure and always returns true;
            // Grasshopper keeps the input's branches and paths.
            tree = new GH_Structure<T>(Input(index).OfType<T>());
            return true;
        }

        public bool SetData(int index, object data)
        {
            // Appends to one flat output list; Grasshopper puts each run's output on the path of
            // the input branch that run used.
            _component.Params.Output[index].VolatileData.Append(Wrap(data));
            return true;
        }

        public bool SetDataList(int index, IEnumerable data)
        {
            foreach (var item in data)
                _component.Params.Output[index].VolatileData.Append(Wrap(item));
            return true;
        }

        // Grasshopper's conversions for the targets the plug-in reads: the goo itself, its value, or a converted value
        internal static bool TryCast<T>(IGH_Goo goo, out T value)
        {
            value = default;
            if (goo == null) return false;
            if (goo is T self) { value = self; return true; }
            var raw = goo.GetType().GetProperty("Value", BindingFlags.Public | BindingFlags.Instance)?.GetValue(goo);
            if (raw is T direct) { value = direct; return true; }
            if (typeof(T) == typeof(string)) { value = (T)(object)goo.ToString(); return true; }
            if (raw is IConvertible && (typeof(T) == typeof(double) || typeof(T) == typeof(int) || typeof(T) == typeof(bool)))
            {
                try
                {
                    value = typeof(T) == typeof(int) && raw is double d ? (T)(object)(int)Math.Round(d) : (T)Convert.ChangeType(raw, typeof(T), CultureInfo.InvariantCulture);
                    return true;
                }
                catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException) { }
            }
            return false;
        }

        internal static IGH_Goo Wrap(object data) => data switch
        {
            null => null,
            IGH_Goo goo => goo,
            string s => new GH_String(s),
            double d => new GH_Number(d),
            int i => new GH_Integer(i),
            long l => new GH_Integer((int)l),
            bool b => new GH_Boolean(b),
            Point3d p => new GH_Point(p),
            Line l => new GH_Line(l),
            _ => new GH_ObjectWrapper(data),
        };
    }

    public class GH_SolutionEventArgs : EventArgs { }

    public class GH_UndoUtil
    {
        /// <summary>
        /// Records nothing and returns a fresh id; Grasshopper's undo util adds an add-object
        /// record to the document's undo history.
        /// </summary>
        public Guid RecordAddObjectEvent(string name, IEnumerable<IGH_DocumentObject> objects) => Guid.NewGuid();
    }

    public class GH_Document
    {
        private readonly HashSet<GH_ActiveObject> _inProgress = new();
        private bool _solving, _again;

        public List<IGH_DocumentObject> Objects { get; } = new();
        public GH_DocumentContext Context { get; set; } = GH_DocumentContext.Loaded;
        public string FilePath { get; set; }
        public GH_UndoUtil UndoUtil { get; } = new();
        public event EventHandler<GH_SolutionEventArgs> SolutionEnd;

        public bool AddObject(IGH_DocumentObject obj, bool update)
        {
            if (obj.Attributes == null) obj.CreateAttributes();
            obj.Attributes.PerformLayout();
            ((GH_DocumentObject)obj).Document = this;
            Objects.Add(obj);
            obj.AddedToDocument(this);
            return true;
        }

        // solves every expired object, upstream first; an expiry with recompute during a solution schedules one more
        public void NewSolution(bool expireAllObjects)
        {
            if (_solving) { _again = true; return; }
            do
            {
                _again = false;
                _solving = true;
                try
                {
                    if (expireAllObjects) Objects.ForEach(o => o.ExpireSolution(false));
                    expireAllObjects = false;
                    foreach (var obj in Objects.OfType<GH_ActiveObject>().ToList())
                        Solve(obj);
                }
                finally { _solving = false; }
                SolutionEnd?.Invoke(this, new GH_SolutionEventArgs());
                _solving = true;
                // Runs the actions queued by InvokeOnUiThread right after each solution, on the
                // solving thread. Rhino runs them on its UI thread when the message loop reaches
                // them.
                try { Rhino.RhinoApp.RunPending(); }
                finally { _solving = false; }
            } while (_again);
        }

        private void Solve(GH_ActiveObject obj)
        {
            // Locked is not checked, so locked objects are still computed here; Grasshopper skips
            // disabled objects in a solution.
            if (!obj.Expired || !_inProgress.Add(obj)) return;
            foreach (var source in obj.UpstreamSources().ToList())
                Solve((GH_ActiveObject)((IGH_ActiveObject)source.OwnerComponent ?? source));
            obj.ComputeData();
            _inProgress.Remove(obj);
        }
    }

    internal class GH_FloatingAttributes : GH_Attributes<IGH_DocumentObject>
    {
        public GH_FloatingAttributes(IGH_DocumentObject owner) : base(owner) { }
    }

    public static class GH_FontServer
    {
        private static Font _standard;
        public static Font Standard => _standard ??= new Font(FontFamily.GenericSansSerif, 8f);
    }

    public static class GH_Convert
    {
        public static Point ToPoint(PointF point) => new Point((int)Math.Round(point.X), (int)Math.Round(point.Y));
    }

    public abstract class GH_Attributes<T> : IGH_Attributes where T : class, IGH_DocumentObject
    {
        private PointF _pivot;

        protected GH_Attributes(T owner) { Owner = owner; }

        public T Owner { get; }
        public IGH_DocumentObject DocObject => Owner;
        public RectangleF Bounds { get; set; }
        public bool Selected { get; set; }

        public PointF Pivot
        {
            get => _pivot;
            set { _pivot = value; Bounds = new RectangleF(value, Bounds.Size); }
        }

        /// <summary>
        /// Uses a fixed 100 by 20 box here; Grasshopper sizes an object's box from its name and
        /// icon.
        /// </summary>
        protected virtual void Layout() => Bounds = new RectangleF(Pivot, new SizeF(100, 20));
        /// <summary>
        /// Draws nothing in this stub; Grasshopper's attributes paint the object on the canvas.
        /// </summary>
        protected virtual void Render(GUI.Canvas.GH_Canvas canvas, Graphics graphics, GUI.Canvas.GH_CanvasChannel channel) { }
        public virtual GUI.Canvas.GH_ObjectResponse RespondToMouseDown(GUI.Canvas.GH_Canvas sender, GUI.GH_CanvasMouseEvent e) => GUI.Canvas.GH_ObjectResponse.Ignore;
        public virtual GUI.Canvas.GH_ObjectResponse RespondToMouseUp(GUI.Canvas.GH_Canvas sender, GUI.GH_CanvasMouseEvent e) => GUI.Canvas.GH_ObjectResponse.Ignore;
        public virtual GUI.Canvas.GH_ObjectResponse RespondToMouseMove(GUI.Canvas.GH_Canvas sender, GUI.GH_CanvasMouseEvent e) => GUI.Canvas.GH_ObjectResponse.Ignore;

        // host side: what the canvas calls
        public void PerformLayout() => Layout();
        public void RenderToCanvas(GUI.Canvas.GH_Canvas canvas, Graphics graphics, GUI.Canvas.GH_CanvasChannel channel) => Render(canvas, graphics, channel);
    }
}

namespace Grasshopper.Kernel.Attributes
{
    public class GH_ComponentAttributes : GH_Attributes<IGH_Component>
    {
        public GH_ComponentAttributes(IGH_Component owner) : base(owner) { }

        // the component's box, its inputs stacked on the left and its outputs on the right
        protected override void Layout()
        {
            var p = Owner.Params;
            int rows = Math.Max(1, Math.Max(p.Input.Count, p.Output.Count));
            // Uses a fixed width and 20 units per row here; Grasshopper measures the parameter
            // names to size the component box.
            Bounds = new RectangleF(Pivot.X, Pivot.Y, 120f, rows * 20f);
            void Place(List<IGH_Param> list, float x)
            {
                for (int i = 0; i < list.Count; i++)
                {
                    if (list[i].Attributes == null) list[i].CreateAttributes();
                    list[i].Attributes.Bounds = new RectangleF(x, Pivot.Y + i * 20f, 40f, 20f);
                }
            }
            Place(p.Input, Pivot.X);
            Place(p.Output, Pivot.X + 80f);
        }
    }
}

namespace Grasshopper.Kernel.Parameters
{
    public class Param_String : GH_Param<GH_String>
    {
        public Param_String() : base(new GH_InstanceDescription("Text", "Txt", "Text", "Params", "Primitive")) { }
        public override Guid ComponentGuid => new Guid("3ede854e-c753-40eb-84cb-b48008f14fd4");
    }

    public class Param_Number : GH_Param<GH_Number>
    {
        public Param_Number() : base(new GH_InstanceDescription("Number", "Num", "Number", "Params", "Primitive")) { }
        public override Guid ComponentGuid => new Guid("3e8ca6be-fda8-4aaf-b5c0-3c54c8bb7312");
    }

    public class Param_Integer : GH_Param<GH_Integer>
    {
        public Param_Integer() : base(new GH_InstanceDescription("Integer", "Int", "Integer", "Params", "Primitive")) { }
        public override Guid ComponentGuid => new Guid("2e3ab970-8545-46bb-836c-1c11e5610bce");
    }

    public class Param_Boolean : GH_Param<GH_Boolean>
    {
        public Param_Boolean() : base(new GH_InstanceDescription("Boolean", "Bool", "Boolean", "Params", "Primitive")) { }
        public override Guid ComponentGuid => new Guid("cb95db89-6165-43b6-9c41-5702bc5bf137");
    }

    public class Param_GenericObject : GH_Param<IGH_Goo>
    {
        public Param_GenericObject() : base(new GH_InstanceDescription("Data", "Data", "Data", "Params", "Primitive")) { }
        public override Guid ComponentGuid => new Guid("8ec86459-bf01-4409-baee-174d0d2b13d0");
    }

    public class Param_Point : GH_Param<GH_Point>
    {
        public Param_Point() : base(new GH_InstanceDescription("Point", "Pt", "Point", "Params", "Geometry")) { }
        public override Guid ComponentGuid => new Guid("fbac3e32-f100-4292-8692-77240a42fd1a");
    }

    public class Param_Line : GH_Param<GH_Line>
    {
        public Param_Line() : base(new GH_InstanceDescription("Line", "Ln", "Line", "Params", "Geometry")) { }
        public override Guid ComponentGuid => new Guid("8529dbdf-9b6f-42e9-8e1f-c7a2bde56a70");
    }
}

namespace Grasshopper.Kernel.Undo
{
    internal static class GH_UndoNamespace { }
}
