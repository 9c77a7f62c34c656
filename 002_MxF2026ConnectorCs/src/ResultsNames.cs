/*
 * Builds ordered lists of (result index, display name) pairs for nodal forces, member forces,
 * nodal displacements, member deflections and support reactions from a project style bit mask.
 * Each method tests ProjStyle flags in a fixed sequence and appends entries through a local
 * helper. The helper looks the index up in the matching ResultsDef name map and skips it silently
 * if it has no name. Output order follows the order of the tests, not enum order, so moving an if
 * block reorders the list. A style of 0 yields an empty list.
 */
using System.Collections.Generic;

namespace Brinofen
{
    public static class ResultsNames
    {
        /// <summary>
        /// showTc is true exactly when Nd_NxTc is set, even if Nx has no name in the map. Example:
        /// a style with Nd_NxTc and Nd_Mx gives [Nx, Mx] and showTc true, assuming both names
        /// exist.
        /// </summary>
        public static List<(ResultsDef.ENodalForce, string)> NodalForces(ulong nProjStyle, out bool showTc)
        {
            List<(ResultsDef.ENodalForce, string)> forces = new();

            void AddForce(ResultsDef.ENodalForce forceIdx)
            {
                // TryGetValue keeps a missing name from throwing, and that index is simply left
                // out.
                if (ResultsDef.NodalForcesNamesR.TryGetValue(forceIdx, out string? name))
                    forces.Add((forceIdx, name));
            }

            // The mask is unsigned and tested with > 0, so any overlapping bit counts as a match.
            if ((nProjStyle & (ulong)ProjStyle.Nd_NxTc) > 0)
            {
                AddForce(ResultsDef.ENodalForce.Nx);
                // showTc is an out parameter, so every path must assign it, and the else branch
                // covers that.
                showTc = true;
            }
            else
                showTc = false;

            if ((nProjStyle & (ulong)ProjStyle.Nd_QyMz) > 0)
            {
                AddForce(ResultsDef.ENodalForce.Vy);
                AddForce(ResultsDef.ENodalForce.Mz);
            }

            if ((nProjStyle & (ulong)ProjStyle.Nd_QzMy) > 0)
            {
                AddForce(ResultsDef.ENodalForce.Vz);
                AddForce(ResultsDef.ENodalForce.My);
            }

            if ((nProjStyle & (ulong)ProjStyle.Nd_Mx) > 0)
                AddForce(ResultsDef.ENodalForce.Mx);

            return forces;
        }

        /// <summary>
        /// Order runs My results, then Mz, Mx, the TC and NxMax pair, then Vy and Vz shears.
        /// Nd_QyMz and Nd_QzMy each contribute in two separate blocks, so their moment and shear
        /// entries are not adjacent. Example: only Nd_Mx set gives [MxB, MxE].
        /// </summary>
        public static List<(ResultsDef.EMemberForce, string)> MemberForces(ulong nProjStyle)
        {
            List<(ResultsDef.EMemberForce, string)> forces = new();

            void AddForce(ResultsDef.EMemberForce forceIdx)
            {
                if (ResultsDef.MemberForcesNamesR.TryGetValue(forceIdx, out string? name))
                    forces.Add((forceIdx, name));
            }

            // My entries come before Mz here, the reverse of NodalForces, where the Vy/Mz pair is
            // added before Vz/My.
            if ((nProjStyle & (ulong)ProjStyle.Nd_QzMy) > 0)
            {
                AddForce(ResultsDef.EMemberForce.MyB);
                AddForce(ResultsDef.EMemberForce.MyMax);
                AddForce(ResultsDef.EMemberForce.X_MyMax);

                AddForce(ResultsDef.EMemberForce.MyE);
                AddForce(ResultsDef.EMemberForce.X_My0A);
                AddForce(ResultsDef.EMemberForce.X_My0B);
            }

            if ((nProjStyle & (ulong)ProjStyle.Nd_QyMz) > 0)
            {
                AddForce(ResultsDef.EMemberForce.MzB);
                AddForce(ResultsDef.EMemberForce.MzMax);
                AddForce(ResultsDef.EMemberForce.X_MzMax);

                AddForce(ResultsDef.EMemberForce.MzE);
                AddForce(ResultsDef.EMemberForce.X_Mz0A);
                AddForce(ResultsDef.EMemberForce.X_Mz0B);
            }

            if ((nProjStyle & (ulong)ProjStyle.Nd_Mx) > 0)
            {
                AddForce(ResultsDef.EMemberForce.MxB);
                AddForce(ResultsDef.EMemberForce.MxE);
            }

            if ((nProjStyle & (ulong)ProjStyle.Nd_NxTc) > 0)
            {
                AddForce(ResultsDef.EMemberForce.TC);

                AddForce(ResultsDef.EMemberForce.NxMax);
            }

            if ((nProjStyle & (ulong)ProjStyle.Nd_QyMz) > 0)
            {
                // apparently, no TC for these

                AddForce(ResultsDef.EMemberForce.VyB);
                AddForce(ResultsDef.EMemberForce.VyMax);

                AddForce(ResultsDef.EMemberForce.VyE);
            }

            if ((nProjStyle & (ulong)ProjStyle.Nd_QzMy) > 0)
            {
                AddForce(ResultsDef.EMemberForce.VzB);
                AddForce(ResultsDef.EMemberForce.VzMax);
                AddForce(ResultsDef.EMemberForce.VzE);
            }

            return forces;
        }

