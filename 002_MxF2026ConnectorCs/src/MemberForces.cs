/*
 * Has the same member, field and load case layout as MemberDefl, but each load case keeps its
 * force values as strings.
 */
using System.Runtime;
using System.Collections.Generic;

namespace Brinofen
{
    public class MemberForces : Dictionary<long, MemberForces.Member>
    {
        public class LcResults
        {
            /// <summary>
            /// The array length comes from the Count enum member, so every EMemberForce value below
            /// Count indexes its own slot, and adding an enum member before Count grows the array.
            /// </summary>
            public readonly string[] Forces = new string[(int)ResultsDef.EMemberForce.Count];
            public string LCase = string.Empty;
        }

        public class Field
        {
            public readonly List<LcResults> LcRes = new();
            public string PosBeg = string.Empty;
            public string PosEnd = string.Empty;
        }

        public class Member
        {
            public readonly Dictionary<string, Field> Fields = new();
        }
    }
}
