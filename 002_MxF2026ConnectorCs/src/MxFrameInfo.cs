/*
 * Derives version numbers and a registry path from the executing assembly's version. For example,
 * version 2026.1 gives MxFrameYear 2026, MxFrameVer 26 and MxFrameServicePack 1, and RegistryKey
 * ends in \2026\Settings.
 */
using System;
using System.Reflection;

namespace Brinofen
{
    public sealed class MxFrameInfo
    {
        public MxFrameInfo() { }

        public static readonly Version MxFrameVersion = Assembly.GetExecutingAssembly().GetName().Version;
        /// <summary>
        /// Static initializers run in textual order, so these fields must stay below
        /// MxFrameVersion, which they read.
        /// </summary>
        public static readonly int MxFrameYear = MxFrameVersion.Major;
        public static readonly int MxFrameVer = MxFrameYear % 100;
        public static readonly int MxFrameServicePack = MxFrameVersion.Minor;

        public const string StrMatrixFrameVersion = "MatrixFrame2026";

        public static readonly string MxFrameYearStr = $"{MxFrameYear}";
        public static readonly string RegistryKey = $@"SOFTWARE\Matrix Software\MatrixFrame\{MxFrameYearStr}\Settings";
    }
}
