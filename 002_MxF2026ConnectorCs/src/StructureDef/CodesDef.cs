/*
 * Lists the general design codes, maps their names to GeneralCode, and gives for each code a
 * default string of comma-separated tag:number pairs.
 */
using System.Collections.Generic;

namespace Brinofen.StructureDef
{
    public static class CodesDef
    {
        public enum GeneralCode
        {
            En,
            NenEn,
            NbnEn,
            LstEn,
            DinEn,
        };

        /// <summary>
        /// Keep this in step with DefaultCodeName, because Names maps "NEN-EN" to NenEn.
        /// </summary>
        public const GeneralCode DefaultGeneralCode = GeneralCode.NenEn;
        public const string DefaultCodeName = "NEN-EN";

        /// <summary>
        /// Uses the default case-sensitive comparer, so "nen-en" is not found.
        /// </summary>
        public static IReadOnlyDictionary<string, GeneralCode> Names = new Dictionary<string, GeneralCode>()
        {
            { "EN", GeneralCode.En },
            { "NEN-EN", GeneralCode.NenEn },
            { "NBN-EN", GeneralCode.NbnEn },
            { "LST-EN", GeneralCode.LstEn },
            { "DIN-EN", GeneralCode.DinEn },
        };

        /// <summary>
        /// Each string holds the same eight tags in the same order, GEN to GEO, so it can be split
        /// on ',' and then on ':'.
        /// </summary>
        public static IReadOnlyDictionary<GeneralCode, string> Defaults = new Dictionary<GeneralCode, string>()
        {
            { GeneralCode.En, "GEN:2,LDS:3,CON:4,STE:5,TIM:57,JCN:6,MAS:64,GEO:76" },
            { GeneralCode.NenEn, "GEN:7,LDS:8,CON:9,STE:10,TIM:58,JCN:11,MAS:65,GEO:77" },
            { GeneralCode.NbnEn, "GEN:18,LDS:19,CON:20,STE:21,TIM:60,JCN:6,MAS:64,GEO:76" },
            { GeneralCode.LstEn, "GEN:68,LDS:62,CON:4,STE:5,TIM:57,JCN:6,MAS:75,GEO:76" },
            { GeneralCode.DinEn, "GEN:82,LDS:85,CON:4,STE:84,TIM:57,JCN:6,MAS:64,GEO:76" },
        };
    }
}
