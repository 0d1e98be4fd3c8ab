// Stand-in for Grasshopper's document objects: IGH_DocumentObject, GH_DocumentObject, the enums and GH_Convert.
using System;
using System.Drawing;
using System.Windows.Forms;
using GH_IO.Serialization;
using Grasshopper.GUI;
using Grasshopper.GUI.Base;

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess { item, list, tree }

    [Flags]
    public enum GH_Exposure { hidden = 0, primary = 2, secondary = 4, tertiary = 8, quarternary = 16, quinary = 32, senary = 64, septenary = 128 }

    public enum GH_RuntimeMessageLevel { Blank, Remark, Warning, Error }

    public interface IGH_DocumentObject
    {
        string Name { get; }
        string NickName { get; set; }
        bool MutableNickName { get; set; }
        Guid ComponentGuid { get; }
        GH_Attributes Attributes { get; }
    }

    public abstract class GH_DocumentObject : IGH_DocumentObject
    {
        public delegate void ColourEventHandler(GH_ColourPicker sender, GH_ColourPickerEventArgs e);

        protected GH_Attributes m_attributes;

        protected GH_DocumentObject(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name;
            NickName = nickname;
            Description = description;
            Category = category;
            SubCategory = subCategory;
        }

        public string Name { get; }
        public string NickName { get; set; }
        public string Description { get; }
        public string Category { get; }
        public string SubCategory { get; }
        public bool MutableNickName { get; set; } = true;
        public abstract Guid ComponentGuid { get; }
        public virtual GH_Exposure Exposure => GH_Exposure.primary;
        public virtual bool IconCapableUI => true;
        protected virtual Bitmap Icon => null;
        /// <summary>The icon as the host reads it.</summary>
        public Bitmap Icon_24x24 => Icon;
        public GH_Attributes Attributes => m_attributes;
        /// <summary>
        /// Only AddedToDocument sets this, so a component's parameters keep null here and
        /// OnPingDocument gives null for them, unlike Grasshopper, which finds a parameter's
        /// document through its owner.
        /// </summary>
        public GH_Document Document { get; private set; }
        /// <summary>The document this object was added to, or null.</summary>
        public GH_Document OnPingDocument() => Document;

        public abstract void CreateAttributes();

        public virtual void AddedToDocument(GH_Document document)
        {
            Document = document;
        }

        public virtual void AppendAdditionalMenuItems(ToolStripDropDown menu) { }

        public static ToolStripSeparator Menu_AppendSeparator(ToolStrip menu)
        {
            var separator = new ToolStripSeparator();
            menu.Items.Add(separator);
            return separator;
        }

        public static ToolStripMenuItem Menu_AppendItem(ToolStrip menu, string text, EventHandler click, bool enabled, bool @checked)
        {
            var item = new ToolStripMenuItem(text, null, click) { Enabled = enabled, Checked = @checked };
            menu.Items.Add(item);
            return item;
        }

        public static GH_ColourPicker Menu_AppendColourPicker(ToolStrip menu, Color colour, ColourEventHandler colourChanged)
        {
            var picker = new GH_ColourPicker { Colour = colour };
            picker.ColourChanged += colourChanged;
            menu.Items.Add(new ToolStripControlHost(picker));
            return picker;
        }

        /// <summary>
        /// Only the nickname is written here, whereas Grasshopper's document objects also write
        /// fields such as their instance GUID and description.
        /// </summary>
        public virtual bool Write(GH_IWriter writer)
        {
            writer.SetString("NickName", NickName);
            return true;
        }

        public virtual bool Read(GH_IReader reader)
        {
            if (reader.ItemExists("NickName"))
                NickName = reader.GetString("NickName");
            return true;
        }
    }

    public static class GH_Convert
    {
        public static Rectangle ToRectangle(RectangleF rectangle)
        {
            return Rectangle.Round(rectangle);
        }
    }
}
