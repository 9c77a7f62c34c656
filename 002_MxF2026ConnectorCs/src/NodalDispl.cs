/*
 * Holds displacement results keyed by long node id, each node having one LcResults per load case
 * with six displacement values and the load case name.
 */
using System.Runtime;
using System.Collections.Generic;

namespace Brinofen
{
    public class NodalDispl : Dictionary<long, NodalDispl.Node>
    {
        public class LcResults
        {
            public readonly double[] Displ = new double[6];
            public string LCase = string.Empty;
        }

        public class Node
        {
            public readonly List<LcResults> LcRes = new();
        }
    }
}
