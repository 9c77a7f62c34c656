/*
 * Holds deflection results keyed by long member id; each member maps string keys to fields, and
 * each field has begin and end positions as strings plus one LcResults per load case with 14
 * deflection values.
 */
using System.Runtime;
using System.Collections.Generic;

namespace Brinofen
{
    public class MemberDefl : Dictionary<long, MemberDefl.Member>
    {
        public class LcResults
        {
            public readonly double[] Defls = new double[14];
            public string LCase = string.Empty;
        }

        public class Field
        {
            /// <summary>
            /// The reference is readonly, so results are appended to this list and the list itself
            /// is never replaced.
            /// </summary>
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
