// Stand-in for GH_IO's serialization: GH_IReader, GH_IWriter and an in-memory chunk that is both.
using System.Collections.Generic;
using System.Drawing;

namespace GH_IO.Serialization
{
    public interface GH_IReader
    {
        bool ItemExists(string name);
        bool GetBoolean(string name);
        int GetInt32(string name);
        string GetString(string name);
        Color GetDrawingColor(string name);
    }

    public interface GH_IWriter
    {
        void SetBoolean(string name, bool value);
        void SetInt32(string name, int value);
        void SetString(string name, string value);
        void SetDrawingColor(string name, Color value);
    }

    /// <summary>Named items kept in memory: a component writes into it and another reads it back.</summary>
    public class GH_LooseChunk : GH_IReader, GH_IWriter
    {
        private readonly Dictionary<string, object> items = new Dictionary<string, object>();

        public GH_LooseChunk(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public bool ItemExists(string name) => items.ContainsKey(name);
        public bool GetBoolean(string name) => (bool)items[name];
        public int GetInt32(string name) => (int)items[name];
        public string GetString(string name) => (string)items[name];
        public Color GetDrawingColor(string name) => (Color)items[name];

        public void SetBoolean(string name, bool value) => items[name] = value;
        public void SetInt32(string name, int value) => items[name] = value;
        public void SetString(string name, string value) => items[name] = value;
        public void SetDrawingColor(string name, Color value) => items[name] = value;
    }
}
