/*
 * Holds nodal force results keyed by long id; each entry records begin and end node ids and, for
 * each load case, six forces at each end plus load case and Tc strings.
 */
using System.Runtime;
using System.Collections.Generic;

namespace Brinofen
{
    public class NodalForces : Dictionary<long, NodalForces.Member>
    {
        public class LcResults
        {
            public readonly double[] ForcesBeg = new double[6];
            public readonly double[] ForcesEnd = new double[6];
            public string LCase = string.Empty;
            public string Tc = string.Empty;
        }

        public class Member
        {
            public long BegNodeID;
            public long EndNodeID;

            public readonly List<LcResults> LcRes = new();
        }
    }
}
