/*
 * Maps project-type labels to package enum values and back, using two static dictionaries that are
 * built once when the type initializes.
 */
using System.Collections.Generic;
using System.Linq;

namespace Brinofen.StructureDef
{
    public static class Project
    {
        /// <summary>
        /// Keys are compared ignoring case, so "3d-frame" finds MX_SPACE_PACKAGE.
        /// </summary>
        public static readonly Dictionary<string, EMxPackageType> mProjectType = new Dictionary<string, EMxPackageType>(System.StringComparer.OrdinalIgnoreCase) { { "3D-Frame", EMxPackageType.MX_SPACE_PACKAGE }, { "2D-Frame", EMxPackageType.MX_PLANE_PACKAGE }, { "2D-Grillage", EMxPackageType.MX_GRILLAGE_PACKAGE }, { "1D-Beam", EMxPackageType.MX_BEAM_PACKAGE }, { "2D-Truss", EMxPackageType.MX_TRUSS_PACKAGE }, { "3D-Truss", EMxPackageType.MX_SPACE_TRUSS_PACKAGE }, { "1.5D-Beam", EMxPackageType.MX_DOUBLE_BEAM_PACKAGE }, { "2.5D-Frame", EMxPackageType.MX_DOUBLE_PLANE_PACKAGE }, { "2.5D-Grillage", EMxPackageType.MX_DOUBLE_GRILLAGE_PACKAGE }, };
        /// <summary>
        /// Must be declared after mProjectType, because static initializers run in text order. Keys
        /// and values are swapped, so ToDictionary throws if two labels share a package value.
        /// </summary>
        public static readonly Dictionary<EMxPackageType, string> mProjectTypeR = mProjectType.ToDictionary(x => x.Value, x => x.Key);
    }
}
