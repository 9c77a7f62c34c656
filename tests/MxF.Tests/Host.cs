/*
 * Test helpers that drive Grasshopper components through their parameters. Objects are added to a
 * GH_Document, named inputs get persistent data, outputs are wired to inputs, a solution runs, and
 * outputs are read back flattened. Set only expires an input, so new values reach outputs after
 * Solve. Test parallelization is off because the tests share static state, such as a field that
 * PluginTests overwrites through reflection.
 */
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;
using MxFGrasshopper;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MxF.Tests
{
    // the host's part, as a user does it on the canvas: place, type values into inputs, wire, solve, read
    public static class Host
    {
        public static T Place<T>(GH_Document doc, T obj) where T : IGH_DocumentObject
        {
            doc.AddObject(obj, false);
            return obj;
        }

        public static void Set(GH_Component c, string input, params object[] values)
        {
            // First throws when no input has this name, so a misspelt name fails the test at once.
            var p = c.Params.Input.First(x => x.Name == input);
            p.PersistentData.Clear();
            p.PersistentData.AddRange(values.Select(Goo));
            p.ExpireSolution(false);
        }

        /// <summary>
        /// Wraps plain values in the matching goo type: 1.0 becomes a GH_Number and 7 a GH_Integer,
        /// and goo passes through unchanged.
        /// </summary>
        public static IGH_Goo Goo(object v) => v switch
        {
            IGH_Goo g => g,
            string s => new GH_String(s),
            double d => new GH_Number(d),
            int i => new GH_Integer(i),
            bool b => new GH_Boolean(b),
            _ => new GH_ObjectWrapper(v),
        };

        public static void Wire(GH_Component from, string output, GH_Component to, string input)
            => to.Params.Input.First(x => x.Name == input).AddSource(from.Params.Output.First(x => x.Name == output));

        public static List<IGH_Goo> Out(GH_Component c, string output) => c.Params.Output.First(x => x.Name == output).VolatileData.FlattenData();

        public static List<T> Values<T>(GH_Component c, string output) => Out(c, output).Select(g => ((GH_Goo<T>)g).Value).ToList();

        /// <summary>
        /// Single throws unless the output holds exactly one item; a goo of another type yields
        /// null rather than an exception.
        /// </summary>
        public static T One<T>(GH_Component c, string output) where T : class, IGH_Goo => Out(c, output).Single() as T;

        public static void Solve(GH_Document doc) => doc.NewSolution(false);

        public static IList<string> Errors(GH_Component c) => c.RuntimeMessages(GH_RuntimeMessageLevel.Error);

        // the model that Model: Create makes once the dongle allows it
        public static ModelGoo NewModel(GH_Document doc)
        {
            var owner = Place(doc, new ModelCreate());
            return new ModelGoo(owner, ModelApiType.Local);
        }
    }
}
