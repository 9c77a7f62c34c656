/*
 * Defines a fixed table for five result groups: nodal forces, member forces, nodal displacements,
 * member deflections and support reactions. Each group has an enum of components, a
 * ResultsProperties array whose element i belongs to enum value i, and a case-insensitive
 * name-to-enum dictionary with its reverse. Every array matches its enum's Count, so adding a
 * component means extending the enum, the array and the name table together, in the same order.
 * Member forces also get a small B/E/TC name table without a properties array.
 */
using System.Dynamic;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Windows.Forms.VisualStyles;

namespace Brinofen {
  public static class ResultsDef {

#region // ENUM definitions
    // nodal forces  # RD(FA) 1.1
    public enum ENodalForce { Nx = 0, Vy = 1, Vz = 2, Mx = 3, My = 4, Mz = 5, Count = Mz + 1 };
    // member forces  # RD(MF) 1.2
    public enum EMemberNode { B, E, TC, };
    /// <summary>
    /// Values 0 to 14 are the force entries, TC is 15 and the X_ entries are 16 to 21.
    /// </summary>
    public enum EMemberForce {
      NxMax = 0, VyB = 1, VyMax = 2, VyE = 3, VzB = 4, VzMax = 5, VzE = 6, MxB = 7, MxE = 8, MyB = 9, MyMax = 10, MyE = 11, MzB = 12, MzMax = 13, MzE = 14,
      /// <summary>
      /// Count = X_Mz0B + 1 = 22, which equals the MemberForces array length, so a loop from 0 to
      /// Count stays in range.
      /// </summary>
      TC = 15, X_MyMax = 16, X_My0A = 17, X_My0B = 18, X_MzMax = 19, X_Mz0A = 20, X_Mz0B = 21, Count = X_Mz0B + 1
    };
    // nodal displ.  # RD(F) 1.3
    public enum ENodalDispl { X, Y, Z, Rx, Ry, Rz, Count };
    // member defl.  # RD(FAC) 1.4
    public enum EMemberDefl {
      /// <summary>
      /// No values are assigned, so declaration order fixes each index from 0 to 13 and Count
      /// becomes 14. This order must match the MemberDefl array entry by entry.
      /// </summary>
      DeflZDist, DeflZ, DisplZDist, DisplZ, DeflYDist, DeflY, DisplYDist, DisplY, FieldBeginX, FieldBeginY, FieldBeginZ, FieldEndX, FieldEndY, FieldEndZ, Count
    };
    // supp. reactions  # RD(S) 1.5
    public enum ESuppReaction { X, Y, Z, Mx, My, Mz, Count = Mz + 1 };
#endregion

    /// <summary>
    /// Has one value per result group, listed in an order that differs from the order in which the
    /// groups are declared below.
    /// </summary>
    public enum EResultsType { NodalForces, MemberForces, SupportReactions, NodalDisplacements, MemberDeflections, };

