// Stand-in for GH_IO (part of the host program): an in-memory archive chunk for Write/Read.
using System.Collections.Generic;

namespace GH_IO.Serialization
{
    /// <summary>
    /// Only string and boolean items are handled here; the GH_IO writer and reader also handle
    /// numbers, guids, geometry and nested chunks.
    /// </summary>
    public interface GH_IWriter
    {
        void SetString(string name, string value);
        void SetBoolean(string name, bool value);
    }

    public interface GH_IReader
    {
        bool TryGetString(string name, ref string value);
        bool TryGetBoolean(string name, ref bool value);
    }

    public class GH_LooseChunk : GH_IWriter, GH_IReader
    {
        private readonly Dictionary<string, object> _items = new();
        public GH_LooseChunk(string name) { Name = name; }
        public string Name { get; }
        public int ItemCount => _items.Count;

        public void SetString(string name, string value) => _items[name] = value;
        public void SetBoolean(string name, bool value) => _items[name] = value;

        public bool TryGetString(string name, ref string value)
        {
            if (!_items.TryGetValue(name, out var v) || v is not string s) return false;
            value = s;
            return true;
        }

        public bool TryGetBoolean(string name, ref bool value)
        {
            if (!_items.TryGetValue(name, out var v) || v is not bool b) return false;
            value = b;
            return true;
        }
    }
}
