// Stand-in for Grasshopper's GH_Component and its param managers: registration, solving and expiry.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Grasshopper.Kernel.Attributes;

namespace Grasshopper.Kernel
{
    public class GH_ComponentParamServer
    {
        public List<IGH_Param> Input { get; } = new List<IGH_Param>();
        public List<IGH_Param> Output { get; } = new List<IGH_Param>();
    }

    public abstract class GH_Component : GH_DocumentObject
    {
        private bool locked;

        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
            RegisterInputParams(new GH_InputParamManager(this));
            RegisterOutputParams(new GH_OutputParamManager(this));
            CreateAttributes();
        }

        public GH_ComponentParamServer Params { get; } = new GH_ComponentParamServer();
        public string Message { get; set; }
        public List<string> RuntimeMessages { get; } = new List<string>();
        public GH_RuntimeMessageLevel RuntimeMessageLevel { get; private set; }
        public bool Expired { get; private set; } = true;
        public bool Hidden { get; set; }
        public Bitmap IconOverride { get; private set; }

        /// <summary>A locked (disabled) component does not solve and holds no output.</summary>
        public bool Locked
        {
            get => locked;
            set
            {
                if (locked == value) return;
                locked = value;
                if (locked) Params.Output.ForEach(p => p.VolatileData.Clear());
                ExpireSolution(false);
            }
        }

        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);

        public override void CreateAttributes()
        {
            m_attributes = new GH_ComponentAttributes(this);
        }

        public void SetIconOverride(Bitmap icon)
        {
            IconOverride = icon;
        }

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text)
        {
            RuntimeMessages.Add(text);
            if (level > RuntimeMessageLevel) RuntimeMessageLevel = level;
        }

        /// <summary>Expires this component and everything downstream; with recompute, solves again.</summary>
        public void ExpireSolution(bool recompute)
        {
            Expired = true;
            foreach (var recipient in Params.Output.SelectMany(p => p.Recipients).Select(p => p.Owner).Distinct())
                if (!recipient.Expired) recipient.ExpireSolution(false);
            if (!recompute) return;
            if (Document != null) Document.NewSolution(false);
            else ComputeData();
        }

        /// <summary>Collects the inputs and runs SolveInstance once.</summary>
        public void ComputeData()
        {
            Expired = false;
            RuntimeMessages.Clear();
            RuntimeMessageLevel = GH_RuntimeMessageLevel.Blank;
            Params.Input.ForEach(p => p.CollectData());
            Params.Output.ForEach(p => p.VolatileData.Clear());
            SolveInstance(new GH_DataAccess(this));
        }

        public abstract class GH_ParamManager
        {
            private readonly GH_Component owner;
            private readonly List<IGH_Param> list;

            protected GH_ParamManager(GH_Component owner, List<IGH_Param> list)
            {
                this.owner = owner;
                this.list = list;
            }

            public IGH_Param this[int index] => list[index];

            private int Add(string name, string nickname, string description, GH_ParamAccess access, object defaultValue)
            {
                list.Add(new GH_Param(owner, name, nickname, description, access, defaultValue));
                return list.Count - 1;
            }

            public int AddPointParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access, null);
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int defaultValue) => Add(name, nickname, description, access, defaultValue);
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double defaultValue) => Add(name, nickname, description, access, defaultValue);
            public int AddCurveParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access, null);
            public int AddRectangleParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access, null);
            public int AddColourParameter(string name, string nickname, string description, GH_ParamAccess access, Color defaultValue) => Add(name, nickname, description, access, defaultValue);
            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access, null);
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(name, nickname, description, access, null);
            public int AddBooleanParameter(string name, string nickname, string description, GH_ParamAccess access, bool defaultValue) => Add(name, nickname, description, access, defaultValue);
        }

        public class GH_InputParamManager : GH_ParamManager
        {
            public GH_InputParamManager(GH_Component owner) : base(owner, owner.Params.Input) { }
        }

        public class GH_OutputParamManager : GH_ParamManager
        {
            public GH_OutputParamManager(GH_Component owner) : base(owner, owner.Params.Output) { }
        }
    }
}