    /// <summary>
    /// Holds decimal places for display. ResultsProperties turns each into a format string, for
    /// example Force = 2 gives "0.00" and Deflection = 4 gives "0.0000".
    /// </summary>
    public static class Precision {
      public const short
      Tc = 0,
      Length = 3,
      Force = 2,
      Reaction = 3,
      Deflection = 4;
    }
  #region // Result names, numer format...
    // nodal forces  # RD(FA) 1.1
    public static readonly ResultsProperties[] NodalForces = { //Tc
      new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force),
      new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force),
    };
    /// <summary>
    /// Keys compare with OrdinalIgnoreCase, so "nx", "NX" and "Nx" all map to ENodalForce.Nx.
    /// </summary>
    public static readonly Dictionary<string, ENodalForce> NodalForcesNames
    = new Dictionary<string, ENodalForce>(StringComparer.OrdinalIgnoreCase) {
      {"Nx", ENodalForce.Nx },
      {"Vy", ENodalForce.Vy },
      {"Vz", ENodalForce.Vz },
      {"Mx", ENodalForce.Mx },
      {"My", ENodalForce.My },
      {"Mz", ENodalForce.Mz },
    };
    /// <summary>
    /// Built during type initialization from the table above. Static field initializers run in
    /// textual order, so the forward table must stay declared before this line or ToDictionary
    /// would see null.
    /// </summary>
    public static readonly Dictionary<ENodalForce, string> NodalForcesNamesR
    = NodalForcesNames.ToDictionary(x => x.Value, x => x.Key);
    // member forces
    public static readonly Dictionary<string, EMemberNode> NodalForcesMembNodes
    = new Dictionary<string, EMemberNode>(StringComparer.OrdinalIgnoreCase) {
      {"B", EMemberNode.B },
      {"E", EMemberNode.E },
      {"TC", EMemberNode.TC },
    };
    /// <summary>
    /// ToDictionary throws if two names map to the same enum value, and an exception here would
    /// make the whole static class unusable from first access.
    /// </summary>
    public static readonly Dictionary<EMemberNode, string> NodalForcesMembNodesR
    = NodalForcesMembNodes.ToDictionary(x => x.Value, x => x.Key);
    /// <summary>
    /// Holds the wire-style spellings, for example "mymax" maps to MyMax and "x-my0a" to X_My0A.
    /// The hyphen is part of each X key, so the underscore form "X_MyMax" is not found.
    /// </summary>
    public static readonly Dictionary<string, EMemberForce> MemberForcesNames
    = new Dictionary<string, EMemberForce>(StringComparer.OrdinalIgnoreCase) {
    {"Nxmax", EMemberForce.NxMax },
    {"Vyb", EMemberForce.VyB }, {"Vymax", EMemberForce.VyMax }, {"Vye", EMemberForce.VyE },
    {"Vzb", EMemberForce.VzB }, {"Vzmax", EMemberForce.VzMax }, {"Vze", EMemberForce.VzE },
    {"Mxb", EMemberForce.MxB }, {"Mxe", EMemberForce.MxE },
    {"Myb", EMemberForce.MyB }, {"Mymax", EMemberForce.MyMax }, {"Mye", EMemberForce.MyE },
    {"Mzb", EMemberForce.MzB }, {"Mzmax", EMemberForce.MzMax }, {"Mze", EMemberForce.MzE },
    {"TC", EMemberForce.TC },
    {"X-Mymax", EMemberForce.X_MyMax }, {"X-My0A", EMemberForce.X_My0A }, {"X-My0B", EMemberForce.X_My0B },
    {"X-Mzmax", EMemberForce.X_MzMax }, {"X-Mz0A", EMemberForce.X_Mz0A }, {"X-Mz0B", EMemberForce.X_Mz0B }
    };
    /// <summary>
    /// Returns the stored spelling rather than the enum identifier, so EMemberForce.X_MyMax becomes
    /// "X-Mymax" and EMemberForce.VyB becomes "Vyb".
    /// </summary>
    public static readonly Dictionary<EMemberForce, string> MemberForcesNamesR
      = MemberForcesNames.ToDictionary(x => x.Value, x => x.Key);
    // -> see class ResultsDef : Precision
    public static readonly ResultsProperties[] MemberForces = {
      //NxMax, VyB, VyMax, VyE, VzB, VzMax, VzE, MxB, MxE,
      new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force),
      new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force),
      new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force),
      // MyB, MyMax, MyE, MzB, MzMax, MzE,
      new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force),
      new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force), new ResultsProperties(Precision.Force),
      //TC
      new ResultsProperties(Precision.Tc),
      // X_MyMax, X_My0A, X_My0B, X_MzMax, X_Mz0A, X_Mz0B
      new ResultsProperties(Precision.Length), new ResultsProperties(Precision.Length), new ResultsProperties(Precision.Length),
      new ResultsProperties(Precision.Length), new ResultsProperties(Precision.Length), new ResultsProperties(Precision.Length),
    };

    // nodal displ.  # RD(F) 1.3
    public static readonly ResultsProperties[] NodalDispl = { //Tc X,  Y,  Z,  Rx,  Ry,  Rz;
      new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection),
      new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection),
    };
    /// <summary>
    /// Every key equals its enum identifier, so a lookup here acts as a case-insensitive enum name
    /// match.
    /// </summary>
    public static readonly Dictionary<string, ENodalDispl> NodalDisplNames
    = new Dictionary<string, ENodalDispl>(StringComparer.OrdinalIgnoreCase) {
      {"X", ENodalDispl.X },
      {"Y", ENodalDispl.Y },
      {"Z", ENodalDispl.Z },
      {"Rx", ENodalDispl.Rx },
      {"Ry", ENodalDispl.Ry },
      {"Rz", ENodalDispl.Rz },
    };
    /// <summary>
    /// Count has no entry, so a lookup of ENodalDispl.Count throws KeyNotFoundException in both
    /// this table and the reverse of every other group.
    /// </summary>
    public static readonly Dictionary<ENodalDispl, string> NodalDisplNamesR
    = NodalDisplNames.ToDictionary(x => x.Value, x => x.Key);
    // member defl.  # RD(FAC) 1.4
    public static readonly ResultsProperties[] MemberDefl = {
      new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection),
      new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection),// 0..7
      new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection), //field BDX,BDy,BDz
      new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection), new ResultsProperties(Precision.Deflection),//field EDx,EDy,EDz
    };
    /// <summary>
    /// Lists all fourteen components, in enum order, and leaves out only Count.
    /// </summary>
    public static readonly Dictionary<string, EMemberDefl> MemberDeflectionsNames
      = new Dictionary<string, EMemberDefl>(StringComparer.OrdinalIgnoreCase) {
      {"DeflZDist", EMemberDefl.DeflZDist }, // -> see class ResultsDef : Precision
      {"DeflZ", EMemberDefl.DeflZ },
      {"DisplZDist", EMemberDefl.DisplZDist },
      {"DisplZ", EMemberDefl.DisplZ },
      {"DeflYDist", EMemberDefl.DeflYDist },
      {"DeflY", EMemberDefl.DeflY },
      {"DisplYDist", EMemberDefl.DisplYDist },
      {"DisplY", EMemberDefl.DisplY },
      {"FieldBeginX", EMemberDefl.FieldBeginX },
      {"FieldBeginY", EMemberDefl.FieldBeginY },
      {"FieldBeginZ", EMemberDefl.FieldBeginZ },
      {"FieldEndX", EMemberDefl.FieldEndX },
      {"FieldEndY", EMemberDefl.FieldEndY },
      {"FieldEndZ", EMemberDefl.FieldEndZ },
    };
    /// <summary>
    /// Yields identifier-like names such as "FieldBeginX", because every key equals its enum
    /// identifier.
    /// </summary>
    public static readonly Dictionary<EMemberDefl, string> MemberDeflectionsNamesR
      = MemberDeflectionsNames.ToDictionary(x => x.Value, x => x.Key);
		// supp. reactions  # RD(S) 1.5
    public static readonly ResultsProperties[] SuppReactions = {
      //Tc X,  Y,  Z,  Mx,  My,  Mz;
      new ResultsProperties(Precision.Reaction), new ResultsProperties(Precision.Reaction),new ResultsProperties(Precision.Reaction),
      new ResultsProperties(Precision.Reaction), new ResultsProperties(Precision.Reaction), new ResultsProperties(Precision.Reaction),
    };
    /// <summary>
    /// Uses the keys "X", "Y" and "Z", the same as NodalDisplNames, but maps them to ESuppReaction.
    /// The result group therefore decides which table a name is read from.
    /// </summary>
    public static readonly Dictionary<string, ESuppReaction> SuppReactionsNames
    = new Dictionary<string, ESuppReaction>(StringComparer.OrdinalIgnoreCase) {
      {"X", ESuppReaction.X },
      {"Y", ESuppReaction.Y },
      {"Z", ESuppReaction.Z },
      {"Mx", ESuppReaction.Mx },
      {"My", ESuppReaction.My },
      {"Mz", ESuppReaction.Mz },
    };
    /// <summary>
    /// Reverse table for support reactions, built like the others and relying on the forward table
    /// declared just above.
    /// </summary>
    public static readonly Dictionary<ESuppReaction, string> SuppReactionsNamesR
    = SuppReactionsNames.ToDictionary(x => x.Value, x => x.Key);
  #endregion
  }
}
