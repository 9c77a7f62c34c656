/*
 * Models load case type definitions: Data lists load case types, each with a numeric lctype, a
 * name and the element categories that belong to it.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Brinofen
{
    public class LoadCasesDef : MxFJsonRoot<LoadCasesDef.Data>
    {
        public class ElementCategory
        {
            public int id { get; set; }
            public string? name { get; set; }
        }

        public class LCaseType
        {
            public int lctype { get; set; }
            public string? name { get; set; }
            /// <summary>
            /// Stays null when the JSON has no such key, so readers must check before iterating.
            /// </summary>
            public List<ElementCategory>? element_categories { get; set; }
        }
        
        public class Data
        {
            public List<LCaseType>? lcase_types { get; set; }
        }
    }
}
