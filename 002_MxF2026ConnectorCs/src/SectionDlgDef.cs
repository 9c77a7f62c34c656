/*
 * Models a section dialog: an optional data object carrying section and material names, a top
 * material, an angle, and tension and compression switches.
 */
using System.Text.Json.Serialization;

namespace Brinofen
{
    public class SectionDlgDef
    {
        public class Data
        {
            public string? section { get; set; }
            public string? material { get; set; }
            public string? material_top { get; set; }
            public double angle { get; set; }
            public bool tension { get; set; }
            public bool compression { get; set; }
        }

        public Data? data { get; set; }
    }
}
