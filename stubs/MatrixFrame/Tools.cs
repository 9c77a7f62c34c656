// Stand-in for MatrixTools (Brinofen.Tools), the maker's program that holds the tools documents:
// not to be had here. Documents are kept in memory; icons are blank placeholders; there is no dongle.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Brinofen
{
    public static class Tools
    {
        private static readonly List<(int id, int type, string name, string data)> Docs = new();
        private static int _lastId;

        private static readonly Dictionary<int, string> TypeNames = new()
        {
            { ToolsDef.SteelEdtCross, "Steel cross-section" }, { ToolsDef.SteelEdtStability, "Steel stability" },
            { ToolsDef.TimberEdtCross, "Timber cross-section" }, { ToolsDef.TimberEdtStability, "Timber stability" },
            { ToolsDef.MasonryEdtCore, "Masonry core" }, { ToolsDef.MasonryEdtWall, "Masonry wall" },
            { ToolsDef.MasonryEdtColumn, "Masonry column" }, { ToolsDef.MasonryEdtOplegek, "Masonry support (edge)" },
            { ToolsDef.MasonryEdtOpleged, "Masonry support (centre)" },
        };

        public static bool DongleIsModule(short module) => false;

        public static int CreateDoc(int type, string data)
        {
            if (!IsDocumentAvailable(type)) return -1;
            _lastId++;
            Docs.Add((_lastId, type, $"{GetDocTypeName(type)} {_lastId}", data));
            return _lastId;
        }

        public static Dictionary<int, int> GetDocsData() => Docs.ToDictionary(d => d.id, d => d.type);

        public static string GetDocName(int id) => Docs.Find(d => d.id == id).name;

        public static void ReorderDocs(List<int> docIds)
        {
            var ordered = docIds.Select(id => Docs.Find(d => d.id == id)).Where(d => d.id != 0).ToList();
            Docs.RemoveAll(d => docIds.Contains(d.id));
            Docs.InsertRange(0, ordered);
        }

        public static string VerifyName(System.IntPtr owner, string name, int association, int count, bool ask, bool add) => name;

        public static bool IsDocumentAvailable(int type) => TypeNames.ContainsKey(type);
        public static string GetDocPackage(int type) => type / 1000 == 2 ? "Steel" : type / 1000 == 3 ? "Timber" : "Masonry";
        public static int GetDocPackageWeight(int type) => type / 1000;
        public static string GetDocTypeName(int type) => TypeNames.TryGetValue(type, out var name) ? name : "";
        public static string GetDocTypeTips(int type) => GetDocTypeName(type);
        public static int GetDocTypeGroup(int type) => type / 1000;
        public static Bitmap GetDocTypeIcon(int type) => new Bitmap(32, 32);
        public static Bitmap GetDocTypeImage(int type) => new Bitmap(16, 16);
        public static int GetDocTypeStyle(int type) => 0;
    }
}
