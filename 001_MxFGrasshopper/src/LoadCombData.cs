/*
 * Holds one load combination: its type text, which defaults to "Pe.C.", and a list of
 * coefficients.
 */
using System;
using System.Collections.Generic;

namespace MxFGrasshopper
{
    public class LoadCombData
    {
        public string Type = "Pe.C.";
        public List<double> LoadCasesCoef = new List<double>();

        public LoadCombData()
        {
        }
    }
}