        /// <summary>
        /// Adds one entry for each set flag among Nd_X through Nd_Rz, with translations first and
        /// then rotations. Example: Nd_X plus Nd_Rz gives [X, Rz].
        /// </summary>
        public static List<(ResultsDef.ENodalDispl, string)> NodalDisplacements(ulong nProjStyle)
        {
            List<(ResultsDef.ENodalDispl, string)> forces = new();

            void AddForce(ResultsDef.ENodalDispl displIdx)
            {
                if (ResultsDef.NodalDisplNamesR.TryGetValue(displIdx, out string? name))
                    forces.Add((displIdx, name));
            }

            if ((nProjStyle & (ulong)ProjStyle.Nd_X) > 0)
                AddForce(ResultsDef.ENodalDispl.X);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Y) > 0)
                AddForce(ResultsDef.ENodalDispl.Y);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Z) > 0)
                AddForce(ResultsDef.ENodalDispl.Z);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Rx) > 0)
                AddForce(ResultsDef.ENodalDispl.Rx);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Ry) > 0)
                AddForce(ResultsDef.ENodalDispl.Ry);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Rz) > 0)
                AddForce(ResultsDef.ENodalDispl.Rz);

            return forces;
        }

        /// <summary>
        /// Places the deflection entries between field begin and field end coordinates. Example:
        /// Nd_Y alone gives [FieldBeginY, DeflYDist, DeflY, DisplYDist, DisplY, FieldEndY], and
        /// Nd_X alone gives only [FieldBeginX, FieldEndX].
        /// </summary>
        public static List<(ResultsDef.EMemberDefl, string)> MemberDeflections(ulong nProjStyle)
        {
            List<(ResultsDef.EMemberDefl, string)> forces = new();

            void AddDeflection(ResultsDef.EMemberDefl deflIdx)
            {
                if (ResultsDef.MemberDeflectionsNamesR.TryGetValue(deflIdx, out string? name))
                    forces.Add((deflIdx, name));
            }

            if ((nProjStyle & (ulong)ProjStyle.Nd_X) > 0)
                AddDeflection(ResultsDef.EMemberDefl.FieldBeginX);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Y) > 0)
                AddDeflection(ResultsDef.EMemberDefl.FieldBeginY);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Z) > 0)
                AddDeflection(ResultsDef.EMemberDefl.FieldBeginZ);

            // Z deflection entries come before Y entries here, although the begin and end
            // coordinates run X, Y, Z.
            if ((nProjStyle & (ulong)ProjStyle.Nd_Z) > 0)
            {
                AddDeflection(ResultsDef.EMemberDefl.DeflZDist);
                AddDeflection(ResultsDef.EMemberDefl.DeflZ);
                AddDeflection(ResultsDef.EMemberDefl.DisplZDist);
                AddDeflection(ResultsDef.EMemberDefl.DisplZ);
            }

            if ((nProjStyle & (ulong)ProjStyle.Nd_Y) > 0)
            {
                AddDeflection(ResultsDef.EMemberDefl.DeflYDist);
                AddDeflection(ResultsDef.EMemberDefl.DeflY);
                AddDeflection(ResultsDef.EMemberDefl.DisplYDist);
                AddDeflection(ResultsDef.EMemberDefl.DisplY);
            }

            if ((nProjStyle & (ulong)ProjStyle.Nd_X) > 0)
                AddDeflection(ResultsDef.EMemberDefl.FieldEndX);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Y) > 0)
                AddDeflection(ResultsDef.EMemberDefl.FieldEndY);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Z) > 0)
                AddDeflection(ResultsDef.EMemberDefl.FieldEndZ);

            return forces;
        }

        /// <summary>
        /// The rotation flags Nd_Rx, Nd_Ry and Nd_Rz map to the moment reactions Mx, My and Mz, in
        /// that order after the three translations.
        /// </summary>
        public static List<(ResultsDef.ESuppReaction, string)> SupportReactions(ulong nProjStyle)
        {
            List<(ResultsDef.ESuppReaction, string)> reactions = new();

            void AddReaction(ResultsDef.ESuppReaction reacIdx)
            {
                if (ResultsDef.SuppReactionsNamesR.TryGetValue(reacIdx, out string? name))
                    reactions.Add((reacIdx, name));
            }

            if ((nProjStyle & (ulong)ProjStyle.Nd_X) > 0)
                AddReaction(ResultsDef.ESuppReaction.X);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Y) > 0)
                AddReaction(ResultsDef.ESuppReaction.Y);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Z) > 0)
                AddReaction(ResultsDef.ESuppReaction.Z);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Rx) > 0)
                AddReaction(ResultsDef.ESuppReaction.Mx);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Ry) > 0)
                AddReaction(ResultsDef.ESuppReaction.My);

            if ((nProjStyle & (ulong)ProjStyle.Nd_Rz) > 0)
                AddReaction(ResultsDef.ESuppReaction.Mz);

            return reactions;
        }
    }
}
