/*
 * Wraps calls into the Tools API: it creates beam or masonry documents from serialized model
 * objects and collects display info for each document type. A beam's section and material names
 * first go through Tools.VerifyName, and the names it returns are written back before the beam is
 * serialized. GetToolsDocInfos probes a fixed list of ToolsDef type codes and appends one
 * ToolsDocInfo for each type that Tools reports as available. The two structs mirror a native
 * layout: ToolsDocInfoPtr holds raw pointer-sized slots, and the ToolsDocInfo(IntPtr) constructor
 * marshals them into managed strings, ints and bitmaps.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Brinofen
{
////////////////////////////////////////////////////////////////////////
/// <summary> tools utils </summary>
////////////////////////////////////////////////////////////////////////
    public sealed class ToolsUtils
    {
        //	add a new beam document into tools, returns the new document id or -1
        public static int AddNewBeamDocument(int nType, MxTBeam beam)
        {
            // A null beam returns -1 without calling Tools at all.
            if (beam == null)
                return -1;

            //	make sure section and material are known by tools
            beam.UpdateSection(Tools.VerifyName(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle, beam.Section, ToolsDef.AssociationSection, 1, true, true));
            beam.UpdateMaterial(Tools.VerifyName(System.Diagnostics.Process.GetCurrentProcess().MainWindowHandle, beam.Material, ToolsDef.AssociationMaterial, 1, true, true));
            string strData = beam.GetSerializedValue();
            return Tools.CreateDoc(nType, strData);
        }

        //	add a new masonry document into tools, returns the new document id or -1
        public static int AddNewMasonryDocument(int nType, MxTMasonry masonry)
        {
            if (masonry == null)
                return -1;

            // Masonry data goes straight to CreateDoc, with no name verification step.
            string strData = masonry.GetSerializedValue();
            return Tools.CreateDoc(nType, strData);
        }

        //	collect the info of all document types available in tools
        public static void GetToolsDocInfos(List<ToolsDocInfo> docInfoList)
        {
            // The order of this array sets the order of the entries appended to docInfoList.
            int[] docTypes =
            {
                ToolsDef.SteelEdtCross, ToolsDef.SteelEdtStability,
                ToolsDef.TimberEdtCross, ToolsDef.TimberEdtStability,
                ToolsDef.MasonryEdtCore, ToolsDef.MasonryEdtWall, ToolsDef.MasonryEdtColumn,
                ToolsDef.MasonryEdtOplegek, ToolsDef.MasonryEdtOpleged
            };
            // The list is only appended to and never cleared, so entries the caller already holds
            // stay in place and a second call adds duplicates.
            foreach (int type in docTypes)
            {
                // Unavailable types are skipped and get no entry.
                if (Tools.IsDocumentAvailable(type))
                    docInfoList.Add(GetDocTypeInfo(type));
            }
        }

        //	get the info of one document type
        public static ToolsDocInfo GetDocTypeInfo(int type)
        {
            // Every field comes from a separate Tools call keyed by the same type code.
            ToolsDocInfo info = new ToolsDocInfo
            {
                Package = Tools.GetDocPackage(type),
                PackageWeight = Tools.GetDocPackageWeight(type),
                Type = type,
                Name = Tools.GetDocTypeName(type),
                Tips = Tools.GetDocTypeTips(type),
                Group = Tools.GetDocTypeGroup(type),
                Icon = Tools.GetDocTypeIcon(type),
                IconSmall = Tools.GetDocTypeImage(type),
                Style = Tools.GetDocTypeStyle(type)
            };

            //	only keep the first line of the tips
            string[] tips = info.Tips.Split(new string[] { "\\n" }, StringSplitOptions.None);
            // The separator is the two-character text backslash-n, not a newline character; for
            // example, Tips "Cross check\\nMore text" becomes "Cross check". Tips without that
            // text are kept unchanged.
            if (tips.Length > 1)
                info.Tips = tips[0];
            return info;
        }

        //	structure is used internally and cannot be changed
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct ToolsDocInfoPtr
        {
            /// <summary>
            /// Every slot is IntPtr, including the integer ones, so each field takes one
            /// pointer-sized slot in the native block.
            /// </summary>
            public IntPtr Package;
            public IntPtr PackageWeight;
            public IntPtr Type;
            public IntPtr Name;
            public IntPtr Tips;
            public IntPtr Group;
            public IntPtr Icon;
            public IntPtr IconSmall;
            public IntPtr Style;

            public ToolsDocInfoPtr(IntPtr defaultVal)
            {
                // All nine slots receive the same value, such as IntPtr.Zero.
                Package = PackageWeight = Type = Name = Tips = Group = Icon = IconSmall = Style = defaultVal;
            }
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 4)]
        public struct ToolsDocInfo
        {
            public string Package;
            public int PackageWeight;
            public int Type;
            public string Name;
            public string Tips;
            public int Group;
            public System.Drawing.Bitmap Icon;
            public System.Drawing.Bitmap IconSmall;
            public int Style;

            public ToolsDocInfo(IntPtr ptr)
            {
                // Copies the native memory at ptr into a ToolsDocInfoPtr, so ptr must point at a
                // block with exactly this field order.
                ToolsDocInfoPtr p = (ToolsDocInfoPtr)Marshal.PtrToStructure(ptr, typeof(ToolsDocInfoPtr));
                Package = Marshal.PtrToStringAnsi(p.Package);
                // Integer values are carried in pointer-sized slots and narrowed with an explicit
                // cast, which throws OverflowException in a 64-bit process if a value exceeds the
                // int range.
                PackageWeight = (int)p.PackageWeight;
                Type = (int)p.Type;
                Name = Marshal.PtrToStringAnsi(p.Name);
                Tips = Marshal.PtrToStringAnsi(p.Tips);
                Group = (int)p.Group;
                // Both bitmaps are built from the native icon handles held in the Icon and
                // IconSmall slots.
                Icon = System.Drawing.Bitmap.FromHicon(p.Icon);
                IconSmall = System.Drawing.Bitmap.FromHicon(p.IconSmall);
                Style = (int)p.Style;
            }
        }
    }

}
