// Stand-in for Grasshopper's parameters, goo and data access: IGH_Param, IGH_Goo, GH_String, IGH_DataAccess.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.Geometry;

namespace Grasshopper.Kernel
{
    public interface IGH_Param : IGH_DocumentObject
    {
        GH_Component Owner { get; }
        GH_ParamAccess Access { get; }
        bool Optional { get; set; }
        DataTree<IGH_Goo> VolatileData { get; }
        List<IGH_Param> Sources { get; }
        List<IGH_Param> Recipients { get; }
        void AddSource(IGH_Param source);
        void SetPersistentData(params object[] values);
        void CollectData();
    }

    public class GH_Param : GH_DocumentObject, IGH_Param
    {
        private readonly object defaultValue;
        private readonly DataTree<IGH_Goo> persistentData = new DataTree<IGH_Goo>();

        public GH_Param(GH_Component owner, string name, string nickname, string description, GH_ParamAccess access, object defaultValue)
            : base(name, nickname, description, owner.Category, owner.SubCategory)
        {
            Owner = owner;
            Access = access;
            this.defaultValue = defaultValue;
            CreateAttributes();
        }

        public GH_Component Owner { get; }
        public GH_ParamAccess Access { get; }
        public bool Optional { get; set; }
        public DataTree<IGH_Goo> VolatileData { get; } = new DataTree<IGH_Goo>();
        public List<IGH_Param> Sources { get; } = new List<IGH_Param>();
        public List<IGH_Param> Recipients { get; } = new List<IGH_Param>();
        /// <summary>
        /// Every parameter here reports the empty GUID, whereas each Grasshopper parameter type has
        /// its own component GUID.
        /// </summary>
        public override Guid ComponentGuid => Guid.Empty;

        public override void CreateAttributes()
        {
            m_attributes = new GH_Attributes(this);
        }

        /// <summary>Wires this input to another component's output.</summary>
        public void AddSource(IGH_Param source)
        {
            Sources.Add(source);
            source.Recipients.Add(this);
            Owner.ExpireSolution(false);
        }

        /// <summary>The data the host puts into the input, in branch {0}.</summary>
        public void SetPersistentData(params object[] values)
        {
            persistentData.Clear();
            foreach (object value in values)
                persistentData.Add(GH_Goo.Wrap(value), new GH_Path(0));
            Owner.ExpireSolution(false);
        }

        /// <summary>Takes the data of the wires, else the host's data, else the default.</summary>
        public void CollectData()
        {
            VolatileData.Clear();
            if (Sources.Count > 0)
            {
                foreach (var source in Sources)
                    foreach (var path in source.VolatileData.Paths)
                        source.VolatileData.Branch(path).ForEach(goo => VolatileData.Add(goo, path));
            }
            else if (persistentData.DataCount > 0)
            {
                foreach (var path in persistentData.Paths)
                    persistentData.Branch(path).ForEach(goo => VolatileData.Add(goo, path));
            }
            else if (defaultValue != null)
            {
                VolatileData.Add(GH_Goo.Wrap(defaultValue), new GH_Path(0));
            }
        }
    }

    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool SetData(int index, object data);
        bool SetDataList(int index, IEnumerable data);
        bool SetDataTree<T>(int index, DataTree<T> tree);
    }

    /// <summary>Hands a component the data of its inputs and fills its outputs, once a solution.</summary>
    public class GH_DataAccess : IGH_DataAccess
    {
        private readonly GH_Component component;

        public GH_DataAccess(GH_Component component)
        {
            this.component = component;
        }

        /// <summary>
        /// Unlike Grasshopper, which gives an item input one item per iteration and returns false
        /// when that item does not convert, this scans the whole input and returns the first item
        /// that converts; if none converts, destination keeps its old value.
        /// </summary>
        public bool GetData<T>(int index, ref T destination)
        {
            foreach (var goo in component.Params.Input[index].VolatileData.AllData())
            {
                if (TryConvert(goo, out T value))
                {
                    destination = value;
                    return true;
                }
            }
            return false;
        }

        public bool GetDataList<T>(int index, List<T> list)
        {
            var data = component.Params.Input[index].VolatileData;
            if (data.DataCount == 0) return false;
            foreach (var goo in data.AllData())
                if (TryConvert(goo, out T value)) list.Add(value);
            return true;
        }

        private static bool TryConvert<T>(IGH_Goo goo, out T value)
        {
            value = default(T);
            if (goo == null) return false;
            if (goo is T self)
            {
                value = self;
                return true;
            }
            object data = goo.ScriptVariable();
            if (data is Curve curve) data = curve.DuplicateCurve();
            if (data is T typed)
            {
                value = typed;
                return true;
            }
            if (!(data is IConvertible) || !(typeof(IConvertible).IsAssignableFrom(typeof(T)))) return false;
            try
            {
                value = (T)Convert.ChangeType(data, typeof(T));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Every item goes to branch {0} here; Grasshopper picks the output branch from the current
        /// iteration and the structure of the inputs.
        /// </summary>
        public bool SetData(int index, object data)
        {
            component.Params.Output[index].VolatileData.Add(GH_Goo.Wrap(data), new GH_Path(0));
            return true;
        }

        public bool SetDataList(int index, IEnumerable data)
        {
            foreach (object item in data) SetData(index, item);
            return true;
        }

        public bool SetDataTree<T>(int index, DataTree<T> tree)
        {
            foreach (var path in tree.Paths)
                tree.Branch(path).ForEach(item => component.Params.Output[index].VolatileData.Add(GH_Goo.Wrap(item), path));
            return true;
        }
    }
}

namespace Grasshopper.Kernel.Types
{
    public interface IGH_Goo
    {
        bool CastTo<Q>(out Q target);
        object ScriptVariable();
    }

    /// <summary>Wraps any value; a text becomes a GH_String.</summary>
    public class GH_Goo : IGH_Goo
    {
        public GH_Goo(object value)
        {
            Value = value;
        }

        public object Value { get; }

        public static IGH_Goo Wrap(object value)
        {
            if (value is IGH_Goo goo) return goo;
            if (value is string text) return new GH_String(text);
            return new GH_Goo(value);
        }

        public bool CastTo<Q>(out Q target)
        {
            bool result = Value is Q;
            target = result ? (Q)Value : default(Q);
            return result;
        }

        public object ScriptVariable()
        {
            return Value;
        }

        public override string ToString()
        {
            return Value?.ToString() ?? "<null>";
        }
    }

    public class GH_String : GH_Goo
    {
        public GH_String(string value) : base(value) { }

        public new string Value => (string)base.Value;
    }
}
