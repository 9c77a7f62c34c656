/*
 * Holds support reactions keyed by long id, with EType recording whether the collection concerns
 * nodes or members. Each Support wraps an Xml.Support, adds a position, and keeps per-load-case
 * lists of six reaction values.
 */
using System.Runtime;
using System.Collections.Generic;

namespace Brinofen
{
    public class SuppReactions : Dictionary<long, SuppReactions.Support>
    {
        public enum EObjType
        {
            Node,
            Member
        }

        public class LcResults
        {
            public readonly double[] Reactions = new double[6];

            public string LCase = string.Empty;
        }

        public class Support
        {
            /// <summary>
            /// Base and PlStyle are computed from this object on every read rather than copied at
            /// construction.
            /// </summary>
            private readonly Brinofen.Xml.Support _supp;

            public double Position;

            public List<LcResults> LcRes = new();

            public Support(Brinofen.Xml.Support supp)
            {
                _supp = supp;
            }

            public int Base => (int)_supp.nBase;
            public Brinofen.Xml.Placement.EStyle PlStyle => _supp.eStyle;
        }

        public EObjType EType;
    }
}
