// The start of the plug-in: the host's part and no more. Loads the plug-in assembly as Grasshopper does, puts a
// small definition into a document, solves it and prints what each component gave; then one use of the connector.
using System;
using System.Linq;
using System.Reflection;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Special;
using MxFGrasshopper;
using MxFGrasshopper.Components.Actions;

public static class Program
{
    /// <summary>
    /// Adds the component to the document and hands back the same instance with its concrete type,
    /// so the caller can keep wiring it by index.
    /// </summary>
    private static T Place<T>(GH_Document doc, T obj) where T : GH_Component
    {
        doc.AddObject(obj, false);
        return obj;
    }

    /// <summary>
    /// Connects output slot `output` of one component to input slot `input` of another. Data then
    /// flows along this link when the document is solved.
    /// </summary>
    private static void Wire(GH_Component from, int output, GH_Component to, int input) => to.Params.Input[input].AddSource(from.Params.Output[output]);

    private static void Type(GH_Component c, int input, object value)
    {
        var p = c.Params.Input[input];
        p.PersistentData.Clear();
        p.PersistentData.Add(value is string s ? new Grasshopper.Kernel.Types.GH_String(s) : (Grasshopper.Kernel.Types.IGH_Goo)new Grasshopper.Kernel.Types.GH_Number(Convert.ToDouble(value)));
    }

    public static void Main()
    {
        // Registers the plug-in assembly with the component server, which returns its descriptive
        // info. The proxy count printed next shows how many objects the server now knows.
        var info = Instances.ComponentServer.LoadAssembly(Assembly.Load("MxFGrasshopper"));
        Console.WriteLine($"Loaded {info.Name} {info.Version}: {info.Description}, {Instances.ComponentServer.ObjectProxies.Count} objects");

        var doc = new GH_Document();
        var n1 = Place(doc, new CreateNode());
        var n2 = Place(doc, new CreateNode());
        // Only the second node gets a typed value, so the two nodes the member joins differ in
        // their first input.
        Type(n2, 0, 6.0);
        var section = Place(doc, new CreateSection());
        var member = Place(doc, new MxFMemberCreate());
        Wire(n1, 0, member, 0); Wire(n2, 0, member, 1); Wire(section, 0, member, 2);
        var s1 = Place(doc, new CreateSupport());
        var s2 = Place(doc, new CreateSupport());
        // Input 9 of each support receives one of the two nodes, giving one support per member
        // end.
        Wire(n1, 0, s1, 9); Wire(n2, 0, s2, 9);
        var lcase = Place(doc, new CreateLoadCase());
        var load = Place(doc, new CreateLoad());
        Type(load, 1, 10.0); Type(load, 2, 10.0);
        // No value list is placed here, so this takes the last one some placed component added to
        // the document; if there is none, Last throws.
        var direction = doc.Objects.OfType<GH_ValueList>().Last();
        // If no item is named "Z", FindIndex gives -1 and SelectItem clears every selection. A
        // drop-down list then falls back to its first item.
        direction.SelectItem(direction.ListItems.FindIndex(i => i.Name == "Z"));
        Wire(member, 0, load, 6); Wire(lcase, 0, load, 7);
        var create = Place(doc, new ModelCreate());
        var add = Place(doc, new ModelAdd());
        Wire(create, 0, add, 0);
        // All five objects feed the same input 1 of the add component, so that input holds five
        // sources.
        foreach (var obj in new GH_Component[] { member, s1, s2, lcase, load })
            Wire(obj, 0, add, 1);
        var calc = Place(doc, new ModelCalculate());
        Wire(add, 0, calc, 0);
        Type(calc, 1, "sr");
        var reactions = Place(doc, new ExtractSupportReactions());
        Wire(calc, 1, reactions, 0);

        // Nothing is computed until this call. The outputs read below are the volatile data this
        // solution left behind.
        doc.NewSolution(false);

        foreach (var c in doc.Objects.OfType<GH_Component>())
        {
            Console.WriteLine($"{c.Name}:");
            foreach (var p in c.Params.Output)
                Console.WriteLine($"  {p.Name} = [{string.Join(", ", p.VolatileData.FlattenData().Select(g => g?.ToString() ?? "null"))}]");
            // Messages are printed errors first, then warnings, then remarks.
            foreach (var level in new[] { GH_RuntimeMessageLevel.Error, GH_RuntimeMessageLevel.Warning, GH_RuntimeMessageLevel.Remark })
                foreach (var m in c.RuntimeMessages(level))
                    Console.WriteLine($"  {level}: {m}");
        }

        // the connector as a library: equal nodes are merged, labels name the objects
        var structure = new Brinofen.Xml.Structure();
        long a = structure.AddNode(new Brinofen.Xml.Node(0, 0, 0));
        long b = structure.AddNode(new Brinofen.Xml.Node(0, 0, 0), 5);
        Console.WriteLine($"Connector: nodes {Brinofen.StructureDef.Labels.Node(a)} and {Brinofen.StructureDef.Labels.Node(b)}, {structure.ListNodes.Count} in the structure");
    }
}
