/*
 * Holds one result set in three forms: the parsed results, the raw JSON text, and a map from
 * support ID to base node ID.
 */
using Brinofen;
using System.Collections.Generic;

namespace MxFGrasshopper
{
    public class ResultsData
    {
        public MxFResultsJson ResultsJson;
        public string JsonStr;
        public Dictionary<long, long> SupportsBase; //stored as <support ID, base node ID>


        public ResultsData() { }

        /// <summary>
        /// The support-to-base map is copied from the model at construction, so it can be read from
        /// the results alone. A repeated support ID makes Dictionary.Add throw.
        /// </summary>
        public ResultsData(MxFResultsJson resultsJson, ModelData modelData, string json)
        {
            ResultsJson = resultsJson;
            JsonStr = json;

            //cache base nodes of supports
            SupportsBase = new Dictionary<long, long>();
            foreach (var support in modelData.MxModel.Structure.ListSupports)
            {
                SupportsBase.Add(support.nID, support.nBase);
            }
        }
    }
}
