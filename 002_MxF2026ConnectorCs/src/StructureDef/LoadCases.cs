/*
 * Translates between text labels and enumerations or integer codes declared under Brinofen.Xml for
 * load-case types, favourable or unfavourable signs and imposed-load categories. The reverse maps
 * are built with ToDictionary from a forward map, so a forward map and its reverse always stay in
 * step. Static initializers run in textual order, so each reverse map must stay below the map it
 * inverts, or that map would still be null. Category labels come in two spellings with equal
 * integer codes, and only the older spelling has a reverse map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Brinofen.Xml.LoadCase;
using static Brinofen.Xml.LoadComb;
using static Brinofen.Xml.LoadGen;

namespace Brinofen.StructureDef
{
    /// <summary>
    /// Its fields are built once, before first use; if an initializer throws, such as ToDictionary
    /// meeting a repeated value, every later use of the class throws TypeInitializationException.
    /// </summary>
    public static class LoadCases
	{  
        /// <summary>
        /// String == compares ordinally and accepts null, so only an exact "+" or "-" is
        /// recognised; "+/-", "" and null fall through to ELCWF_FAV_UNFAV. It never returns
        /// ELCWF_UNDEF, so the "" that mLCFavUnfav gives for UNDEF reads back as FAV_UNFAV, while
        /// "+", "-" and "+/-" round-trip.
        /// </summary>
        public static ELCombWindFilter LCFavUnfav( string sFavUnfav )
		{
			if ( "+" == sFavUnfav )
				return ELCombWindFilter.ELCWF_POS_FAVOURABLE;
			else if ( "-" == sFavUnfav )
				return ELCombWindFilter.ELCWF_NEG_UNFAVOURABLE;
			
			return ELCombWindFilter.ELCWF_FAV_UNFAV;
		}

        /// <summary>
        /// English labels, matched ignoring case, with each of the 15 case types once; the reverse
        /// map below needs that, because ToDictionary throws on a repeated value.
        /// </summary>
        public static readonly Dictionary<string, Brinofen.Xml.LoadCase.ELCaseType> mLCType = new Dictionary<string, Brinofen.Xml.LoadCase.ELCaseType>( StringComparer.OrdinalIgnoreCase )
        {
            { "Permanent actions", ELCaseType.LCTYPE_PERMANENT },
            { "Imposed loads", ELCaseType.LCTYPE_LIVELOAD },
            { "Snow load", ELCaseType.LCTYPE_SNOWLOAD },
            { "Rain load", ELCaseType.LCTYPE_RAINLOAD },
            { "Wind load", ELCaseType.LCTYPE_WINDLOAD },
            { "Accidental actions", ELCaseType.LCTYPE_ACCIDENTAL },
            { "Variable actions", ELCaseType.LCTYPE_VARIABLE },
            { "Prestressing actions", ELCaseType.LCTYPE_PRESTRESSING },
            { "Buckling length", ELCaseType.LCTYPE_BUCKLINGLENGTH },
            { "Support displacement load", ELCaseType.LCTYPE_PRESTRESSING_SUPPORTDISPLACEMENT },
            { "Temperature load", ELCaseType.LCTYPE_VARIABLE_TEMPERATURE },
            { "Moving loads", ELCaseType.LCTYPE_VARIABLE_MOVINGLOADS },
            { "Initial imperfection", ELCaseType.LCTYPE_INITIALIMPERFECTION },
            { "Initial Prestress", ELCaseType.LCTYPE_INITIALPRESTRESS },
            { "Acting prestress", ELCaseType.LCTYPE_ACTINGPRESTRESS }
        };

        /// <summary>
        /// Dutch labels for the same 15 case types in the same order, also matched ignoring case;
        /// mLCType2 is built only from mLCType, so "Windbelasting" gives LCTYPE_WINDLOAD, which
        /// maps back to "Wind load".
        /// </summary>
        public static readonly Dictionary<string, Brinofen.Xml.LoadCase.ELCaseType> mLCTypeNL = new Dictionary<string, Brinofen.Xml.LoadCase.ELCaseType>( StringComparer.OrdinalIgnoreCase )
        {
            { "Permanent", ELCaseType.LCTYPE_PERMANENT },
            { "Veranderlijk", ELCaseType.LCTYPE_LIVELOAD },
            { "Sneeuwbelasting", ELCaseType.LCTYPE_SNOWLOAD },
            { "Regenwaterbelasting", ELCaseType.LCTYPE_RAINLOAD },
            { "Windbelasting", ELCaseType.LCTYPE_WINDLOAD },
            { "Bijzonder", ELCaseType.LCTYPE_ACCIDENTAL },
            { "Variabel", ELCaseType.LCTYPE_VARIABLE },
            { "Voorspan", ELCaseType.LCTYPE_PRESTRESSING },
            { "Kniklengte", ELCaseType.LCTYPE_BUCKLINGLENGTH },
            { "Opgelegde verplaatsing", ELCaseType.LCTYPE_PRESTRESSING_SUPPORTDISPLACEMENT },
            { "Temperatuurslast", ELCaseType.LCTYPE_VARIABLE_TEMPERATURE },
            { "Mobiele lasten", ELCaseType.LCTYPE_VARIABLE_MOVINGLOADS },
            { "Initieele imperfectie", ELCaseType.LCTYPE_INITIALIMPERFECTION },
            { "Initiele voorspanning", ELCaseType.LCTYPE_INITIALPRESTRESS },
            { "Werkvoorspanning", ELCaseType.LCTYPE_ACTINGPRESTRESS }
        };

        /// <summary>
        /// Reverses mLCType and returns the key as written there, for example LCTYPE_WINDLOAD gives
        /// "Wind load".
        /// </summary>
        public static readonly Dictionary<ELCaseType, string> mLCType2 = mLCType.ToDictionary( x => x.Value, x => x.Key );

        /// <summary>
        /// Text for each listed filter value; a filter value not listed here makes the indexer
        /// throw.
        /// </summary>
        public static readonly Dictionary<ELCombWindFilter, string> mLCFavUnfav =
			new Dictionary<ELCombWindFilter, string>()
		{  
			{ ELCombWindFilter.ELCWF_UNDEF, "" },
			{ ELCombWindFilter.ELCWF_POS_FAVOURABLE, "+" },
			{ ELCombWindFilter.ELCWF_NEG_UNFAVOURABLE, "-" },
			{ ELCombWindFilter.ELCWF_FAV_UNFAV, "+/-" }
		};

        /// <summary>
        /// Labels are spelled exactly like the keys of mCategoriesLoadsCode8Old (no space before
        /// the brackets, "accesible", 120 kN limits), so a label found here is also a key there,
        /// but that map compares with case.
        /// </summary>
        public static readonly Dictionary<string, EImposedLoadCat> mImposedLoadCat = new Dictionary<string, EImposedLoadCat>( StringComparer.OrdinalIgnoreCase )
        {
            { "None", EImposedLoadCat.NONE },
            { "A - Floors", EImposedLoadCat.A_FLOORS },
            { "A - Stairs", EImposedLoadCat.A_STAIRS },
            { "A - Balconies", EImposedLoadCat.A_BALCONIES },
            { "B - Office areas", EImposedLoadCat.B },
            { "C1 - Tables(standard buildings)", EImposedLoadCat.C1_STANDARD },
            { "C1 - Tables(school buildings)", EImposedLoadCat.C1_SCHOOLS },
            { "C2 - Fixed seats(standard buildings)", EImposedLoadCat.C2_STANDARD },
            { "C2 - Fixed seats(school buildings)", EImposedLoadCat.C2_SCHOOLS },
            { "C3 - Without obstacles for moving", EImposedLoadCat.C3 },
            { "C4 - Physical activities", EImposedLoadCat.C4 },
            { "C5 - Large crowds", EImposedLoadCat.C5 },
            { "D1 - Retail", EImposedLoadCat.D1 },
            { "D2 - Department", EImposedLoadCat.D2 },
            { "E2 - Industrial use", EImposedLoadCat.E2 },
            { "E1 - Shops", EImposedLoadCat.E1_SHOPS },
            { "E1 - Libraries", EImposedLoadCat.E1_LIBRARIES },
            { "E1 - Others", EImposedLoadCat.E1_OTHERS },
            { "F - Light vehicles<25 kN", EImposedLoadCat.F },
            { "G - Medium vehicle 25 kN to 120 kN", EImposedLoadCat.G_MEDIUM },
            { "G - Vehicle >120 kN", EImposedLoadCat.G_BIG },
            { "H - Roofs not accesible", EImposedLoadCat.H },
            { "I - (A - Floors)", EImposedLoadCat.IA_FLOORS },
            { "I - (A - Stairs)", EImposedLoadCat.IA_STAIRS },
            { "I - (A - Balconies)", EImposedLoadCat.IA_BALCONIES },
            { "I - (B - Office areas)", EImposedLoadCat.IB },
            { "I - (C1 - Tables)", EImposedLoadCat.IC1 },
            { "I - (C2 - Fixed seats)", EImposedLoadCat.IC2 },
            { "I - (C3 - Without obstacles for moving)", EImposedLoadCat.IC3 },
            { "I - (C4 - Physical activities)", EImposedLoadCat.IC4 },
            { "I - (C5 - Large crowds)", EImposedLoadCat.IC5 },
            { "I - (D1 - Retail)", EImposedLoadCat.ID1 },
            { "I - (D2 - Department)", EImposedLoadCat.ID2 },
            { "K - Roofs accesible special services", EImposedLoadCat.K },
            { "K - Helicopter class HC1", EImposedLoadCat.K_HC1 },
            { "K - Helicopter class HC2", EImposedLoadCat.K_HC2 },
            { "Roof underground level", EImposedLoadCat.ROOFUNDERGROUND },
            { "User defined (floor)", EImposedLoadCat.USERDEF_FLOOR },
            { "User defined (roof)", EImposedLoadCat.USERDEF_ROOF }
        };

        /// <summary>
        /// Reverses mImposedLoadCat, for example E1_LIBRARIES gives "E1 - Libraries"; like mLCType2
        /// it must stay below its source.
        /// </summary>
        public static readonly Dictionary<EImposedLoadCat, string> mImposedLoadCat2 = mImposedLoadCat.ToDictionary( x => x.Value, x => x.Key );

        /// <summary>
        /// A second spelling of the same 39 categories: a space before the brackets, "Light
        /// vehicles &lt;25 kN", 160 kN instead of 120 kN for the G classes, and "accessible".
        /// Lookups compare with case, and each code equals the one the older map gives for the
        /// matching older label, for example both medium-vehicle labels give 316.
        /// </summary>
        public static readonly Dictionary<string, int> mCategoriesLoadsCode8 = new Dictionary<string, int>()
        {
            { "None", 0 },
            { "A - Floors", 200 },
            { "A - Stairs", 201 },
            { "A - Balconies", 202 },
            { "B - Office areas", 203 },
            { "C1 - Tables (standard buildings)", 322 },
            { "C1 - Tables (school buildings)", 323 },
            { "C2 - Fixed seats (standard buildings)", 324 },
            { "C2 - Fixed seats (school buildings)", 325 },
            { "C3 - Without obstacles for moving", 206 },
            { "C4 - Physical activities", 207 },
            { "C5 - Large crowds", 208 },
            { "D1 - Retail", 209 },
            { "D2 - Department", 210 },
            { "E2 - Industrial use", 212 },
            { "E1 - Shops", 312 },
            { "E1 - Libraries", 313 },
            { "E1 - Others", 314 },
            { "F - Light vehicles <25 kN", 315 },
            { "G - Medium vehicle 25 kN to 160 kN", 316 },
            { "G - Vehicle >160 kN", 317 },
            { "H - Roofs not accessible", 214 },
            { "I - (A - Floors)", 215 },
            { "I - (A - Stairs)", 216 },
            { "I - (A - Balconies)", 217 },
            { "I - (B - Office areas)", 218 },
            { "I - (C1 - Tables)", 219 },
            { "I - (C2 - Fixed seats)", 220 },
            { "I - (C3 - Without obstacles for moving)", 221 },
            { "I - (C4 - Physical activities)", 222 },
            { "I - (C5 - Large crowds)", 223 },
            { "I - (D1 - Retail)", 224 },
            { "I - (D2 - Department)", 225 },
            { "K - Roofs accessible for special services", 226 },
            { "K - Helicopter class HC1", 318 },
            { "K - Helicopter class HC2", 319 },
            { "Roof underground level", 321 },
            { "User defined (floor)", 94 },
            { "User defined (roof)", 95 }
        };

        /// <summary>
        /// Same labels and order as mImposedLoadCat, but compared with case, so a differently cased
        /// label is not found here.
        /// </summary>
        public static readonly Dictionary<string, int> mCategoriesLoadsCode8Old = new Dictionary<string, int>()
        {
            { "None", 0 },
            { "A - Floors", 200 },
            { "A - Stairs", 201 },
            { "A - Balconies", 202 },
            { "B - Office areas", 203 },
            { "C1 - Tables(standard buildings)", 322 },
            { "C1 - Tables(school buildings)", 323 },
            { "C2 - Fixed seats(standard buildings)", 324 },
            { "C2 - Fixed seats(school buildings)", 325 },
            { "C3 - Without obstacles for moving", 206 },
            { "C4 - Physical activities", 207 },
            { "C5 - Large crowds", 208 },
            { "D1 - Retail", 209 },
            { "D2 - Department", 210 },
            { "E2 - Industrial use", 212 },
            { "E1 - Shops", 312 },
            { "E1 - Libraries", 313 },
            { "E1 - Others", 314 },
            { "F - Light vehicles<25 kN", 315 },
            { "G - Medium vehicle 25 kN to 120 kN", 316 },
            { "G - Vehicle >120 kN", 317 },
            { "H - Roofs not accesible", 214 },
            { "I - (A - Floors)", 215 },
            { "I - (A - Stairs)", 216 },
            { "I - (A - Balconies)", 217 },
            { "I - (B - Office areas)", 218 },
            { "I - (C1 - Tables)", 219 },
            { "I - (C2 - Fixed seats)", 220 },
            { "I - (C3 - Without obstacles for moving)", 221 },
            { "I - (C4 - Physical activities)", 222 },
            { "I - (C5 - Large crowds)", 223 },
            { "I - (D1 - Retail)", 224 },
            { "I - (D2 - Department)", 225 },
            { "K - Roofs accesible special services", 226 },
            { "K - Helicopter class HC1", 318 },
            { "K - Helicopter class HC2", 319 },
            { "Roof underground level", 321 },
            { "User defined (floor)", 94 },
            { "User defined (roof)", 95 }
        };

        /// <summary>
        /// Both code maps share their values, so a code read through either one comes back in the
        /// older spelling, for example 316 gives "G - Medium vehicle 25 kN to 120 kN"; a code that
        /// is not listed, such as 204, makes the indexer throw.
        /// </summary>
        public static readonly Dictionary<int, string> mCategoriesLoadsCode8OldR = mCategoriesLoadsCode8Old.ToDictionary( x => x.Value, x => x.Key );
    }
}
