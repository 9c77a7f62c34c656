/*
 * Maps load-type and load-direction symbols to enumerations under Brinofen.Xml.Load, ignoring
 * case, and derives reverse maps with ToDictionary so each enum value converts back to its symbol
 * as written here. Each reverse map must stay below its forward map, because static initializers
 * run in textual order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Brinofen.StructureDef
{
    public static class Loads
    {
        /// <summary>
        /// Keys are compared ignoring case, so "q" and "Q" are the same key; adding a symbol that
        /// differs from another only by case makes the collection initializer throw during type
        /// initialization.
        /// </summary>
        public static readonly Dictionary<string, Brinofen.Xml.Load.ELoadType> Type = new Dictionary<string, Brinofen.Xml.Load.ELoadType>( StringComparer.OrdinalIgnoreCase )
        {
            { "q", Brinofen.Xml.Load.ELoadType.LOAD_Q },
            { "qC", Brinofen.Xml.Load.ELoadType.LOAD_QC },
            { "F", Brinofen.Xml.Load.ELoadType.LOAD_F },
            { "N", Brinofen.Xml.Load.ELoadType.LOAD_N },
            { "qG", Brinofen.Xml.Load.ELoadType.LOAD_QG },
            { "qT", Brinofen.Xml.Load.ELoadType.LOAD_QT },
            { "U", Brinofen.Xml.Load.ELoadType.LOAD_U },
        };

        /// <summary>
        /// Returns the symbol with the case used above, for example LOAD_QC gives "qC".
        /// </summary>
        public static readonly Dictionary<Brinofen.Xml.Load.ELoadType, string> TypeR = Type.ToDictionary( x => x.Value, x => x.Key );

        /// <summary>
        /// A symbol is an axis letter, an optional r and then an optional ' or " (written \" in the
        /// literal), which gives 18 entries, for example "Zr'" gives DIRECTION_ZR1 and "xr" matches
        /// "Xr".
        /// </summary>
        public static readonly Dictionary<string, Brinofen.Xml.Load.ELoadsDirection> Direction = new Dictionary<string, Brinofen.Xml.Load.ELoadsDirection>( StringComparer.OrdinalIgnoreCase )
        {
            { "X", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_X },
            { "Y", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_Y },
            { "Z", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_Z },
            { "X'", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_X1 },
            { "Y'", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_Y1 },
            { "Z'", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_Z1 },
            { "X\"", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_X2 },
            { "Y\"", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_Y2 },
            { "Z\"", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_Z2 },
            { "Xr", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_XR },
            { "Yr", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_YR },
            { "Zr", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_ZR },
            { "Xr'", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_XR1 },
            { "Yr'", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_YR1 },
            { "Zr'", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_ZR1 },
            { "Xr\"", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_XR2 },
            { "Yr\"", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_YR2 },
            { "Zr\"", Brinofen.Xml.Load.ELoadsDirection.DIRECTION_ZR2 },
        };

        /// <summary>
        /// Returns the symbol as written above, for example DIRECTION_Y2 gives Y followed by a
        /// double quote.
        /// </summary>
        public static readonly Dictionary<Brinofen.Xml.Load.ELoadsDirection, string> DirectionR = Direction.ToDictionary( x => x.Value, x => x.Key );
    }
}
